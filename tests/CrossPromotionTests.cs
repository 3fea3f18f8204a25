using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NewCrossPromotion;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class CrossPromotionTests : GameTest
{
    static readonly string Bucket = Path.Combine(RepoRoot(), "stubs", "promo");
    const string Us = "example-promo-us/";

    NewCrossPromotionManager manager;
    readonly List<string> copies = new List<string>();

    /// <summary>
    /// Climbs from the test output folder to the first ancestor holding a stubs folder; if no
    /// ancestor has one, dir becomes null and the loop throws.
    /// </summary>
    static string RepoRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
        return dir.FullName;
    }

    public override void Dispose()
    {
        // Tests run one at a time, so clearing PROMO_ROOT keeps a later test from reading this
        // test's bucket; the copies are deleted only after the base class has reset the world.
        Environment.SetEnvironmentVariable("PROMO_ROOT", null);
        base.Dispose();
        foreach (var copy in copies) Directory.Delete(copy, true);
    }

    void Start(string promoRoot)
    {
        // PROMO_ROOT must be set before StartGame because each WWW reads it when constructed; null
        // makes every download fail with no bytes.
        Environment.SetEnvironmentVariable("PROMO_ROOT", promoRoot);
        StartGame();
        manager = NewCrossPromotionManager.Instance;
    }

    // A copy of the bucket in a temp folder, with one file removed or rewritten.
    string CopyOfBucket(string file, string text = null)
    {
        // Every bucket file is copied under its relative path, then only the named file changes: a
        // null text deletes it, and any other text, even an empty one, replaces its content.
        var root = Directory.CreateTempSubdirectory().FullName;
        copies.Add(root);
        foreach (var f in Directory.GetFiles(Bucket, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(root, Path.GetRelativePath(Bucket, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        if (text == null) File.Delete(Path.Combine(root, file));
        else File.WriteAllText(Path.Combine(root, file), text);
        return root;
    }

    /// <summary>
    /// With the full bucket, the start-up interstitial shows the model's sprites, a tap on its
    /// content opens the current platform's link, and its close button hides it.
    /// </summary>
    [Fact]
    public void StartShowsTheInterstitialWhoseTapOpensThePlatformLink()
    {
        Start(Bucket);
        var inter = Scene.Root.GetComponentInChildren<CrossIntersitial>(true);
        var model = manager.CurInterModel;

        Assert.True(inter.gameObject.activeInHierarchy);
        Assert.Same(model.content, Find<Image>("_crossIntersitial/_contentImage").sprite);
        Assert.Same(model.btn_play, Find<Image>("_crossIntersitial/_playButtonImage").sprite);

        // The first tap, on the default platform, opens the Android link; after the switch to
        // IPhonePlayer the second tap opens the iOS one, and OpenedURLs keeps them in tap order.
        Player.Tap(Scene.Find("_crossIntersitial/_contentImage"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Player.Tap(Scene.Find("_crossIntersitial/_contentImage"));
        Assert.Equal(new[] { "https://example.com/android/wordgarden", "https://example.com/ios/wordgarden" }, Player.OpenedURLs);

        Player.Tap(Scene.Find("_crossIntersitial/_closeImage"));
        Assert.False(inter.gameObject.activeSelf);
    }

    /// <summary>
    /// The cross video stays at alpha 0 until the title's ad button is tapped; its play button
    /// opens the promoted link, and closing it hides it and stops playback.
    /// </summary>
    [Fact]
    public void AdButtonOnTheTitleShowsTheCrossVideo()
    {
        Start(Bucket);
        var video = Scene.Root.GetComponentInChildren<CrossVideo>(true);
        var player = video.GetComponentInChildren<VideoPlayer>();
        Assert.Equal(0f, video.GetComponent<CanvasGroup>().alpha);

        Player.Tap(Scene.Find("_crossIntersitial/_closeImage"));
        Player.Tap(Scene.Find("mpGameAdButton"));
        Player.Run(0.5f);
        Assert.Equal(1f, video.GetComponent<CanvasGroup>().alpha);
        Assert.True(player.isPlaying);
        Assert.StartsWith("https://s3.amazonaws.com/" + Us + "res/video/SpaceHopper/content.mp4?t=", player.url);

        Player.Tap(Scene.Find("_crossVideo/_playButtonImage"));
        Player.Tap(Scene.Find("_crossVideo/_closeImage"));
        Assert.Equal("https://example.com/android/spacehopper", Player.OpenedURLs.Single());
        Assert.Equal(0f, video.GetComponent<CanvasGroup>().alpha);
        Assert.False(player.isPlaying);
    }

    /// <summary>
    /// Goes from the title through a stage to one right answer, then checks that the single
    /// BannerVideo is shown and playing, and opens its link when tapped.
    /// </summary>
    [Fact]
    public void ResultScreenPlaysTheBannerVideo()
    {
        Start(Bucket);
        var banner = Scene.Root.GetComponentsInChildren<BannerVideo>(true).Single();

        Player.Tap(Scene.Find("_crossIntersitial/_closeImage"));
        Player.Tap(Scene.Find("StartButton"));
        Player.Run(1f);
        Player.Tap(Scene.Find("StageButton"));
        Player.Run(4f);
        Answer(true);

        Assert.Equal(1f, banner.GetComponent<CanvasGroup>().alpha);
        Assert.True(banner.GetComponentInChildren<VideoPlayer>().isPlaying);
        Player.Tap(banner.gameObject);
        Assert.Equal("https://example.com/android/mathsprint", Player.OpenedURLs.Single());
    }

    [Fact]
    public void BannerAndBannerIconsReachTheirCallbacks()
    {
        Start(Bucket);
        BannerModel banner = null;
        List<BannerIconModel> icons = null;
        // The flags and callbacks are set before InitNewCrossPromotionManager runs again as a
        // coroutine on the manager; one second lets its downloads finish.
        manager.downBanner = manager.downBannerIcon = true;
        manager.onDownloadDoneBannerAction = b => banner = b;
        manager.onDownloadDoneBannerIconAction = l => icons = l;
        manager.StartCoroutine(manager.InitNewCrossPromotionManager());
        Player.Run(1f);

        Assert.True(banner.IsDownDone());
        Assert.Equal(("https://example.com/android/colorblocks", "https://example.com/ios/colorblocks"), (banner.andLink, banner.iosLink));
        var icon = icons.Single();
        Assert.Equal("Puzzle Train", icon.appName);
        Assert.NotNull(icon.appIcon);
        Assert.Equal("https://example.com/ios/puzzletrain", icon.iosLink);
    }

    /// <summary>
    /// Deleting the interstitial's content image leaves only that sprite null, so the model never
    /// completes and ShowIntersitial shows nothing, while the video model still completes.
    /// </summary>
    [Fact]
    public void MissingFileLeavesTheModelIncompleteAndNothingShows()
    {
        Start(CopyOfBucket(Us + "res/inter/WordGarden/content.png"));
        var inter = Scene.Root.GetComponentInChildren<CrossIntersitial>(true);

        Assert.Null(manager.CurInterModel.content);
        Assert.NotNull(manager.CurInterModel.btn_play);
        Assert.False(manager.CurInterModel.IsDownDone());
        manager.ShowIntersitial();
        Assert.False(inter.gameObject.activeSelf);
        Assert.True(manager.CurVideoModel.IsDownDone());
    }

    [Fact]
    public void PromotionListSkipsTheGameItselfBlankLinesAndAHeaderOfNoTypeStopsEveryDownload()
    {
        // The list names the game itself second under inter, and with seed 0 a pick of two takes the second.
        UnityEngine.Random.InitState(0);
        Start(Bucket);
        Assert.True(Scene.Root.GetComponentInChildren<CrossIntersitial>(true).gameObject.activeSelf);

        // A trailing newline would leave a blank second line under inter for seed 0 to pick.
        Restart();
        // The seed is set again after Restart so that this run draws as the first run did.
        UnityEngine.Random.InitState(0);
        Start(CopyOfBucket(Us + "app_list/TriviaQuiz/promote_list.txt", "-inter\nWordGarden\n"));
        Assert.True(Scene.Root.GetComponentInChildren<CrossIntersitial>(true).gameObject.activeSelf);

        Restart();
        // With -popup as the only header, both models stay null and the interstitial stays hidden.
        Start(CopyOfBucket(Us + "app_list/TriviaQuiz/promote_list.txt", "-popup\nWordGarden"));
        Assert.False(Scene.Root.GetComponentInChildren<CrossIntersitial>(true).gameObject.activeSelf);
        Assert.Null(manager.CurInterModel);
        Assert.Null(manager.CurVideoModel);
    }

    /// <summary>
    /// With PROMO_ROOT unset every download fails: the interstitial model exists but is incomplete,
    /// and the ad button brings no video and opens no link.
    /// </summary>
    [Fact]
    public void WithoutTheBucketNothingShows()
    {
        Start(null);
        var video = Scene.Root.GetComponentInChildren<CrossVideo>(true);

        Assert.False(Scene.Root.GetComponentInChildren<CrossIntersitial>(true).gameObject.activeSelf);
        Assert.False(manager.CurInterModel.IsDownDone());
        Player.Tap(Scene.Find("mpGameAdButton"));
        Player.Run(2f);
        Assert.Equal(0f, video.GetComponent<CanvasGroup>().alpha);
        Assert.False(video.GetComponentInChildren<VideoPlayer>().isPlaying);
        Assert.Empty(Player.OpenedURLs);
    }
}
