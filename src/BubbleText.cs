/*
 * Pop-up speech bubble. ShowBubbleText sets font, text, position and icon visibility, then scales
 * the bubble up from zero with an overshoot. Hiding or tapping it simply deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BubbleText : MonoBehaviour
{
    [SerializeField]
    Text showText;
    [SerializeField]
    Image iconImg;

    public void PreInitBubbleText()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowBubbleText(string text, Vector2 spawnPos, bool haveIcon = false)
    {
        // Finishes any earlier pop tween so a repeated call restarts cleanly from zero scale.
        transform.DOComplete();
        CountryManager.SetFontByCurrSource(text, showText);
        showText.text = text;
        this.transform.localPosition = spawnPos;
        this.iconImg.enabled = haveIcon;

        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack, 2f);
    }
    public void HideBubbleText()
    {
        this.gameObject.SetActive(false);
    }

    public void OnPressedBubbleText()
    {
        HideBubbleText();
    }
}
