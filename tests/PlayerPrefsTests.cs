/*
 * Checks the saved player data through the manager's getters and setters. The tests cover the
 * floor on stars, one entry per bookmarked quiz, persistence across a restart, and reset to
 * defaults when the gameReset flag is set. Init reloads the prefs before each use.
 */
using System.Collections.Generic;
using Xunit;

public class PlayerPrefsTests : GameTest
{
    static PlayerPrefsManager Init()
    {
        Prefs.InitPlayerPrefs();
        return Prefs;
    }

    [Fact]
    public void StarsNeverGoBelowZero()
    {
        var prefs = Init();

        // Starting from 10, subtracting 15 would give -5, but the balance stops at 0.
        prefs.AddStar(-15);
        Assert.Equal(0, prefs.GetStar());
    }

    [Fact]
    public void BookmarksKeepOneEntryPerQuiz()
    {
        var prefs = Init();

        // Adding 4 twice keeps one entry, and deleting 5, which is absent, changes nothing.
        prefs.AddBookmarkNumList(4);
        prefs.AddBookmarkNumList(4);
        prefs.AddBookmarkNumList(9);
        prefs.DeleteBookmarkNumList(5);
        Assert.Equal(new List<int> { 4, 9 }, prefs.GetBookmarkNumList());

        prefs.DeleteBookmarkNumList(4);
        Assert.Equal(new List<int> { 9 }, prefs.GetBookmarkNumList());
    }

    [Fact]
    public void SavedDataSurvivesRestartUntilGameReset()
    {
        var prefs = Init();
        prefs.SetStar(42);
        prefs.SetCurrRewardStarCnt(7);
        prefs.SetLastStageLevel(new StageLevel(1, 3));
        prefs.SetTutorialStep(TutorialStep.BookmarkTutorial);
        prefs.SetAddShowReviewCnt(1);
        prefs.AddBookmarkNumList(12);
        prefs.SetSoundSetting(false);
        var adVideoInfo = new MPGamePackage.AdVideoInfo();
        prefs.SetAdVideoInfo(adVideoInfo);
        // The getter returns the same instance that was set.
        Assert.Same(adVideoInfo, prefs.GetAdVideoInfo());

        Restart();
        prefs = Init();
        Assert.Equal(42, prefs.GetStar());
        Assert.Equal(7, prefs.GetCurrRewardStarCnt());
        Assert.True(prefs.GetLastStageLevel() == new StageLevel(1, 3));
        Assert.Equal(TutorialStep.BookmarkTutorial, prefs.GetTutorialStep());
        Assert.Equal(1, prefs.GetShowReviewCnt());
        Assert.Equal(new List<int> { 12 }, prefs.GetBookmarkNumList());
        Assert.False(prefs.GetSoundSetting());

        Restart();
        // With gameReset set before init, saved values give way to defaults: 10 stars, level (0,
        // 0), no bookmarks and sound on.
        GlobalValue.constData.gameReset = true;
        prefs = Init();
        Assert.Equal(10, prefs.GetStar());
        Assert.True(prefs.GetLastStageLevel() == new StageLevel(0, 0));
        Assert.Empty(prefs.GetBookmarkNumList());
        Assert.True(prefs.GetSoundSetting());
    }
}
