using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleShowsTheSavedStars()
    {
        Player.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var saved = new UserInfo();
        saved.InitUserInfo(23, 0, new StageLevel(0, 0), TutorialStep.None, 0);
        ES2.Save(saved, "userInfo.txt");

        Scene.Build();
        Player.Run(1f);

        var title = Scene.Screens[SceneType.TitleScene];
        Assert.Equal(SceneType.TitleScene, GameSceneManager.Instance.GetCurrSceneType());
        Assert.True(title.gameObject.activeInHierarchy);
        Assert.Equal("23", title.starArea.GetComponentInChildren<Text>().text);
        Assert.NotNull(Scene.Find("StartButton"));
    }
}
