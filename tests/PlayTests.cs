/*
 * Checks the quiz screen's texts, the star balance and the saved data after each answer. Also
 * covered are the star cost of failing, running out of time, pause handling, the one-time bookmark
 * tutorial, and when review prompts and interstitials are requested. Quiz reads the quiz for the
 * current stage level. Shown tells whether an object of a component type exists and is active in
 * the hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// Playing quizzes from the stage select, as a player does.
/// </summary>
public class PlayTests : GameTest
{
    static QuizData Quiz => QuizDataManager.Instance.GetQuizByStageLevel(GlobalValue.currStageLevel);

    /// <summary>
    /// Takes the first object of type T found; false when there is none or it is inactive.
    /// </summary>
    static bool Shown<T>() where T : Component => Object.FindObjectOfType<T>() is T c && c.gameObject.activeInHierarchy;

    void Play(string stage)
    {
        StartGame();
        Tap("StartButton");
        Tap(stage);
    }

    [Fact]
    public void StagePlayedFromStageSelect()
    {
        Saved(p => p.SetCurrRewardStarCnt(8));
        // A fixed seed makes the choice shuffle repeatable, so the later check that the order
        // differs from the file holds for this seed.
        Random.InitState(3);
        Play("StageButton#1");
        Player.Run(1f);
        Assert.Equal("STAGE\n1", TextOf("stageInfoText"));
        WaitSolving();
        // The first data row is tab-separated: column 1 is the question, columns 2 to 5 are the
        // choices and column 6 is the tip.
        var row = Resources.Load<TextAsset>("QuizData").text.Split('\n')[0].Split('\t');
        Assert.Equal(row[1], TextOf("descText"));
        var shown = Choices().Select(c => c.label).ToList();
        // The same four choices are shown, compared after sorting, but not in file order.
        Assert.Equal(row.Skip(2).Take(4).OrderBy(s => s), shown.OrderBy(s => s));
        Assert.NotEqual(row.Skip(2).Take(4), shown);

        Answer(true, 1f);
        Assert.Contains(TextOf("endEffText"), new[] { "Great!", "Correct!" });
        Assert.Equal("right", Find<Image>("checkMark").sprite.name);
        Player.Run(8f);
        Assert.Equal(row[6], TextOf("tipText"));
        // Rich-text tags are stripped so only the visible gauge text is compared; one of ten fills
        // the gauge to 0.1.
        Assert.Equal("1 /10", Regex.Replace(TextOf("gaugeText"), "<[^>]*>", ""));
        Assert.Equal(0.1f, Find<Image>("gauge").fillAmount, 3);
        // One correct answer adds one star to the starting 10.
        Assert.Equal("11", TextOf("starText"));
        // The saved file matches the screen: 11 stars, a reward count of 1 and the last level
        // advanced to (0, 1).
        var saved = ES2.Load<UserInfo>("userInfo.txt");
        Assert.Equal((11, 1, new StageLevel(0, 1)), (saved.starCnt, saved.currRewardStarCnt, saved.lastSL));

        Tap("nextButton", 1f);
        WaitSolving();
        Assert.Equal(Quiz.desc, TextOf("descText"));
        Assert.Equal("Stage 1-2", TextOf("stageText"));
        // Moving on with the next button leaves the stage intro circle at zero scale.
        Assert.Equal(Vector3.zero, Scene.Find("stageInfoCircle").transform.localScale);
    }

    [Fact]
    public void FailingTheLastReachedLevelCostsStarsAndOffersRetry()
    {
        Play("StageButton#1");
        Answer(false);
        // A wrong answer at the furthest level reached takes 5 of the starting 10 stars and offers
        // a retry.
        Assert.Equal(5, Prefs.GetStar());
        Assert.Equal("5", TextOf("starText"));
        Assert.True(Shown<RetryPopup>());

        Tap("RetryButton", 0.1f);
        Assert.False(Shown<RetryPopup>());
        WaitSolving();
        Assert.Equal(Quiz.desc, TextOf("descText"));
        Assert.Equal(Vector3.zero, Scene.Find("stageInfoCircle").transform.localScale);

        // Runs to half a second past the start of the hurry-up period: the hurry background
        // becomes visible and an effect sound plays, but the quiz has not ended yet.
        Player.Run(GlobalValue.constData.gmaeTimeSec - GlobalValue.constData.hurryUpTimeSec + 0.5f);
        Assert.True(Find<Image>("hurryBG").color.a > 0f);
        Assert.True(Find<AudioSource>("effSource").isPlaying);
        Assert.False(Shown<RetryPopup>());
        // Running out of time counts as a failure: the last 5 stars go and the retry popup
        // returns.
        Player.Run(8f);
        Assert.Equal(0, Prefs.GetStar());
        Assert.True(Shown<RetryPopup>());

        // A close while the star-lack popup shows closes nothing.
        Player.Tap(Scene.Find("RetryButton"));
        Tap("dimming");
        Assert.True(Shown<RetryPopup>());
        Assert.True(Shown<StarLackPopup>());
        Tap("StarLackPopup(Clone)/CloseButton");
        // Home leaves the quiz for stage select and deactivates the in-game screen.
        Tap("HomeButton", 1f);
        Assert.Equal(SceneType.StageSelectScene, GameSceneManager.Instance.GetCurrSceneType());
        Assert.False(Scene.Screens[SceneType.InGameScene].gameObject.activeSelf);
    }

    // 1.2 s away from the app, on the wall clock as the game measures it.
    static void PauseAway()
    {
        Player.Send("OnApplicationPause", true);
        Thread.Sleep(1200);
        Player.Send("OnApplicationPause", false);
    }

    [Fact]
    public void PausedTimeComesOffTheTimerOnlyWhileSolving()
    {
        Play("StageButton#1");
        PauseAway(); // during the intro: nothing comes off
        WaitSolving();
        Player.Run(1f);
        var slider = Find<Slider>("timerSlider");
        float before = slider.value;
        // After one second of solving, the timer slider has fallen to about 0.9.
        Assert.InRange(before, 0.89f, 0.91f);
        PauseAway();
        Player.Frame();
        // The 1.2 s away comes off the timer. At about 0.1 per second that is at least 0.12; the
        // upper bound leaves room for extra wall time and the frame.
        Assert.InRange(before - slider.value, 0.12f, 0.3f);
    }

    [Fact]
    public void BelowTheFurthestLevelFailingIsFreeAndTooFewStarsOpenStarLackAtIt()
    {
        // Three stars and a furthest level of (0, 1) put stage (0, 0) below the furthest level
        // reached.
        Saved(p =>
        {
            p.SetStar(3);
            p.SetLastStageLevel(new StageLevel(0, 1));
        });
        Play("StageButton#1");
        Answer(false);
        // Failing below the furthest level is free, and retrying needs no stars.
        Assert.Equal(3, Prefs.GetStar());
        Tap("RetryButton");
        Assert.False(Shown<StarLackPopup>());
        Answer(true);
        Tap("nextButton");
        // Moving on to (0, 1), the furthest level, with only 3 stars opens the star-lack popup,
        // and the current level stays (0, 0).
        Assert.True(Shown<StarLackPopup>());
        Assert.Equal(new StageLevel(0, 0), GlobalValue.currStageLevel);
    }

    [Fact]
    public void BookmarkTutorialShowsOnceOnItsStage()
    {
        Play("StageButton#1");
        Answer(true);
        Assert.False(Shown<BubbleText>());
        Tap("nextButton");
        Answer(true);
        // The tutorial bubble appears after the second quiz, not the first, and its step is saved.
        Assert.True(Shown<BubbleText>());
        Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("bookmarkTutorial"), TextOf("showText"));
        Assert.Equal(TutorialStep.BookmarkTutorial, Prefs.GetTutorialStep());

        Tap("backButton", 1f);
        Assert.False(Shown<BubbleText>());
        Tap("StageButton#1");
        Answer(true);
        Tap("nextButton");
        Answer(true);
        // Playing the same quizzes again does not show the bubble.
        Assert.False(Shown<BubbleText>());
    }

    [Fact]
    public void NewQuizzesAskForReviewAndInterstitialAtTheirThresholdsOnceAndReplaysGainNothing()
    {
        var shown = NativeReviewManager.Instance.Shown;
        var ads = AdManager.Instance.Requests;
        Play("StageButton#1");
        for (int quiz = 1; quiz <= 8; quiz++)
        {
            if (quiz > 1) Tap("nextButton");
            Answer(true);
            // One review prompt is requested at the third new quiz and a second at the eighth.
            Assert.Equal(quiz < 3 ? 0 : quiz < 8 ? 1 : 2, shown.Count);
            // Leaving quiz 5, the interval, asks for an interstitial.
            Assert.Equal(quiz <= GlobalValue.constData.intersitialInterval ? 0 : 1, ads.Count(a => a == "ShowIntersitial"));
        }
        // Progress is recorded here so the replay below can be shown to change nothing.
        var progress = (Prefs.GetStar(), Prefs.GetCurrRewardStarCnt(), Prefs.GetLastStageLevel());
        Tap("backButton", 1f);
        Tap("StageButton#1");
        for (int quiz = 1; quiz <= 3; quiz++)
        {
            if (quiz > 1) Tap("nextButton");
            Answer(true);
        }
        // Replaying cleared quizzes requests no more reviews and leaves stars, reward count and
        // furthest level unchanged.
        Assert.Equal(2, shown.Count);
        Assert.Equal(progress, (Prefs.GetStar(), Prefs.GetCurrRewardStarCnt(), Prefs.GetLastStageLevel()));
    }
}
