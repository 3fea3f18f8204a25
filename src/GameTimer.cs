/*
 * Counts a round's time down frame by frame, shows the remaining fraction on a slider, and reports
 * a timeout to InGameManager. PreInit applies the colors, InitGameTimer loads the time, and
 * StartTimer runs the countdown coroutine. Once the time falls under the hurry-up threshold, the
 * countdown starts a second coroutine that pulses the hurry background; StopTimer halts both.
 * RemoveMillisecondTime cuts the same shared remaining time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;
using UnityEngine.Events;


public class GameTimer : MonoBehaviour {

	[SerializeField] private Slider timerSlider;
	[SerializeField] private Image timerBG;
	[SerializeField] private Image gaugeBG;
	[SerializeField] private Image hurryBG;

	private float currTime;
	private float maxTime;
	private bool onceEffect;
	private bool isShown;
	private bool isFading;
	private Coroutine updateRoutine;
	private Coroutine hurryUpRoutine;



	public void PreInit () {
		gaugeBG.color = GlobalValue.constData.gameColor.timeGaugeColor;
		timerBG.color = GlobalValue.constData.gameColor.timeGaugeBgColor;
		hurryBG.color = GlobalValue.constData.gameColor.timeHurryUpBgColor;
	}


	public void InitGameTimer (int maxTimeSec) {
		maxTime = maxTimeSec;
		currTime = maxTimeSec;
		// Re-arms the hurry-up trigger so that it fires once per round.
		onceEffect = true;
		isFading = false;

	}


	public IEnumerator ShowGameTimer (float showAnimationTime) {

		DoCompletes();

		gaugeBG.DOFade(1, showAnimationTime);
		yield return timerBG.DOFade(1, showAnimationTime).WaitForCompletion();
	}


	public void HideGameTimer (float showAnimationTime = 0f) {

		DoCompletes();
		gaugeBG.DOFade(0, showAnimationTime);
		timerBG.DOFade(0, showAnimationTime);
		hurryBG.DOFade(0, showAnimationTime);
	}


	public void StartTimer () {
		updateRoutine = StartCoroutine(TimerUpdate());
	}


	public void StopTimer () {
		if(updateRoutine != null) {
			StopCoroutine(updateRoutine);
			updateRoutine = null;
		}

		if(hurryUpRoutine != null) {
			StopCoroutine(hurryUpRoutine);
			hurryUpRoutine = null;
		}
	}


	IEnumerator TimerUpdate () {
		// Runs until the remaining time drops below zero. For example, with a 60 s maximum and 15
		// s left, the slider shows 0.25.
		while(currTime >= 0) {

			if(onceEffect && currTime <= GlobalValue.constData.hurryUpTimeSec) {
				onceEffect = false;
				hurryUpRoutine = StartCoroutine(TimerHurryUp());
				Singleton<InGameManager>.Instance.PlayHurryUpEffect();
			}

			currTime -= Time.deltaTime;
			timerSlider.value = currTime / maxTime;
	
			yield return null;
		}

		// 타임 오버!!
		Singleton<InGameManager>.Instance.OnEndGame(GameEndType.TimeOut);
	}


	IEnumerator TimerHurryUp () {

		while(currTime >= 0) {
			// Each pulse takes 0.8 s, so this loop sees the timeout only after the current pulse
			// finishes.
			yield return hurryBG.DOFade(0.8f, 0.4f).WaitForCompletion();
			yield return hurryBG.DOFade(0, 0.4f).WaitForCompletion();
		}
	}


	// 밀리초를 빼워줌 로딩이 길어짐으로 인해 게임내 손실시간을 빼워주기 위함
	public void RemoveMillisecondTime (double milliSeconds) {
		// Converts to seconds, so 1500 ms removes 1.5 s; the running countdown sees the cut on its
		// next frame.
		currTime -= (float) milliSeconds * 0.001f;
	}


	/// <summary>
	/// Finishing running tweens first keeps a new fade from competing with an old one on the same
	/// image.
	/// </summary>
	private void DoCompletes () {
		hurryBG.DOComplete();
		gaugeBG.DOComplete();
		timerBG.DOComplete();
	}
}
