/*
 * Runs one quiz round. QuizData carries a quiz's text and choices, and InGameManager drives the UI
 * parts through a PlayMaker FSM. The call order is: PreInitGameMgr once, InitBeforeShow before the
 * screen shows, then StartLogicFSM. FSM actions then call InitAndStartGame, ShowCurrStageAnimation
 * and PlayStartAnimationRoutine, OnEndGame sends a Correct or Incorrect event, and the end and
 * feedback routines follow. gameState gates these steps: OnEndGame ignores calls once in
 * EndEffect, and time spent paused is refunded only while Solving. NextQuiz and RetryGame release
 * the board and send events that restart the cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CountryManagerDefine;
using MPGamePackage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Value type for one quiz; answer is matched against the examples array to find the index of the
/// correct choice.
/// </summary>
public struct QuizData
{
    public int quizNum;
    public QuizType quizType;
    public AnsType ansType;
    public string desc;
    public string tip;
    public string answer;    
    public string[] examples;
    public string imgPath;

    /// <summary>
    /// imgPath defaults to empty, matching the text quizzes built by the dummy methods below.
    /// </summary>
    public QuizData(int quizNum, QuizType quizType, AnsType ansType, string desc, string tip, string answer,
        string[] examples, string imgPath = "")
    {
        this.quizNum = quizNum;
        this.quizType = quizType;
        this.ansType = ansType;
        this.desc = desc;
        this.tip = tip;
        this.answer = answer;
        this.examples = examples;
        this.imgPath = imgPath;
    }

    public int GetAnswerIdx()
    {
        return GameUtil.GetAnswerIdx(answer, examples);
    }

    /// <summary>
    /// Fills the struct with placeholder four-choice data and passes the choices to
    /// GameUtil.ShuffleExampels. Because QuizData is a struct, these changes affect only the
    /// variable the method is called on.
    /// </summary>
    public void CreateTextFourQuizDummyData()
    {
        quizType = QuizType.TextQuiz;
        ansType = AnsType.FourAns;
        desc = "이것은 4지선다 퀴즈이다";
        tip = "4지선다 팁";
        answer = "정답";
        examples = new string[] {"오답1", "오답2", "오답3", "정답"};
        imgPath = string.Empty;
        GameUtil.ShuffleExampels(examples);
    }
    public void CreateTextTwoQuizDummyData() {
        quizType = QuizType.TextQuiz;
        ansType = AnsType.TwoAns;
        desc = "이것은 2지선다 퀴즈이다";
        tip = "2지선다 팁";
        answer = "정답";
        examples = new string[] { "오답1", "정답" };
        imgPath = string.Empty;
        GameUtil.ShuffleExampels(examples);
    }
    /// <summary>
    /// The OX variant reuses AnsType.TwoAns, with O and X as its two choices.
    /// </summary>
    public void CreateTextOXQuizDummyData() {
        quizType = QuizType.TextQuiz;
        ansType = AnsType.TwoAns;
        desc = "이것은 OX 퀴즈이다";
        tip = "OX 팁";
        answer = "O";
        examples = new string[] { "O", "X" };
        imgPath = string.Empty;
        GameUtil.ShuffleExampels(examples);
    }
}

public class InGameManager : Singleton<InGameManager>
{
    /// <summary>
    /// Sequences the quiz states. It is disabled until StartLogicFSM, and disabled again when a
    /// game is released without reset.
    /// </summary>
    [SerializeField]  PlayMakerFSM logicFSM;
    [SerializeField]  QuizBoard quizBoard;
    [SerializeField]  GameTimer gameTimer;
    [SerializeField]  SolvingArea solvingArea;
    [SerializeField]  ResultArea resultArea;
    [SerializeField]  IncorrectEffect incorrectEff;
	[SerializeField]  Text stageText;
    [SerializeField]  BackButton backButton;
	[SerializeField]  StageInfoCircle stageInfoCircle;

    //Local Fields
    GameEndType gameEndType;
    Coroutine startAnimationRoutine;
    bool haveCurrQuizTip;
    StarArea starArea;
    Coroutine hurryUpRoutine;
    /// <summary>
    /// Moves through EnterQuiz, Solving and EndEffect; OnEndGame and OnApplicationPause read it to
    /// decide whether to act.
    /// </summary>
    public GameState gameState { get; private set; }    
    /// <summary>
    /// True during an InGame round, false after feedback finishes. ReleaseGame sets it to its
    /// resetGame argument.
    /// </summary>
    public bool IsPlaying { get; private set; }
    /// <summary>
    /// Set by RetryGame so the next ShowCurrStageAnimation skips the stage intro once.
    /// </summary>
    bool isRetryGame = false;
    int curQuizNum = 0;
    public void PreInitGameMgr()
    {        
		quizBoard.PreInit();
        gameTimer.PreInit();        
        resultArea.PreInit();        
        stageInfoCircle.PreInitStageInfoCircle();
        IsPlaying = false;
        isRetryGame = false;
    }

    public void InitBeforeShow(StarArea starArea)
    {
        this.starArea = starArea;
        // Keeps the FSM off while contents are set up; StartLogicFSM turns it on.
        logicFSM.enabled = false;
        quizBoard.SetContents();
		stageInfoCircle.SetContents();
        gameTimer.HideGameTimer();
        IsPlaying = false;
        // Bookmark reviews leave IsPlaying false, which also makes OnApplicationPause ignore
        // pauses for them.
        if(GlobalValue.inGameType == InGameType.InGame) {
            IsPlaying = true;
        }       
    }

    public void StartLogicFSM()
    {
        logicFSM.enabled = true;        
    }

    public void InitAndStartGame()
    {
        gameState = GameState.EnterQuiz;
        // Sets stageText to the localized "stage" text, so the append further down starts from
        // that label each round.
        CountryManager.SetTextValue("stage", stageText);
        QuizData quizData = new QuizData();
        switch (GlobalValue.inGameType) {
        case InGameType.InGame:
            StartCoroutine(backButton.HideButton(0f));
            StageLevel sl = GlobalValue.currStageLevel;
            quizData = Singleton<QuizDataManager>.Instance.GetQuizByStageLevel(sl);
            gameTimer.InitGameTimer(GlobalValue.constData.gmaeTimeSec);            
            break;
        case InGameType.Bookmark:
            StartCoroutine(backButton.ShowButton(0.2f));
            quizData = Singleton<QuizDataManager>.Instance.GetQuizByQuizNum(GlobalValue.bookmarkQuizNum);
            break;
        default:
            // Any type other than InGame or Bookmark aborts setup with an exception.
            throw new UnityException("Ingame Type is wrong!!, type: " + GlobalValue.inGameType);
        }
        
        // Only an empty tip counts as no tip; the flag later tells the feedback animation whether
        // to show one.
        haveCurrQuizTip = quizData.tip == string.Empty ? false : true;
        // The choices are shuffled before the answer index is computed on the lines below, so the
        // index matches the displayed order.
        GameUtil.ShuffleExampels(quizData.examples);
        quizBoard.InitProblemBoard(quizData.quizNum, quizData.desc, quizData.tip, quizData.imgPath);        
        solvingArea.InitSolvingArea(GameUtil.GetAnswerIdx(quizData.answer, quizData.examples), quizData.examples);
        curQuizNum = quizData.quizNum;
        StageLevel stageData =  GameUtil.GetStageLvelByQuizNum(quizData.quizNum);        
		// Stage and level indices are zero-based, so stageIdx 2 with levelIdx 0 is shown as "3-1"
		// after the label.
		stageText.text = stageText.text + " " + (stageData.stageIdx + 1).ToString() + "-" + (stageData.levelIdx + 1).ToString();
        quizBoard.SetContents();
        stageInfoCircle.SetContents();
    }

	public IEnumerator ShowCurrStageAnimation() {
		// The stage intro circle plays only for the first level of a stage in normal play, and not
		// on a retry. The retry flag is cleared afterwards either way.
		if(GlobalValue.inGameType == InGameType.InGame
		   && GlobalValue.currStageLevel.levelIdx == 0
           && !isRetryGame) {
			yield return stageInfoCircle.ShowStageInfoCircle(GlobalValue.currStageLevel);
		}
        isRetryGame = false;
    }
    public IEnumerator PlayStartAnimationRoutine()
    {                
        yield return quizBoard.ShowProblemBoard();
        yield return solvingArea.ShowExamples();
        // Bookmark quizzes have no timer, so they enter Solving without a countdown.
        if (GlobalValue.inGameType == InGameType.InGame) {
            yield return gameTimer.ShowGameTimer(0.2f);
            gameTimer.StartTimer();
        }
        
        gameState = GameState.Solving;
    }

    public void OnEndGame(GameEndType endType)
    {
        // Runs before the EndEffect guard, so a repeating warning sound stops even on a repeated
        // call.
        Singleton<SoundManager>.Instance.StopEffectRepeat();

        // Only the first end signal of a round takes effect.
        if(gameState == GameState.EndEffect) {
            return;
        }

        // Cancels a running hurry-up effect started by PlayHurryUpEffect and releases its visuals.
        if(hurryUpRoutine != null) {
            StopCoroutine(hurryUpRoutine);
            hurryUpRoutine = null;
            incorrectEff.ReleaseEffects();
        }

        gameEndType = endType;
        gameTimer.StopTimer();
        switch (endType) {
        case GameEndType.CorrectAnswer :                        
            int currStar = Singleton<PlayerPrefsManager>.Instance.GetCurrRewardStarCnt();                                                
            if(GlobalValue.inGameType == InGameType.InGame) {
                // Stars rise only on the last level of a stage. For example, with 10 current stars
                // and rewardStarFromOneQuiz 3, the result area goes from 10 to 13 on a last level
                // and from 10 to 10 otherwise.
                resultArea.InitResultArea(currStar, currStar + (GlobalValue.currStageLevel.IsLast() ? GlobalValue.constData.rewardStarFromOneQuiz : 0), curQuizNum);
            } else if(GlobalValue.inGameType == InGameType.Bookmark) {
                resultArea.InitResultArea(currStar, currStar, curQuizNum);
            }            
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.Correct);
            logicFSM.SendEvent("Correct");            
            break;
        case GameEndType.TimeOut :            
        case GameEndType.WrongAnswer :            
            if(GlobalValue.inGameType == InGameType.InGame) {
                // Failing or timing out on the last level costs gameNeedStar stars, deducted
                // through PlayerPrefsManager and shown with the lose animation. Earlier levels
                // cost nothing.
                if(GlobalValue.currStageLevel.IsLast()) {
                    Singleton<PlayerPrefsManager>.Instance.AddStar(-GlobalValue.constData.gameNeedStar);
                    starArea.ChangeStarWithLoseAnimation(Singleton<PlayerPrefsManager>.Instance.GetStar());
                }
            }
            Singleton<SoundManager>.Instance.PlayEffect(EffectSound.Incorrect);
            logicFSM.SendEvent("Incorrect");            
            break;
        }        
        gameState = GameState.EndEffect;
    }

    public IEnumerator PlayEndAnimationRoutine()
    {       
        gameState = GameState.EndEffect;
        solvingArea.PlayEndEffect(gameEndType);        
        gameTimer.HideGameTimer(0.2f);        
        // A timeout gets the same incorrect effect as a wrong answer. The effect starts without
        // waiting, so it runs alongside the board effect.
        if(gameEndType == GameEndType.WrongAnswer || 
            gameEndType == GameEndType.TimeOut) {
            StartCoroutine(incorrectEff.PlayIncorrectEffect());
        }            
        yield return quizBoard.PlayEndEffect(gameEndType);        
        if(gameEndType == GameEndType.CorrectAnswer){
            // Only a correct answer slides the choices left before the FSM is told the effect is
            // done.
            yield return solvingArea.MoveToLeftAnswers();
        }                    
        // Tells the FSM to leave the end-effect state once the animations above complete.
        logicFSM.SendEvent("FINISHED");
    }

    public IEnumerator PlayFeedbackAnimationRoutine()
    {
        yield return quizBoard.PlayFeedbackAnimation(haveCurrQuizTip);        
        yield return resultArea.PlayResultAreaAnimation();
        // The round counts as over only after both feedback animations have played.
        IsPlaying = false;
    }

    public void PlayHurryUpEffect()
    {
        Singleton<SoundManager>.Instance.PlayEffectRepeat(EffectSound.TimeWarning);
        // Stored so OnEndGame can stop it.
        hurryUpRoutine = StartCoroutine(incorrectEff.PlayHurryUpEffect());
    }

    public void ReleaseGame(bool resetGame)
    {         
        quizBoard.ReleaseQuizBoard();
        solvingArea.ReleaseSolvingArea();
        resultArea.ReleaseResultArea();
        // NextQuiz and RetryGame pass true, which keeps IsPlaying set and leaves the FSM enabled
        // to receive their next event.
        IsPlaying = resetGame;
        if(!resetGame) {
            logicFSM.enabled = false;
        }
    }

    public void NextQuiz()
    {        
        ReleaseGame(true);
        logicFSM.SendEvent("NextQuiz");
    }

    public void RetryGame(int newValue)
    {
        ReleaseGame(true);
        isRetryGame = true;
        logicFSM.SendEvent("RetryQuiz");
    }

    DateTime pausedTime;
    bool isPaused = false;
    /// <summary>
    /// Unity calls this when the app is paused or resumed. The time spent away is subtracted from
    /// the game timer only while solving an active round and not while an interstitial ad is
    /// showing. For example, 5 seconds in the background removes 5000 ms.
    /// </summary>
    public void OnApplicationPause(bool isPause)
    {        
        if(gameState != GameState.Solving || !IsPlaying || AdManager.Instance.isInterOn) {
            return;
        }
        if (isPause) {
            isPaused = true;
            pausedTime = System.DateTime.Now;
        } else if (isPaused) {
            isPaused = false;
            TimeSpan timediff = System.DateTime.Now - pausedTime;
            Debug.Log("DIFF: " + timediff.ToString());
            Debug.Log("DIFF: " + timediff.TotalMilliseconds);                        
            gameTimer.RemoveMillisecondTime(timediff.TotalMilliseconds);
        }        
    }
}
