/*
 * Drives a large bookmark toggle for one quiz. A setup call colours the first on and off images,
 * then an init call puts the toggle in its saved state without saving anything and hides the
 * object. Later presses cross-fade the on and off image sets and add or remove the quiz number in
 * the stored bookmark list. A press also plays a squash-and-punch scale animation and a click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class BookmarkBigToggle : ButtonBase
{
    [SerializeField] private Toggle toggle;

    [SerializeField] private Image[] onImgs;
    [SerializeField] private Image[] offImgs;

    private int quizNum;

    /// <summary>
    /// Stays false while the init call sets the toggle, so the press handler writes nothing back to
    /// the stored list.
    /// </summary>
    private bool isInit;

    public void PreInitBookmarkBigIcon()
    {
        onImgs[0].color = GlobalValue.constData.gameColor.bookMarkEnable_bookmark;
        offImgs[0].color = GlobalValue.constData.gameColor.bookMarkDisable_bookmark;
   
    }

    public void InitBookMarkBigButton(int quizNum, bool isOn)
    {
        isInit = false;

        // Setting isOn raises the toggle's onValueChanged when the value changes, and the cleared
        // isInit flag makes the press handler ignore that event.
        toggle.isOn = isOn;
        this.quizNum = quizNum;

        ChangeBookMarkIcon(isOn);


        // The button starts hidden; only a SetActiveBookmark(true) call shows it, and a false
        // argument leaves it as it is.
        gameObject.SetActive(false);
        isInit = true;
    }

    public void SetActiveBookmark(bool isOn)
    {
        if(isOn)
            gameObject.SetActive(true);

    }

    public void OnPressedBookmarkBigToggle(bool isOn)
    {
        if (!isInit)
            return;

        ChangeBookMarkIcon(isOn);

        if (isOn)
            PlayerPrefsManager.Instance.AddBookmarkNumList(quizNum);
        else
            PlayerPrefsManager.Instance.DeleteBookmarkNumList(quizNum);
    }


    /// <summary>
    /// offImgs is indexed with onImgs' count, so it must have at least as many entries. DOComplete
    /// ends any running fade first, so quick repeated presses start from a settled alpha rather
    /// than stacking tweens.
    /// </summary>
    private void ChangeBookMarkIcon(bool isOn, bool isFade = true) 
    {
       for(int i=0;i<onImgs.Length;i++)
        {
            onImgs[i].DOComplete();
            offImgs[i].DOComplete();

            onImgs[i].DOFade((isOn)? 1f : 0f, (isFade)? 0.2f : 0);
            offImgs[i].DOFade((isOn) ? 0f : 1f, (isFade) ? 0.2f : 0);

        }
    }

    public override void OnPointerDown(PointerEventData e)
    {

        if (wantJellyAnimation)
        {
            transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.2f);
        }
    }


    public override void OnPointerUp(PointerEventData e)
    {


        if (wantJellyAnimation)
        {
            // Finishes the press-down shrink and resets the scale, so the punch always starts from
            // full size.
            transform.DOComplete();
            transform.localScale = Vector3.one;

            transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 5);

        }

        if (soundEff)
        {

            SoundManager.Instance.PlayEffect(EffectSound.ButtonClick);
        }


    }
}
