/*
 * Drives the title screen through SceneBase's lifecycle hooks, each of which calls the base method
 * first. PreInit colors the title from GlobalValue's constant data, sets the three labels from
 * CountryManager by text key and prepares the ad button. ShowWill then initializes that button,
 * and ShowDone starts its show coroutine. The four handlers open the stage-select or bookmark
 * scene through GameSceneManager, or the settings or event popup through PopupManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScene : SceneBase
{
    [SerializeField] private Text titleText;
    [SerializeField] private Text startText;
    [SerializeField] private Text bookmarkText;
    [SerializeField] private MpGameAdButton mpGameAdButton;

    public override void PreInit()
    {
        base.PreInit();

        titleText.color = GlobalValue.constData.gameColor.titleTextColor;
        CountryManager.SetTextValue("title", titleText);
        CountryManager.SetTextValue("start", startText);
        CountryManager.SetTextValue("bookmarkTitle", bookmarkText);

        mpGameAdButton.PreInit();
    }

    public override void ShowWill()
    {
        base.ShowWill();
        mpGameAdButton.InitMpAdButton();
    }

    /// <summary>
    /// Started on the screen, since the ad button is inactive until the coroutine shows it.
    /// </summary>
    public override void ShowDone()
    {
        base.ShowDone();
        StartCoroutine(mpGameAdButton.ShowAdButton());
    }

    public void OnPressedStartButton()
    {
        GameSceneManager.Instance.PushScene(SceneType.StageSelectScene);
    }

    public void OnPressedBookmarkButton()
    {
        GameSceneManager.Instance.PushScene(SceneType.BookMarkScene);
    }

    public void OnPressedSettingButton()
    {
        PopupManager.Instance.ShowPopup(PopupType.SettingPopup);
    }

    public void OnPressedEventButton()
    {
        PopupManager.Instance.ShowPopup(PopupType.StarEventPopup);
    }
}
