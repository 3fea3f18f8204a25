/*
 * Drives the game's menus with simulated taps, key presses and app messages, then checks the
 * current screen, the popup stack, saved prefs and the requests recorded by the ad, reminder and
 * URL services. Each test starts the game itself. Anything seeded with Saved or written into
 * constData fields before StartGame is what the menus then read. The static properties read the
 * live singletons on every access, so each assertion sees the state at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static List<string> Ads => AdManager.Instance.Requests;
    static SceneType Screen => GameSceneManager.Instance.GetCurrSceneType();
    /// <summary>
    /// Null when no popup is open, otherwise the topmost one, so a test can check both that popups
    /// are closed and which one is showing.
    /// </summary>
    static PopupType? Popup => PopupManager.Instance.popupStack.Count == 0 ? null : PopupManager.Instance.popupStack.Peek();
    static AudioSource Bgm => Find<AudioSource>("SoundManager/bgmSource");

    // Picks a stage and tells whether its sound effect started.
    static bool StageTapSounds()
    {
        Player.Tap(Scene.Find("StageButton#1"));
        return Find<AudioSource>("SoundManager/effSource").isPlaying;
    }

    /// <summary>
    /// Presses Escape, then lets the game run for the given seconds (one by default), so a scene
    /// change or popup close is over before the next assertion.
    /// </summary>
    void Escape(float seconds = 1f)
    {
        Player.PressKey(KeyCode.Escape);
        Player.Run(seconds);
    }

    [Fact]
    public void BookmarkFromPlayIsListedReplayedWithoutTimerAndRemovedFromItsResult()
    {
        // With nothing bookmarked, the bookmark screen shows its empty notice.
        StartGame();
        Tap("BookmarkButton", 1f);
        Assert.Equal("No bookmarked quizzes yet.", TextOf("emptyNotiObj/emptyDesc"));
        Tap("backButton", 1f);

        // Quiz 4 is bookmarked before the game starts; bookmarking quiz 1 during play appends it,
        // giving the order 4, 1 checked below.
        Saved(p => p.AddBookmarkNumList(4));
        StartGame();
        Tap("StartButton", 1f);
        Tap("StageButton", 4f);
        Answer(true);
        Tap("bookmarkToggle");
        Assert.Equal(new List<int> { 4, 1 }, Prefs.GetBookmarkNumList());

        Tap("backButton", 1f);
        Tap("backButton", 1f);
        Tap("BookmarkButton", 1f);
        // Entries follow the saved order, so quiz 4 is row 1 and quiz 1 is row 2, each labelled
        // with its stage and level.
        Assert.Null(Scene.Find("emptyNotiObj"));
        Assert.Equal(new[] { "Stage 1-4", "Stage 1-1" }, new[] { TextOf("BookmarkNum#1"), TextOf("BookmarkNum#2") });
        Assert.Equal("How many continents are there?", TextOf("QuizText#1"));
        Assert.Equal("What is the largest planet ...", TextOf("QuizText#2"));

        // Replaying from the bookmark list hides the timer: every graphic under the timer slider
        // has zero alpha.
        Tap("QuizStartButton#2", 12f);
        Assert.Equal(SceneType.BookMarkInGameScene, Screen);
        Assert.DoesNotContain(Scene.Find("timerSlider").GetComponentsInChildren<Graphic>(), g => g.color.a > 0f);
        Answer(true);
        // The replayed quiz is bookmarked, so its big toggle starts on; tapping it removes quiz 1
        // and leaves only 4.
        Assert.True(Scene.Find("bookmarkBigToggle").GetComponent<Toggle>().isOn);
        Tap("bookmarkBigToggle");
        Assert.Equal(new List<int> { 4 }, Prefs.GetBookmarkNumList());

        // Back on the list only the remaining bookmark is shown, so a removal during replay
        // updates the list.
        Tap("nextButton", 1f);
        Assert.Equal(SceneType.BookMarkScene, Screen);
        Assert.Equal("How many continents are there?", TextOf("QuizText"));
        Assert.Null(Scene.Find("QuizText#2"));
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        StartGame();
        // With default settings, music plays at start.
        Assert.True(Bgm.isPlaying);
        Tap("SettingButton");
        Tap("bgmToggle");
        Tap("soundToggle");
        Assert.False(Prefs.GetBGMSetting());
        Assert.False(Prefs.GetSoundSetting());
        Assert.False(Bgm.isPlaying);
        Tap("CloseButton");
        Tap("StartButton");
        // With sound off, picking a stage plays no effect sound.
        Assert.False(StageTapSounds());

        // After a restart both settings come back off from the saved prefs before being switched
        // on again.
        Restart();
        StartGame();
        Assert.False(Bgm.isPlaying);
        Tap("SettingButton");
        Assert.False(Find<Toggle>("bgmToggle").isOn || Find<Toggle>("soundToggle").isOn);
        Tap("bgmToggle");
        Tap("soundToggle");
        Assert.True(Prefs.GetBGMSetting() && Prefs.GetSoundSetting());
        Assert.True(Bgm.isPlaying);
        Tap("CloseButton");
        Tap("StartButton");
        Assert.True(StageTapSounds());
    }

    [Fact]
    public void ShopShowsPricesAndOnlyAPaidPurchaseGivesStars()
    {
        StartGame();
        Tap("starArea");
        Assert.Equal(PopupType.ShopPopup, Popup);
        // Cell 0 is the free-stars product and cells 1 to 5 show "N/A" as their cost. Every cell's
        // cost text has a different colour from its button image.
        Assert.Equal("5 free stars", TextOf("cells0/productText"));
        Assert.Equal("60 stars", TextOf("cells3/productText"));
        Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("N/A", TextOf("cells" + i + "/costText")));
        Assert.All(Enumerable.Range(0, 6), i => Assert.NotEqual(Find<Image>("cells" + i + "/buttonImg").color, Find<Text>("cells" + i + "/costText").color));

        // Tapping a paid cell without a paid purchase adds nothing, so the balance stays at 10.
        Tap("cells3");
        Assert.Equal(10, Prefs.GetStar());
        foreach (int cell in Enumerable.Range(1, 5))
        {
            int stars = Prefs.GetStar();
            // Each pass marks the next purchase as paid. Cell n then adds starProductCost[n - 1];
            // the table is shifted by one because cell 0 is free.
            InAppPurchaser.Instance.PayNextPurchase();
            Tap("cells" + cell, 1f);
            Assert.Equal(stars + GlobalValue.constData.starProductCost[cell - 1], Prefs.GetStar());
        }
        // 660 means the five paid products together added 650 to the starting 10.
        Assert.Equal("660", TextOf("starArea/starText"));
        Tap("CloseButton");
        Assert.Null(Popup);
    }

    [Fact]
    public void AdButtonsAskTheAdManager()
    {
        // With zero stars, picking a stage opens the star-lack popup instead of starting the quiz.
        Saved(p => p.SetStar(0));
        StartGame();
        Tap("StartButton", 1f);
        Tap("StageButton");
        Assert.Equal(PopupType.StarLackPopup, Popup);
        Tap("ShopButton");
        // The free shop cell and the star-lack ad button each request a rewarded video, and the ad
        // button also closes its popup.
        Tap("cells0");
        Assert.Equal(new[] { "ShowRewardedVideo" }, Ads);
        Tap("ShopPopup(Clone)/CloseButton");
        Tap("AdButton");
        Assert.Equal(new[] { "ShowRewardedVideo", "ShowRewardedVideo" }, Ads);
        Assert.Null(Popup);

        Tap("backButton", 1f);
        Tap("BookmarkButton", 1f);
        // Opening the bookmark screen makes a banner request the latest one.
        Assert.Equal("ShowBanner", Ads.Last());
    }

    [Fact]
    public void EscapeClosesThePopupElseGoesBackButNotWhilePlayingAndQuitsFromTheTitle()
    {
        StartGame();
        Tap("SettingButton");
        // An open popup takes Escape first: the popup closes and the title stays.
        Escape();
        Assert.Null(Popup);
        Assert.Equal(SceneType.TitleScene, Screen);

        Tap("StartButton", 1f);
        Tap("StageButton", 4f);
        // While a quiz is unanswered, Escape does nothing; once it is answered, Escape goes back
        // to stage select.
        Escape();
        Assert.Equal(SceneType.InGameScene, Screen);
        Answer(true);
        Escape();
        Assert.Equal(SceneType.StageSelectScene, Screen);
        Escape();
        Assert.Equal(SceneType.TitleScene, Screen);
        // Only Escape on the title asks the player to quit.
        Assert.False(Player.QuitRequested);
        Escape();
        Assert.True(Player.QuitRequested);
    }

    [Fact]
    public void LosingFocusOrQuittingSchedulesRemindersAndFocusCancelsThem()
    {
        // Pending reminders are cleared before and after, so the list holds only what this test
        // schedules.
        NorsaDex.CancelAll();
        StartGame();
        Player.Send("OnApplicationFocus", false);
        // Losing focus schedules two reminders, one and three days out. Regaining focus cancels
        // both, and quitting schedules two again.
        Assert.Equal(new[] { "in 1 day: Quiz time! - New quizzes are waiting for you.", "in 3 days: Quiz time! - New quizzes are waiting for you." }, NorsaDex.Pending);
        Player.Send("OnApplicationFocus", true);
        Assert.Empty(NorsaDex.Pending);
        Player.Send("OnApplicationQuit");
        Assert.Equal(2, NorsaDex.Pending.Count);
        NorsaDex.CancelAll();
    }

    [Fact]
    public void ComingSoonReviewOpensThePlatformsLink()
    {
        // A last stage level of (3, 0) makes Start open the coming-soon popup instead of stage
        // select.
        Saved(p => p.SetLastStageLevel(new StageLevel(3, 0)));
        StartGame();
        Tap("StartButton", 1f);
        Assert.Equal(PopupType.ComingSoonPopup, Popup);
        Tap("ReviewButton");
        // The first review tap runs on the default platform and the second on iPhone; each opens
        // its own store link, recorded in order.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Tap("ReviewButton");
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.triviaquiz", "https://apps.apple.com/app/id0000000000" }, Player.OpenedURLs);
    }

    [Fact]
    public void StarEventPopupShowsTheMultiplierAndItsWatchButtonAsksForAnAd()
    {
        // Set before StartGame so the popup uses these values: cost 7 shows as "+7" and multiplier
        // 3 as "x3".
        GlobalValue.constData.evnetAdMultiple = 3;
        GlobalValue.constData.showAdStarCost = 7;
        StartGame();
        Tap("EventButton");
        Assert.Equal(PopupType.StarEventPopup, Popup);
        Assert.Equal(new[] { "+7", "x3", "Watch an ad and get 3 times the stars!" }, new[] { TextOf("costText"), TextOf("multipleText"), TextOf("descText") });
        // The watch button requests one rewarded video and closes the popup.
        Tap("AdButton");
        Assert.Equal(new[] { "ShowRewardedVideo" }, Ads);
        Assert.Null(Popup);

        // Closing without watching requests no ad, so the single earlier request is still the only
        // one.
        Tap("EventButton");
        Tap("CloseButton");
        Assert.Null(Popup);
        Assert.Single(Ads);
    }
}
