/*
 * Holds game-wide settings and session state. GameColor groups the color palette. ConstData is an
 * editor-created asset that carries the palette plus numeric tuning values. GlobalValue exposes
 * the loaded ConstData and the current play context through static fields. InitGlobalValues must
 * run before anything reads GlobalValue.constData, because the field stays null until the asset is
 * loaded from Resources.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Serializable so the palette is edited and saved inline inside the ConstData asset. Every entry
/// is white until the asset overrides it.
/// </summary>
[Serializable]
public class GameColor
{
    public Color bgColor = Color.white;
    public Color mainColor1 = Color.white;
    public Color mainColor2 = Color.white;
    public Color mainColor3 = Color.white;
    public Color mainColor4 = Color.white;
    public Color buttonColor1 = Color.white;
    public Color buttonColor2 = Color.white;
    public Color buttonColor3 = Color.white;
    public Color buttonColor4 = Color.white;
    public Color bookMarkBG = Color.white;
    public Color bookmarkShadow = Color.white;
    public Color bookMarkDisable_ingame = Color.white;
    public Color bookMarkEnable_ingame = Color.white;
    public Color bookMarkDisable_bookmark = Color.white;
    public Color bookMarkEnable_bookmark = Color.white;
    public Color correctTextShadow = Color.white;
    public Color incorrectTextShadow = Color.white;
    public Color timeGaugeColor = Color.white;
    public Color timeGaugeBgColor = Color.white;
    public Color timeHurryUpBgColor = Color.white;
    public Color smileColor = Color.white;
    public Color unsmileColor = Color.white;
    public Color elements = Color.white;
    public Color starHitColor = Color.white;
    public Color settingButtonColor = Color.white;
    public Color stageClearCardColor = Color.white;
    public Color stageClearShadowColor = Color.white;
    public Color stageDoingCardColor = Color.white;
    public Color stageDoingShadowColor = Color.white;
    public Color stageLockCardColor = Color.white;
    public Color stageLockShadowColor = Color.white;
    public Color stageLockTextColor = Color.white;
    public Color quizBoardWrongColor = Color.white;
    public Color quizAnsDimmingColor = Color.white;
    public Color quizIncorrectColor = Color.white;
    public Color quizCorrectColor = Color.white;
    public Color stageSelectBG = Color.white;
    public Color titleTextColor = Color.white;
}

/// <summary>
/// CreateAssetMenu adds an editor menu entry for making this asset. For InitGlobalValues to find
/// it, the asset must be named ConstData and sit in a Resources folder.
/// </summary>
[CreateAssetMenu(fileName = "ConstData", menuName = "Const", order = 1)]
public class ConstData : ScriptableObject
{
    public GameColor gameColor;
    public SystemLanguage quizLang;
    /// <summary>
    /// Passed as seconds to the game timer when an InGame quiz starts.
    /// </summary>
    public int gmaeTimeSec;
    public int maxGaugeStarCnt;
    public int rewardStarFromOneQuiz;
    public int rewardStar;
    public int levelCntByOneStage;
    /// <summary>
    /// InGameManager subtracts this from the stored stars when the last level of a stage is failed
    /// or times out.
    /// </summary>
    public int gameNeedStar;
    public int hurryUpTimeSec;
    public int showAdStarCost;
    public int bmDescLimit;
    public StageLevel bookmarkTutoSL;        
    public int evnetAdMultiple;
    public int intersitialInterval;
    public int[] showReviewLevel;    
    public int[] localPushIntervalDay;
    public int[] starProductCost;
    public bool gameReset;

}

public class GlobalValue : Singleton<GlobalValue>
{
    /// <summary>
    /// Static, so these values are shared across scenes no matter which singleton instance exists.
    /// </summary>
    public static ConstData constData;
    public static InGameType inGameType;
    /// <summary>
    /// The stage and level being played in InGame mode. InGameManager reads its level index to
    /// decide on the stage intro and on star rewards or losses.
    /// </summary>
    public static StageLevel currStageLevel;
    /// <summary>
    /// The quiz number to load when inGameType is Bookmark.
    /// </summary>
    public static int bookmarkQuizNum;

    public void InitGlobalValues()
    {
        // Resources.Load returns null when no ConstData asset of that name exists, so later reads
        // of constData would fail.
        constData = Resources.Load<ConstData>("ConstData");
    }
}
