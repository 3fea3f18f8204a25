using UnityEngine;

public static class GameUtil
{
    /// <summary>
    /// Screens wider than 9:16 match the canvas by height (1), narrower ones by width (0).
    /// </summary>
    public static float GetScaleMatch()
    {
        return (float)Screen.width / Screen.height > 9f / 16f ? 1f : 0f;
    }

    public static int GetAnswerIdx(string answer, string[] examples)
    {
        return System.Array.IndexOf(examples, answer);
    }

    public static void ShuffleExampels(string[] examples)
    {
        for (int i = examples.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            string temp = examples[i];
            examples[i] = examples[j];
            examples[j] = temp;
        }
    }

    public static AnsType GetAnsType(string[] examples)
    {
        if (examples.Length != 2)
            return AnsType.FourAns;

        return IsOX(examples[0]) && IsOX(examples[1]) ? AnsType.OXAns : AnsType.TwoAns;
    }

    private static bool IsOX(string example)
    {
        return example == "O" || example == "X";
    }

    /// <summary>
    /// Quiz numbers start at 1, e.g. with 5 levels per stage quiz 7 is stage 2, level 2.
    /// </summary>
    public static StageLevel GetStageLvelByQuizNum(int quizNum)
    {
        int levelCnt = GlobalValue.constData.levelCntByOneStage;
        return new StageLevel((quizNum - 1) / levelCnt, (quizNum - 1) % levelCnt);
    }

    public static bool IsRewardFull(int starCnt)
    {
        return starCnt >= GlobalValue.constData.maxGaugeStarCnt;
    }

    public static StageLevel GetNextStageLevel(StageLevel sl)
    {
        if (sl.levelIdx + 1 < GlobalValue.constData.levelCntByOneStage)
            return new StageLevel(sl.stageIdx, sl.levelIdx + 1);

        return new StageLevel(sl.stageIdx + 1, 0);
    }

    /// <summary>
    /// True when no quiz is at that stage-level, i.e. it is past the last quiz.
    /// </summary>
    public static bool IsLastLevel(StageLevel sl)
    {
        return sl.stageIdx * GlobalValue.constData.levelCntByOneStage + sl.levelIdx >= QuizDataManager.Instance.quizCnt;
    }

    public static bool IsBookmarkedNum(int quizNum)
    {
        return PlayerPrefsManager.Instance.GetBookmarkNumList().Contains(quizNum);
    }
}
