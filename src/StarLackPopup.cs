/*
 * Shown when the player lacks stars. It localizes the texts it finds by child name, colours its
 * buttons and shows the star amount an ad grants. The shop button opens the shop on top of this
 * popup. The ad button starts a rewarded video and closes this popup.
 */
using UnityEngine;
using UnityEngine.UI;

using GarmeRen;

public class StarLackPopup : PopupBase
{
    [SerializeField] private Image adButtonBg;
    [SerializeField] private Image shopButtonBg;

    [SerializeField] private Text shopButtonText;
    [SerializeField] private Text multipleText;

    public override void PreInit()
    {
        base.PreInit();
        
        // FindDeepChild searches by name, so the Desc and ShopText objects must keep those names.
        CountryManager.SetTextValue("warningDesc", transform.FindDeepChild("Desc").GetComponent<Text>());
        CountryManager.SetTextValue("store", transform.FindDeepChild("ShopText").GetComponent<Text>());

        shopButtonBg.color = GlobalValue.constData.gameColor.buttonColor3;
        shopButtonText.color = GlobalValue.constData.gameColor.buttonColor3;

        adButtonBg.color = GlobalValue.constData.gameColor.buttonColor2;

        multipleText.text = GlobalValue.constData.showAdStarCost.ToString();
    }

    public void OnPressedShopButton()
    {
        // Opens the shop without hiding this popup, so closing the shop returns here.
        PopupManager.Instance.ShowPopup(PopupType.ShopPopup);
    }

    public void OnPressedShowAdButton()
    {
        AdManager.Instance.ShowRewardedVideo();
        PopupManager.Instance.PopHidePopup();
    }


}
