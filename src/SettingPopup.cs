/*
 * Settings popup for music and sound. Setup colours the titles and button images and puts the two
 * toggles in their stored states. Each toggle handler saves the new value and then tells
 * SoundManager to reapply all settings, so the change takes effect at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : PopupBase
{
    [SerializeField] private Text[] titles;
    [SerializeField] private Image[] settingButtonImgs;

    [SerializeField] private Toggle bgmToggle;
    [SerializeField] private Toggle soundToggle;

    public override void PreInit()
    {
        base.PreInit();

        for (int i = 0; i < titles.Length; i++)
        {
            titles[i].color = GlobalValue.constData.gameColor.mainColor1;
        }

        for (int i = 0; i < settingButtonImgs.Length; i++)
        {
            settingButtonImgs[i].color = GlobalValue.constData.gameColor.settingButtonColor;
        }


        bgmToggle.isOn = PlayerPrefsManager.Instance.GetBGMSetting();
        soundToggle.isOn = PlayerPrefsManager.Instance.GetSoundSetting();
    
    }

    public void OnPressedSoundButton(bool isOn)
    {
        PlayerPrefsManager.Instance.SetSoundSetting(isOn);
        // Saving before ApplySetting matters if SoundManager reads the stored values, as the call
        // order suggests.
        SoundManager.Instance.ApplySetting();
    }

    public void OnPressedBGMButton(bool isOn)
    {
        PlayerPrefsManager.Instance.SetBGMSetting(isOn);
        SoundManager.Instance.ApplySetting();
    }
}
