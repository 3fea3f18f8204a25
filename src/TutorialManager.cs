/*
 * Shows and hides tutorial hints in a shared bubble text. Only BookmarkTutorial is handled, and
 * any other step does nothing.
 */
using SmartLocalization;
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    [SerializeField]
    private BubbleText bubbleBox;

    public void InitTutorialManager()
    {
        bubbleBox.PreInitBubbleText();
    }

    public void ReleaseTutorial(TutorialStep tutoStep)
    {
        switch (tutoStep)
        {
            case TutorialStep.BookmarkTutorial:
                bubbleBox.HideBubbleText();
                break;
        }
    }

    public void ShowTutorial(TutorialStep tutoType)
    {
        switch (tutoType)
        {
            case TutorialStep.BookmarkTutorial:
                PlayBookMarkTutorial();
                break;
        }
    }

    private void PlayBookMarkTutorial()
    {
        // The hint text comes from the localized bookmarkTutorial entry and is placed at a fixed
        // position.
        bubbleBox.ShowBubbleText(LanguageManager.Instance.GetTextValue("bookmarkTutorial"), new Vector2(235, 420), true);
    }
}
