/*
 * Flashes two overlay images in two ways: a one-shot wrong-answer flash with a screen shake, and
 * an endless hurry-up pulse. ReleaseEffects fades both images out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;

public class IncorrectEffect : MonoBehaviour {

    [SerializeField] private Image eff1;
    [SerializeField] private Image eff2;
    [SerializeField] private Transform shakeTrs;

    public IEnumerator PlayIncorrectEffect () {
		shakeTrs.DOShakePosition(0.5f, 20, 20, 90, false, true);

		InitEffects();

		eff1.DOComplete();
		eff2.DOComplete();

		// The two images fade in one after the other, then fade out together over 0.8 s before
		// being deactivated.
		yield return eff1.DOFade(1, 0.1f).WaitForCompletion();
		yield return eff2.DOFade(1, 0.1f).WaitForCompletion();
		eff2.DOFade(0, 0.8f);
		yield return eff1.DOFade(0, 0.8f).WaitForCompletion();

		eff1.gameObject.SetActive(false);
		eff2.gameObject.SetActive(false);
	}


	public IEnumerator PlayHurryUpEffect() {

		InitEffects();
		yield return eff1.DOFade(1, 0.1f).WaitForCompletion();

		// Loops until the coroutine running it is stopped; ReleaseEffects then fades the images
		// out.
		while(true) {
			yield return eff2.DOFade(1, 0.4f).WaitForCompletion();
			yield return eff2.DOFade(0, 0.4f).WaitForCompletion();
			yield return null;
		}
	}


	private void InitEffects () {
		eff1.gameObject.SetActive(true);
		eff2.gameObject.SetActive(true);
		
		eff1.color = new Color(1f, 1f, 1f, 0f);
		eff2.color = new Color(1f, 1f, 1f, 0f);

		eff1.DOComplete();
		eff2.DOComplete();
	}


	public void ReleaseEffects () {
		eff1.DOComplete();
		eff2.DOComplete();
		eff1.DOFade(0, 0.3f);
		eff2.DOFade(0, 0.3f);
	}
}
