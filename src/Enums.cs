/// <summary>
/// Enumerations shared across the game. SceneType keys Scene.Screens, which maps only its first
/// four members; ClearState is chosen per stage card in StageSelectScene.
/// </summary>
public enum SceneType
{
    TitleScene,
    StageSelectScene,
    InGameScene,
    BookMarkScene,
    BookMarkInGameScene
}

public enum InGameType
{
    None,
    InGame,
    Bookmark
}

public enum PopupType
{
    ShopPopup,
    RetryPopup,
    SettingPopup,
    StarLackPopup,
    StarEventPopup,
    ComingSoonPopup
}

public enum EffectSound
{
    Correct,
    Incorrect,
    GameWin,
    GameLose,
    TimeWarning,
    ShowExamples,
    StarCountUp,
    GaugeFullStar,
    StageCircle,
    InSelectStage,
    TipCardFlip,
    ButtonClick,
    ShowQuizBoard,
    CollectStar
}

public enum TutorialStep
{
    None,
    BookmarkTutorial
}

public enum GameState
{
    EnterQuiz,
    Solving,
    EndEffect
}

public enum GameEndType
{
    CorrectAnswer,
    WrongAnswer,
    TimeOut
}

public enum QuizType
{
    TextQuiz
}

/// <summary>
/// GetAnsType returns OXAns for two examples that are each "O" or "X", TwoAns for any other pair,
/// and FourAns for any other count.
/// </summary>
public enum AnsType
{
    FourAns,
    TwoAns,
    OXAns
}

public enum ButtonType
{
    Correct,
    InCorrect,
    Dimming
}

public enum ClearState
{
    Clear,
    Doing,
    Lock
}

namespace CountryManagerDefine { }

namespace StoreData { }
