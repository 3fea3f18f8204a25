/*
 * Popup that sets its localized labels, tints its buttons from the game color set and, when the
 * review button is pressed, opens the store link for the running platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComingSoonPopup : PopupBase
{
    [SerializeField] private Graphic[] closeButton;
    [SerializeField] private Image reviewButtonBg;

    [SerializeField] private string iosLink;
    [SerializeField] private string andLink;

    public override void PreInit()
    {
        base.PreInit();
        CountryManager.SetTextValue("close", transform.FindDeepChild("CloseText").GetComponent<Text>());
        CountryManager.SetTextValue("reviewButton", transform.FindDeepChild("ReviewText").GetComponent<Text>());
        CountryManager.SetTextValue("comingSoonDesc", transform.FindDeepChild("Desc").GetComponent<Text>());

        for (int i = 0; i < closeButton.Length; i++)
        {
            // Each graphic listed in closeButton takes the same color.
            closeButton[i].color = GlobalValue.constData.gameColor.buttonColor3;
        }

        reviewButtonBg.color = GlobalValue.constData.gameColor.buttonColor2;
    }

    public void OnPressedReviewButton()
    {
        // On platforms other than Android and iPhone, including the editor, the press does
        // nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(andLink);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(iosLink);
        }
    }
}
