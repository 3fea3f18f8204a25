/*
 * Result screen shown after a quiz. For normal play, InitResultArea converts full reward gauges
 * into stars, saves them, and advances the stored last stage on the last stage; for bookmark play,
 * it sets up the big bookmark toggle. PlayResultAreaAnimation reveals the pieces in order, may
 * start the bookmark tutorial, starts the banner video and may ask for a review. isShowDone keeps
 * the next button inert until that sequence reaches the video. OnPressedNextButton advances to the
 * next stage, possibly after an interstitial, or leaves the scene.
 */
using DG.Tweening;
using GarmeRen;
using SmartLocalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultArea : MonoBehaviour
{
    [SerializeField]
    RewardGaugeBar rewardGaugeBar;
    [SerializeField]
    NewCrossPromotion.BannerVideo bannerVideo;
    [SerializeField]
    TextCommonButton nextButton;
    [SerializeField]
    BookmarkBigToggle bookmarkBigToggle;
    [SerializeField]
    Text bookmarkText;
    [SerializeField]
    TextCommonButton retryButton;
    [SerializeField]
    BackButton backButton;

    ClearState clearState;
    int currStarCnt;
    int endStarCnt;
    int rewardStar;
    bool isTutorial;
    bool isShowDone;
    Coroutine nextRoutine;
    int curQuizNum;
    bool canShowInter;
    Coroutine _videoRoutine;

    public void PreInit()
    {
        this.nextButton.PreInitButton(GlobalValue.constData.gameColor.buttonColor1, Color.white);
        this.retryButton.PreInitButton(GlobalValue.constData.gameColor.buttonColor1, Color.black);
        this.rewardGaugeBar.PreInitRewardGaugeBar();
        bookmarkBigToggle.PreInitBookmarkBigIcon();
        CountryManager.SetTextValue("bookmarkButton", bookmarkText);
        this.gameObject.SetActive(false);
    }
    public void InitResultArea(int currStarCnt, int endStarCnt, int quizNum)
    {
        if (GlobalValue.inGameType == InGameType.InGame)
        {
            bannerVideo.transform.localPosition = new Vector3(bannerVideo.transform.localPosition.x, 0f);
            this.currStarCnt = currStarCnt;
            this.endStarCnt = endStarCnt;
            this.rewardStar = 0;
            this.isTutorial = false;

            // Each full gauge removes maxGaugeStarCnt from the parameter and grants rewardStar.
            // For example, with 10 and 5, if IsRewardFull holds for 23 and 13 but not 3,
            // endStarCnt goes 23→13→3 and rewardStar 0→5→10. The field this.endStarCnt keeps the
            // unreduced 23 for the gauge animation.
            while (GameUtil.IsRewardFull(endStarCnt))
            {
                endStarCnt -= GlobalValue.constData.maxGaugeStarCnt;
                rewardStar += GlobalValue.constData.rewardStar;
            }

            Singleton<PlayerPrefsManager>.Instance.SetCurrRewardStarCnt(endStarCnt);
            Singleton<PlayerPrefsManager>.Instance.AddStar(rewardStar);

            if (GlobalValue.currStageLevel.IsLast())
            {
                SetLastStage();
            }
            this.nextButton.SetButtonText("next");
        }
        else if (GlobalValue.inGameType == InGameType.Bookmark)
        {
            bannerVideo.transform.localPosition = new Vector3(bannerVideo.transform.localPosition.x, -60f);
            this.bookmarkBigToggle.InitBookMarkBigButton(GlobalValue.bookmarkQuizNum, GameUtil.IsBookmarkedNum(GlobalValue.bookmarkQuizNum));
            this.nextButton.SetButtonText("close");
        }

        this.isShowDone = false;
        this.curQuizNum = quizNum;
        this.rewardGaugeBar.InitRewardGaugeBar();
        this.retryButton.InitTextCommonButton();

        // These stay hidden so PlayResultAreaAnimation can reveal them in sequence.
        bookmarkBigToggle.gameObject.SetActive(false);
        bookmarkText.gameObject.SetActive(false);
        nextButton.gameObject.SetActive(false);
    }

    void SetLastStage()
    {
        var stage = GameUtil.GetNextStageLevel(Singleton<PlayerPrefsManager>.Instance.GetLastStageLevel());
        Singleton<PlayerPrefsManager>.Instance.SetLastStageLevel(stage);
    }
    public void ReleaseResultArea()
    {
        if (_videoRoutine != null)
        {
            StopCoroutine(_videoRoutine);
        }
        bannerVideo.HideAndPauseVideo();
        this.gameObject.SetActive(false);

        if (isTutorial)
        {
            Singleton<TutorialManager>.Instance.ReleaseTutorial(TutorialStep.BookmarkTutorial);
        }
    }
    public IEnumerator PlayResultAreaAnimation()
    {
        this.gameObject.SetActive(true);

        switch (GlobalValue.inGameType)
        {
            case InGameType.InGame:
                // The gauge animates from currStarCnt to the unreduced end count, and receives the
                // stored star total, which already includes this round's reward.
                yield return this.rewardGaugeBar.ShowAndFillRewardGaugeBar(currStarCnt, endStarCnt, Singleton<PlayerPrefsManager>.Instance.GetStar());
                break;
            case InGameType.Bookmark:
                yield return retryButton.ShowButtonFade(0f, 0f);
                bookmarkBigToggle.gameObject.SetActive(true);
                bookmarkText.gameObject.SetActive(true);
                break;
        }

        // The tutorial appears only on the configured stage while the stored step is None.
        // Advancing the step prevents repeats, and isTutorial lets release or next close it.
        if (GlobalValue.constData.bookmarkTutoSL == GlobalValue.currStageLevel)
        {
            var currTuto = Singleton<PlayerPrefsManager>.Instance.GetTutorialStep();
            if (currTuto == TutorialStep.None)
            {
                Singleton<TutorialManager>.Instance.ShowTutorial(TutorialStep.BookmarkTutorial);
                Singleton<PlayerPrefsManager>.Instance.SetTutorialStep(++currTuto);
                isTutorial = true;
            }
        }
        
        yield return  nextButton.ShowButtonFade(0.1f, 0.1f);

        // Any earlier video coroutine is stopped so two PlayVideo routines never run at once.
        if (_videoRoutine != null)
        {
            StopCoroutine(_videoRoutine);           
        }
        _videoRoutine = StartCoroutine(bannerVideo.PlayVideo(true));
        // Set before the back button and review prompt, so next works as soon as the next button
        // is visible and the video has started.
        this.isShowDone = true;

        yield return backButton.ShowButton(0.2f);

        if (IsShowReview())
        {
            Singleton<PlayerPrefsManager>.Instance.SetAddShowReviewCnt(1);
            GarmeRen.Singleton<NativeReviewManager>.Instance.ShowNativeReview(LanguageManager.Instance.GetTextValue("reviewTitle"),
                LanguageManager.Instance.GetTextValue("reviewDesc"),
                LanguageManager.Instance.GetTextValue("reviewFeedback"),
                LanguageManager.Instance.GetTextValue("reviewRate"),
                LanguageManager.Instance.GetTextValue("reviewClose"));
        }
    }

    public void OnPressedNextButton()
    {
        // Presses are ignored while an interstitial is on or before the reveal finishes.
        if (GarmeRen.Singleton<AdManager>.Instance.isInterOn) return;
        if (!isShowDone) return;

        this.canShowInter = false;

        switch (GlobalValue.inGameType)
        {
            case InGameType.InGame:
                if (isTutorial)
                {
                    Singleton<TutorialManager>.Instance.ReleaseTutorial(TutorialStep.BookmarkTutorial);
                }
                var nextStage = GameUtil.GetNextStageLevel(GlobalValue.currStageLevel);
                // Moving into the last stage requires at least gameNeedStar stars. Otherwise a
                // popup appears and nothing advances. Only this path enables the interstitial.
                if (nextStage.IsLast())
                {
                    if (Singleton<PlayerPrefsManager>.Instance.GetStar() < GlobalValue.constData.gameNeedStar)
                    {
                        Singleton<PopupManager>.Instance.ShowPopup(PopupType.StarLackPopup);
                        return;
                    }

                    this.canShowInter = true;
                }
                if (nextRoutine != null)
                {
                    StopCoroutine(nextRoutine);
                }
                nextRoutine = StartCoroutine(SetNextLevel());
                break;
            case InGameType.Bookmark:
                Singleton<GameSceneManager>.Instance.PopScene();
                break;
        }
    }

    public void OnPressedRetryButton()
    {
        Singleton<InGameManager>.Instance.RetryGame(Singleton<PlayerPrefsManager>.Instance.GetStar());
    }

    IEnumerator SetNextLevel()
    {
        // The interstitial shows only when allowed and curQuizNum is a multiple of
        // intersitialInterval; with an interval of 3, that is quizzes 3, 6 and 9. Otherwise the
        // routine waits one frame.
        if (canShowInter && curQuizNum % GlobalValue.constData.intersitialInterval == 0)
        {
            Debug.Log("[Dev] SHOW INTER START!");
            yield return GarmeRen.Singleton<AdManager>.Instance.ShowIntersitial_Co();
            Debug.Log("[Dev] SHOW INTER END!");
        }
        else
        {
            yield return null;
        }

        var nextSL = GameUtil.GetNextStageLevel(GlobalValue.currStageLevel);
        // If the next level is not the last, it becomes current and the next quiz loads; otherwise
        // the scene is popped.
        if (!GameUtil.IsLastLevel(nextSL))
        {
            GlobalValue.currStageLevel = nextSL;
            Singleton<InGameManager>.Instance.NextQuiz();
        }
        else
        {
            Singleton<GameSceneManager>.Instance.PopScene();
        }
    }

    /// <summary>
    /// True only when curQuizNum appears at the index equal to the stored review count. With
    /// showReviewLevel {5, 20} and a count of 0, quiz 5 prompts and the caller raises the count,
    /// then quiz 20 prompts. Each entry prompts at most once, in order.
    /// </summary>
    bool IsShowReview()
    {
        var isOk = false;

        var cnt = Singleton<PlayerPrefsManager>.Instance.GetShowReviewCnt();

        var reviewLevels = GlobalValue.constData.showReviewLevel;
        for (var i = 0; i < reviewLevels.Length; i++)
        {
            if (reviewLevels[i] == this.curQuizNum && i == cnt)
            {
                isOk = true;
            }
        }

        if (!isOk) return false;

        if (cnt >= reviewLevels.Length) return false;

        return true;
    }

}
