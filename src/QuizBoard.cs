/*
 * Drives the quiz card on screen: it fills in the question and tip, opens with a two-stage scale
 * animation, hands the round result to QuizBoardEffect, and then reveals the tip by flipping the
 * card. The expected order is PreInit once for fonts and colors, then SetContents to collapse the
 * board, then InitProblemBoard for each quiz. After that come ShowProblemBoard, PlayEndEffect and
 * PlayFeedbackAnimation. Bookmark state comes from GameUtil and is shown only in the InGame mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class QuizBoard : MonoBehaviour {
  // 보드가 할일
  // 1. 나타나기
  // 2. 상황할때마다 퀴즈 교체
  // 3. 피드백 보여주기(클리어/틀림)



    #region private variable

    [SerializeField] private Text descText;
    [SerializeField] private Text tipText;
    [SerializeField] private Image startBG;
    [SerializeField] private Image mainBG;
    [SerializeField] private GameObject quizContent;
    [SerializeField] private FlipCard flipCardComponent;
    [SerializeField] private QuizBoardEffect boardEffect;
    [SerializeField] private FadeObject descArea;
    [SerializeField] private ButtonBase flipButtonFromTip;
    [SerializeField] private ButtonBase flipButtonFromQuiz;
    [SerializeField] private Text TipTextTitle;
    [SerializeField] private Image[] flipImgs;

    [SerializeField] private BookmarkToggle bookmarkToggle;


    private Sequence startSeq;
    private bool isShown = false;
    #endregion
    
    #region public method



    public void PreInit() {
        Singleton<CountryManager>.Instance.SetFontByQuizLang(descText, GlobalValue.constData.quizLang);
        Singleton<CountryManager>.Instance.SetFontByQuizLang(tipText, GlobalValue.constData.quizLang);

        SetQuizBoardColors();
        
        boardEffect.PreInitQuizBoardEffect();

        bookmarkToggle.PreInitBookMarkButton();
    }


    public void SetContents() {
        // Collapsing to zero width and a thin height lets ShowProblemBoard widen the board first
        // and then grow it vertically. Because a Vector2 is assigned, the z scale is also set to
        // 0.
        transform.localScale = new Vector2(0.0F, 0.05F); // 이렇게 처리를 해줘야한다. 안그럼 transfrom으로 하면 앰피에프 모드 다 끝나고도 해줫을때 중간까지 애니메이션 샤샬해짐.

        startBG.gameObject.SetActive(true);
        // The start background shows while the board opens and is swapped for the main one once
        // the board reaches full width.
        mainBG.gameObject.SetActive(false);

        flipButtonFromQuiz.gameObject.SetActive(false);
    
        boardEffect.SetContents();
    }

    private void SetQuizBoardColors () {
        startBG.color = GlobalValue.constData.gameColor.mainColor1;
        mainBG.color = GlobalValue.constData.gameColor.mainColor1;

        TipTextTitle.color = GlobalValue.constData.gameColor.mainColor3;

        for(int i = 0; i < flipImgs.Length; i++) {
            flipImgs[i].color = GlobalValue.constData.gameColor.mainColor4;
        }
    }

    
    
    public void InitProblemBoard (int quizNum, string desc, string tip, string imgPath = "") {
        
        SetQuizByMyQuizData(desc, tip, imgPath);
        // Colors are reapplied for each quiz because PlayEndEffect can tint mainBG to the
        // wrong-answer color.
        SetQuizBoardColors();
        // Hides the result overlay left over from the previous round.
        boardEffect.gameObject.SetActive(false);
        flipCardComponent.InitCard(true);

        bool isBookmarked = GameUtil.IsBookmarkedNum(quizNum);
        bookmarkToggle.InitBookMarkButton(quizNum, isBookmarked, Singleton<PlayerPrefsManager>.Instance.GetTutorialStep());
    }



    public void ReleaseQuizBoard () {
        StopAllCoroutines();
    }


    private void SetQuizByMyQuizData(string desc, string tip, string imgPath = "") {
        descText.text = desc;
        tipText.text = tip;

        if(imgPath != string.Empty) {
        }
    }



    public IEnumerator ShowProblemBoard () {
        isShown = false;

        quizContent.SetActive(true);

        // X grows first over 0.3 s, then Y springs from 0.05 to 1 over 0.4 s with an elastic ease,
        // so the board opens in about 0.7 s.
        yield return transform.DOScaleX(1F, 0.3F).WaitForCompletion();
        startBG.gameObject.SetActive(false);
        mainBG.gameObject.SetActive(true);

        Singleton<SoundManager>.Instance.PlayEffect(EffectSound.ShowQuizBoard);
        yield return transform.DOScaleY(1F, 0.4F).SetEase(Ease.OutElastic, 0.7F).WaitForCompletion();

        isShown = true;
    }



    public IEnumerator PlayEndEffect(GameEndType endType) {
        switch(endType) {
            // A correct answer keeps the board color; wrong answers and timeouts tint it over 0.1
            // s before the overlay plays.
            case GameEndType.CorrectAnswer :
                break;

            case GameEndType.WrongAnswer :
            case GameEndType.TimeOut :
                mainBG.DOColor(GlobalValue.constData.gameColor.quizBoardWrongColor, 0.1F);
                break;
        }

        // The quiz text stays hidden under the overlay until PlayFeedbackAnimation brings it back.
        quizContent.SetActive(false);

        boardEffect.gameObject.SetActive(true);

        yield return boardEffect.PlayQuizBoardEffect(endType);
    }


    public IEnumerator PlayFeedbackAnimation (bool isHaveTip) {

        // With a tip, the card flips to its tip side and the flip button appears so the player can
        // turn it back. Without a tip, the description fades in while the overlay fades out over
        // 0.1 s.
        if(isHaveTip) {
            quizContent.SetActive(true);
            boardEffect.gameObject.SetActive(false);
            yield return flipCardComponent.TurnCard();

            flipButtonFromQuiz.gameObject.SetActive(true);
            if(GlobalValue.inGameType == InGameType.InGame) {
                bookmarkToggle.gameObject.SetActive(true);
            }
        }
        else {
            quizContent.SetActive(true);
            if(GlobalValue.inGameType == InGameType.InGame) {
                bookmarkToggle.gameObject.SetActive(true);
            }
            descArea.ShowObject(0.1F);
            yield return boardEffect.PlayFadeOut(0.1F);
        }
    }


    #endregion


    public void OnPressedFlipButton () {
        Singleton<SoundManager>.Instance.PlayEffect(EffectSound.TipCardFlip);
        // Each press turns the card again; ReleaseQuizBoard stops this flip if it is still
        // running.
        StartCoroutine(flipCardComponent.TurnCard());
    }

}
