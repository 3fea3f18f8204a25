/*
 * Seeds a balance of 23 stars, starts the game and checks that the title is the current, active
 * screen showing that balance.
 */
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TitleShowsTheSavedStars()
    {
        Saved(p => p.SetStar(23));
        StartGame();

        var title = Scene.Screens[SceneType.TitleScene];
        Assert.Equal(SceneType.TitleScene, GameSceneManager.Instance.GetCurrSceneType());
        Assert.True(title.gameObject.activeInHierarchy);
        Assert.Equal("23", title.starArea.GetComponentInChildren<Text>().text);
    }
}
