/*
 * A popup offering a bonus for watching an ad. Setup colours it, puts configured numbers into its
 * texts and hides the effect particle. The particle plays only once the show animation has
 * finished and stops on hide. Both buttons close the popup; the watch button first starts a
 * rewarded video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GarmeRen;

public class StarEventPopup : PopupBase
{
    [SerializeField] private Text costText;
    [SerializeField] private Text descText;

    [SerializeField] private Image adButtonBg;
    [SerializeField] private Image closeButtonBg;
    [SerializeField] private Text closeButtonText;

    [SerializeField] private Image multipleCircle;
    [SerializeField] private Text multipleText;
    [SerializeField] private Text watchText;
    [SerializeField] private GameObject effParticle;

    public override void PreInit()
    {
        base.PreInit();

        multipleCircle.color = GlobalValue.constData.gameColor.mainColor2;
        adButtonBg.color = GlobalValue.constData.gameColor.buttonColor2;
        closeButtonBg.color = GlobalValue.constData.gameColor.buttonColor3;
        closeButtonText.color = GlobalValue.constData.gameColor.buttonColor3;

        // Replaces every "5" character in the prefab text with the configured value, and the next
        // line does the same for "2". Each replacement therefore works only while the prefab text
        // contains that digit exactly where the number goes.
        costText.text = costText.text.Replace("5", GlobalValue.constData.showAdStarCost.ToString());
        multipleText.text = multipleText.text.Replace("2", GlobalValue.constData.evnetAdMultiple.ToString());

        CountryManager.SetFormatedTextValue("bonusDesc", GlobalValue.constData.evnetAdMultiple, descText);
        CountryManager.SetTextValue("close", closeButtonText);
        CountryManager.SetTextValue("watch", watchText);

        effParticle.SetActive(false);
    }

    public override IEnumerator ShowPopup(float animationTime)
    {
       
        yield return base.ShowPopup(animationTime);
        // Comes after the yield, so the particle appears only when the base show has finished.
        effParticle.SetActive(true);

    }

    public override void HidePopup()
    {
        base.HidePopup();
        effParticle.SetActive(false);
    }

    public void OnPressedWatchAdButton()
    {
        AdManager.Instance.ShowRewardedVideo();
        PopupManager.Instance.PopHidePopup();
    }

    public void OnPressedCloseButton()
    {
        PopupManager.Instance.PopHidePopup();
    }


}
