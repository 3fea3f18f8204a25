/*
 * Shows the player's star count and animates changes to it. Value changes tween through the
 * CurrStar property, which updates the label at every step. The lose animation shakes and tints
 * the star icon, then floats a fading shadow copy upward. PreInit reads GlobalValue.constData, so
 * that must already be loaded.
 */
using System.Collections;
using CountryManagerDefine;
using DG.Tweening;
using StoreData;
using UnityEngine;
using UnityEngine.UI;

public class StarArea : MonoBehaviour
{
    [SerializeField] Text starText;    
    [SerializeField] Image plusCircleBg;    
    [SerializeField] Image starIcon;
    [SerializeField] Image starIconShadow;
    Coroutine loseStarRoutine;
    
    int currStar = 0;
    /// <summary>
    /// The setter refreshes the label, which lets a DOTween tween drive the displayed number frame
    /// by frame.
    /// </summary>
    public int CurrStar {
        get { return currStar; }
        set {
            currStar = value;
            starText.text = currStar.ToString();
        }
    }
    
    public void PreInit() {
        plusCircleBg.color = GlobalValue.constData.gameColor.mainColor1;
        starText.color = GlobalValue.constData.gameColor.mainColor1;
    }

    public void InitStarArea(int starValue)
    {        
        starText.text = starValue.ToString();
        CurrStar = starValue;          
    }
        
    public void ChangeStarValue(int newValue, float delay = 0f, float changeTime = 0.5f)
    {
        // Tweens from the current value to newValue over changeTime seconds after delay; for
        // example, going from 5 to 2 counts the label down over 0.5 s.
        DOTween.To(() => CurrStar, x => CurrStar = x, newValue, changeTime).SetDelay(delay);
    }

    public void ChangeStarWithShootAnimation(int newValue, Vector2 startPosition)
    {
        Singleton<SoundManager>.Instance.PlayEffect(EffectSound.StarCountUp, 0f);
        // Flies a star from startPosition to the icon of whichever scene's star area is current,
        // not necessarily this one.
        StartCoroutine(Singleton<StarAnimation>.Instance.ShootStar(startPosition, Singleton<GameSceneManager>.Instance.GetCurrSceneStarArea().GetStarIconPos()));
        ChangeStarValue(newValue);
    }

    public void ChangeStarWithLoseAnimation(int newValue)
    {                
        // The half-second delay makes the number drop while the icon shake plays.
        ChangeStarValue(newValue, 0.5f);
        // Stops an earlier LoseStar, leaving a running star shoot alone, so the shadow's position
        // and fade restart from the beginning.
        if (loseStarRoutine != null) StopCoroutine(loseStarRoutine);
        loseStarRoutine = StartCoroutine(LoseStar());
    }

    public Vector2 GetStarIconPos() {
        return starIcon.transform.position;
    }

    IEnumerator LoseStar()
    {
        // Resets the shadow to the icon's spot, hidden and fully opaque, so every run starts from
        // the same state.
        starIconShadow.transform.localPosition = Vector2.zero;
        starIconShadow.gameObject.SetActive(false);
        starIconShadow.DOFade(1f, 0f);
        starIcon.DOColor(GlobalValue.constData.gameColor.starHitColor, 0.1f);
        yield return starIcon.transform.DOPunchRotation(new Vector3(0,0,30), 0.5f, 20, 1f).WaitForCompletion();
        starIcon.DOColor(Color.white, 0.4f);
        // The shadow appears only after the shake, then rises 60 units while fading out over 0.6
        // s.
        starIconShadow.gameObject.SetActive(true);
        starIconShadow.DOFade(0f, 0.6f);
        yield return starIconShadow.transform.DOLocalMoveY(60, 0.6f).WaitForCompletion();
    }
}
