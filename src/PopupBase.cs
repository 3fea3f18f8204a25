/*
 * Base for popups. PreInit localizes the title, applies theme colors to the background, content
 * and close button, resets the scale, and hides the popup. ShowPopup and HidePopup switch
 * visibility together with isShown. The close button asks PopupManager to pop and hide a popup.
 * The methods are virtual so subclasses can add content or animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupBase : MonoBehaviour
{
	public bool isShown { get; set; } = false;

    [SerializeField]
    private Text titleText;
    [SerializeField]
    private string titleTextKey;
    [SerializeField]
    private Image bg;
    [SerializeField]
    private Image content;
    [SerializeField]
    private Image[] themeColorImgs;
    [SerializeField]
    private Text[] themeColorTexts;
    [SerializeField]
    private Image closeButtonBG;

	public virtual void PreInit()
	{
        if(titleText != null && !string.IsNullOrEmpty(titleTextKey))
        {
            CountryManager.SetTextValue(titleTextKey, titleText);
        }

        if (bg != null) bg.color = GlobalValue.constData.gameColor.mainColor1;
        if(content != null) content.color = GlobalValue.constData.gameColor.bgColor;

        transform.localScale = Vector3.one;
		gameObject.SetActive(false);

        if (closeButtonBG != null) closeButtonBG.color = GlobalValue.constData.gameColor.buttonColor2;
    }

    public virtual void SetTexts()
    {
    }

    public virtual IEnumerator ShowPopup(float animationTime)
	{
		gameObject.SetActive(true);
		isShown = true;

		// Yields one frame after activation; animationTime is not used by this base version.
		yield return null;
	}

	public virtual void HidePopup()
	{
		isShown = false;
		gameObject.SetActive(false);
	}

	public void OnPressedClose () 
	{
        Singleton<PopupManager>.Instance.PopHidePopup();
	}
}
