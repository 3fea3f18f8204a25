/*
 * Button with a background, a localized label and an optional CanvasGroup for fading. Its
 * coroutines show or hide the whole object after a delay. They fade alpha when a CanvasGroup
 * exists and a nonzero time is given, and switch instantly otherwise.
 */
using System.Collections;
using CountryManagerDefine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextCommonButton : ButtonBase
{
    [SerializeField] Image bg;
    [SerializeField] Text buttonText;
	[SerializeField] string buttonTextKey;
	[SerializeField] CanvasGroup canvasGroup;
    
    public void PreInitButton(Color bgColor, Color textColor)
    {
        if(bg != null) {
			bg.color = bgColor;
		}
		if (buttonText != null) {
			buttonText.color = textColor;
			// A localized label is applied only when a key is set in the inspector.
			if(buttonTextKey != string.Empty) {
				CountryManager.SetTextValue(buttonTextKey, buttonText);
			}
		}
    }

	public void SetButtonText(string newTextKey)
	{
		CountryManager.SetTextValue(newTextKey, buttonText);
	}

	public void InitTextCommonButton()
	{
		// Starts hidden; ShowButtonFade reactivates both the object and its label.
		gameObject.SetActive(false);
		buttonText.gameObject.SetActive(false);
	}

	public IEnumerator ShowButtonFade(float fadeTime = 0.15f, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(true);
		buttonText.gameObject.SetActive(true);
		// With no CanvasGroup or a zero fade time, the button simply appears at its current alpha.
		if(canvasGroup == null || fadeTime == 0f) {
			yield break;
		}
		canvasGroup.alpha = 0f;
		yield return DOTween.To(()=> canvasGroup.alpha, x => canvasGroup.alpha = x, 1f, fadeTime).WaitForCompletion();
	}

	public IEnumerator HideButtonFade(float fadeTime = 0.3f, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
        // Alpha is forced to full first, so a hide always fades from opaque.
        if (canvasGroup != null) {
            canvasGroup.alpha = 1f;
        }
        if (canvasGroup == null || fadeTime == 0f) {
            if (canvasGroup != null) {
                canvasGroup.alpha = 0f;
            }
            gameObject.SetActive(false);
			yield break;
        }        
		yield return DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0f, fadeTime).WaitForCompletion();
        // Deactivated only after the fade completes, so the fade stays visible.
        gameObject.SetActive(false);
    }
}
