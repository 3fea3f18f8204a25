/*
 * A back button that tints its background, fades its CanvasGroup in or out in coroutines that end
 * only when the fade ends, and pops the current scene when pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BackButton : ButtonBase
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Image backButtonBG;

    public void PreInitButton(Color buttonColor)
    {
        backButtonBG.color = buttonColor;
    }

    public IEnumerator ShowButton(float fadeTime = 0.2f)
    {
        // Completing any running fade first means a show during a hide starts from that hide's end
        // alpha instead of racing it.
        canvasGroup.DOComplete(true);

        gameObject.SetActive(true);
        yield return canvasGroup.DOFade(1.0f, fadeTime).WaitForCompletion();
    }

    public IEnumerator HideButton(float fadeTime = 0.2f)
    {
        canvasGroup.DOComplete(true);
        yield return canvasGroup.DOFade(0.0f, fadeTime).WaitForCompletion();
        gameObject.SetActive(false);
    }

	public void OnPressedBackButton()
	{
		Singleton<GameSceneManager>.Instance.PopScene();
    }
}
