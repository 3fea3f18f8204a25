/*
 * Bookmark toggle for the current quiz during play. PreInitBookMarkButton applies theme colors,
 * and InitBookMarkButton sets the toggle and icon state and then hides the object.
 * OnPressedBookmarkButton tweens the icon and adds or removes the quiz number in the stored
 * bookmark list. The pointer overrides animate only the icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BookmarkToggle : ButtonBase
{
    [SerializeField]
    Toggle toggle;
    [SerializeField]
    Image bookmarkBG;
    [SerializeField]
    Image bookmarkIcon;

    int quizNum;
    /// <summary>
    /// False while InitBookMarkButton sets toggle.isOn, so OnPressedBookmarkButton returns early
    /// and the programmatic initial state is not saved to the bookmark list.
    /// </summary>
    bool isInit;
    TutorialStep currTutoStep;

    public void PreInitBookMarkButton()
    {
        bookmarkBG.color = GlobalValue.constData.gameColor.bookMarkBG;
        bookmarkBG.GetComponent<Shadow>().effectColor = GlobalValue.constData.gameColor.bookmarkShadow;
        bookmarkIcon.color = GlobalValue.constData.gameColor.bookMarkDisable_ingame;
    }

    public void InitBookMarkButton(int quizNum, bool isOn, TutorialStep currTutoStep)
    {
        this.isInit = false;
        this.toggle.isOn = isOn;
        this.quizNum = quizNum;
        this.currTutoStep = currTutoStep;
        ChangeBookMarkIcon(isOn);
        // Initialized inactive; it stays hidden until other code activates it.
        gameObject.SetActive(false);
        this.isInit = true;
    }
    public void OnPressedBookmarkButton(bool isOn)
    {
        if (!this.isInit) return;

        ChangeBookMarkIcon(isOn, true);
        if (isOn)
        {
            // The bookmark tutorial is released only when the stored tutorial step was None at
            // init.
            if (currTutoStep == TutorialStep.None)
            {
                Singleton<TutorialManager>.Instance.ReleaseTutorial(TutorialStep.BookmarkTutorial);
            }
            Singleton<PlayerPrefsManager>.Instance.AddBookmarkNumList(quizNum);
        }
        else
        {
            Singleton<PlayerPrefsManager>.Instance.DeleteBookmarkNumList(quizNum);
        }
    }
    public void ChangeBookMarkIcon(bool isOn, bool isFade = false)
    {
        Color endColor = (isOn) ? GlobalValue.constData.gameColor.bookMarkEnable_ingame : GlobalValue.constData.gameColor.bookMarkDisable_ingame;
        // DOComplete finishes any running color tween first, so rapid toggles don't fight. With
        // isFade false, the duration is 0 and the color applies at once.
        this.bookmarkIcon.DOComplete();
        this.bookmarkIcon.DOColor(endColor, isFade ? 0.3f : 0);

    }

    public override void OnPointerDown(PointerEventData e)
    {
        if (wantJellyAnimation)
        {
            // Shrinks the icon to 0.8 while held; OnPointerUp restores it.
            bookmarkIcon.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.2f);
        }
    }
    public override void OnPointerUp(PointerEventData e)
    {
        if (this.wantJellyAnimation)
        {
            // The shrink is completed and the scale reset to one, so the punch always starts from
            // normal size even after a quick tap.
            bookmarkIcon.transform.DOComplete();
            bookmarkIcon.transform.localScale = Vector3.one;
            bookmarkIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 5f);
        }

        if (this.soundEff)
        {
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.ButtonClick, 0f);
        }
    }
}
