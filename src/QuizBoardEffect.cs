/*
 * Plays the result overlay shown over the quiz board at the end of a round. PlayQuizBoardEffect
 * resets the overlay, then runs two stages in order. First, a shadow grows and fades while one
 * animator plays a correct or incorrect clip under a random caption. Second, a panel springs up
 * from below and the face swaps to its second sprite. PreInitQuizBoardEffect sets the colors,
 * SetContents hides the particles, and PlayFadeOut hides the overlay afterward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class QuizBoardEffect : MonoBehaviour {

    [SerializeField] private Image shadowImage;
	[SerializeField] private Image eff2BGImage;
    [SerializeField] private Text endEffText;
    [SerializeField] private Animator quizBoardEffectAni_1;
    [SerializeField] private Animator quizBoardEffectAni_2;
    [SerializeField] private FadeObject fadeObj;
    [SerializeField] private RectTransform quizBoardEffecTrs_2;
    [SerializeField] private GameObject congratueParticle;
	[SerializeField] private Shadow congratuelateShadow;
    [SerializeField] private Image[] elements;
	[SerializeField] private Image faceImage;
    [SerializeField] private Sprite[] happyFaces;
    [SerializeField] private Sprite[] unhappyFaces;
    public float shadowScale;
    public float shadowDuration;
    public string[] goodText;
    public string[] badText;


    public void PreInitQuizBoardEffect () {
        shadowImage.color = GlobalValue.constData.gameColor.mainColor1;
        eff2BGImage.color = GlobalValue.constData.gameColor.mainColor1;
        congratuelateShadow.effectColor = GlobalValue.constData.gameColor.correctTextShadow;

        for(int i = 0; i < elements.Length; i++) {
            elements[i].color = GlobalValue.constData.gameColor.elements;
        }
    }


    public void SetContents () {
        congratueParticle.SetActive(false);
    }




    public IEnumerator PlayQuizBoardEffect (GameEndType endType) {

        // Shows the fade object with a zero duration before the stages run.
        fadeObj.ShowObject(0);
        // Parks the second panel one rect height below its rest point, for example y = -300 for a
        // 300-high panel, so the later move to y = 0 slides it up into place.
        quizBoardEffecTrs_2.localPosition = new Vector3 (0, -quizBoardEffecTrs_2.rect.height);

        congratueParticle.SetActive(false);

        quizBoardEffectAni_1.gameObject.SetActive(false);
        quizBoardEffectAni_2.gameObject.SetActive(false);

        if(endType == GameEndType.CorrectAnswer) {
            // Index 0 is the face for the first stage and index 1 the face for the second, so each
            // face array needs at least two sprites.
            faceImage.sprite = happyFaces[0];
        }
        else {
            faceImage.sprite = unhappyFaces[0];
        }
        
        // Running the stages one after the other makes the whole effect last about 2.7 s for a
        // correct answer and 2.6 s otherwise, plus one frame.
        yield return StartCoroutine(PlayShadowEffect(endType));        
        yield return StartCoroutine(PlayEndEffectAnimation(endType));
    }

    
    
    public IEnumerator PlayFadeOut (float fadeTime = 0.8F) {
        yield return fadeObj.HideObject_CO(fadeTime);
    }



    private IEnumerator PlayShadowEffect(GameEndType endType) {
        shadowImage.transform.localScale = Vector3.one;
        // This fade and the scale-up below both take shadowDuration, so the shadow grows and
        // vanishes together.
        shadowImage.DOFade(0, shadowDuration);

        switch(endType) {
            case GameEndType.CorrectAnswer :
                    // Integer Random.Range excludes its upper bound, so any caption can be picked;
                    // an empty array would give an invalid index.
                    endEffText.text = goodText[UnityEngine.Random.Range(0, goodText.Length)];

            // Colors are set on every run because the wrong-answer branch overwrites the same
            // images.
            shadowImage.color = GlobalValue.constData.gameColor.mainColor1;
            eff2BGImage.color = GlobalValue.constData.gameColor.mainColor1;
			faceImage.color = GlobalValue.constData.gameColor.smileColor;
			congratuelateShadow.effectColor = GlobalValue.constData.gameColor.correctTextShadow;

            shadowImage.transform.DOScale(new Vector3(shadowScale,shadowScale,shadowScale), shadowDuration).SetEase(Ease.OutQuad);
            quizBoardEffectAni_1.gameObject.SetActive(true);
            quizBoardEffectAni_1.Play("CorrectAni", 0, 0);
            // The particles start 0.1 s after the clip; the wrong-answer branch has no such delay.
            yield return new WaitForSeconds(0.1f);

            congratueParticle.SetActive(true);


                break;

            case GameEndType.WrongAnswer :
            case GameEndType.TimeOut :
                    endEffText.text = badText[UnityEngine.Random.Range(0, badText.Length)];

            shadowImage.color = GlobalValue.constData.gameColor.quizBoardWrongColor;     
            eff2BGImage.color = GlobalValue.constData.gameColor.quizBoardWrongColor;     
			faceImage.color = GlobalValue.constData.gameColor.unsmileColor;
			congratuelateShadow.effectColor = GlobalValue.constData.gameColor.incorrectTextShadow;
            shadowImage.transform.DOScale(new Vector3(shadowScale,shadowScale,shadowScale), shadowDuration).SetEase(Ease.OutQuad);
            quizBoardEffectAni_1.gameObject.SetActive(true);
            quizBoardEffectAni_1.Play("IncorrectAni", 0, 0);

                break;
        }

        // 보드가 들어가는 보여야할 시간
        yield return new WaitForSeconds(1);
    }


    private IEnumerator PlayEndEffectAnimation (GameEndType endType) {

        if(endType == GameEndType.CorrectAnswer) {
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.GameWin);
        }

        quizBoardEffectAni_2.gameObject.SetActive(true);

        // The elastic ease overshoots and settles over 0.8 s, and the second clip plays only once
        // the panel has arrived.
        yield return quizBoardEffecTrs_2.DOLocalMoveY(0, 0.8F).SetEase(Ease.OutElastic, 0.2F).WaitForCompletion();
        quizBoardEffectAni_2.gameObject.SetActive(true);

        switch(endType) {
            case GameEndType.CorrectAnswer :
                quizBoardEffectAni_2.Play("CorrectAni", 0, 0);
                faceImage.sprite = happyFaces[1];
				// Resetting the tint to white shows the second sprite in its own colors rather
				// than the smile or unsmile color.
				faceImage.color = Color.white;
                yield return new WaitForSeconds(0.8f);
                break;

            case GameEndType.WrongAnswer :
            case GameEndType.TimeOut :
                quizBoardEffectAni_2.Play("IncorrectAni", 0, 0);
                faceImage.sprite = unhappyFaces[1];
				faceImage.color = Color.white;
                yield return new WaitForSeconds(0.8f);
                break;
        }

        yield return null;
    }


}
