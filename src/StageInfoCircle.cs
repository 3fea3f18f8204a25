/*
 * Stage intro badge. SetContents resets it to zero scale and a blank label and makes it visible.
 * ShowStageInfoCircle then pops it in, reveals the stage number and hides it again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageInfoCircle : MonoBehaviour
{
    [SerializeField]
    private Image circleImage;
    [SerializeField]
    private Text stageInfoText;

    public void PreInitStageInfoCircle()
    {
        circleImage.color = GlobalValue.constData.gameColor.mainColor1;
    }

    /// <summary>
    /// stageIdx is zero-based and shown one-based, so index 0 displays "STAGE\n1". The badge
    /// deactivates itself after about 1.8 s plus the scale time.
    /// </summary>
    public IEnumerator ShowStageInfoCircle(StageLevel currSL)
    {
        yield return transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).WaitForCompletion();
        Singleton<SoundManager>.Instance.PlayEffect(EffectSound.StageCircle);
        stageInfoText.text = "STAGE\n";
        yield return new WaitForSeconds(0.4f);
        stageInfoText.text = "STAGE\n" + (currSL.stageIdx + 1);
        yield return new WaitForSeconds(1f);

        this.gameObject.SetActive(false);

        yield return null;
    }

    public void SetContents()
    {
        // Zero scale gives the OutBack pop in ShowStageInfoCircle its starting point. Without it,
        // the pop starts from whatever scale is current.
        transform.localScale = Vector3.zero;
        stageInfoText.text = "\n";
        this.gameObject.SetActive(true);
    }
}
