/*
 * Parses a tab-separated quiz asset into QuizData entries at start-up and answers lookups by stage
 * and level or by quiz number. Each line holds a number, the question, four answer slots whose
 * first is taken as the answer, and a tip. Which slots are empty decides the answer type. The
 * stage count is derived from the number of parsed quizzes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class QuizDataManager : Singleton<QuizDataManager>
{
    [SerializeField] private TextAsset quizAsset;

    public List<QuizData> quizData { get; private set; }

    public int stageCnt { get; private set; }

    public int quizCnt { get; private set; }

    public void InitQuizData()
    {
        quizData = new List<QuizData>();
        int levelCntByOneStage = GlobalValue.constData.levelCntByOneStage;
        StringReader csvReader = new StringReader(quizAsset.text);


        while (true)
        {
            var quizItemDesc = csvReader.ReadLine();
            if (quizItemDesc == null) break;

            var quizItems = quizItemDesc.Split('\t');

            // A short line, including a blank one, ends parsing, so every line after it is
            // dropped.
            if (quizItems.Length < 7)
            {
                Debug.LogError("This Quiz is Length less, Num is " + quizItems[0]);
                break;
            }

            string[] answers = { quizItems[2], quizItems[3], quizItems[4], quizItems[5] };

            QuizData quiz = new QuizData()
            {
                quizNum = int.Parse(quizItems[0]),
                quizType = QuizType.TextQuiz,
                desc = quizItems[1],
                answer = quizItems[2],
                examples = GetExamples(answers),
                ansType = GetAnsType(answers),
                tip = quizItems[6]
            };

            quizData.Add(quiz);
        }

        // Stage count rounds up: 23 quizzes at 5 per stage gives 4 full stages plus 1, so 5.
        int fullStage = quizData.Count / levelCntByOneStage;
        int addStage = quizData.Count % levelCntByOneStage != 0 ? 1 : 0;
        stageCnt = fullStage + addStage;
        quizCnt = quizData.Count;
    }

    public QuizData GetQuizByStageLevel(StageLevel sl)
    {
        int levelCntByOneStage = GlobalValue.constData.levelCntByOneStage;
        // Example at 5 per stage: stage 2, level 3 gives index 13. Indices past the end map to the
        // last quiz.
        int quizAssetIdx = sl.stageIdx * levelCntByOneStage + sl.levelIdx;

        int clampedAssetIdx = Mathf.Clamp(quizAssetIdx, 0, quizData.Count - 1);
        return quizData[clampedAssetIdx];
    }

    public QuizData GetQuizByQuizNum(int quizNum)
    {
        if(quizNum < 1 || quizNum > quizData.Count)
        {
            throw new UnityException("QuizNum is Wrong!!, QuizNum: " + quizNum);
        }

        // This looks up by position, so quiz number n must be the nth parsed line.
        return quizData[quizNum - 1];
    }

    private AnsType GetAnsType(string[] answers)
    {
        // An O or X in the first slot, in either case, makes an OX question whatever the other
        // slots hold. Otherwise one, three or four empty slots throw.
        if(answers[0].ToUpper() == "X" || answers[0].ToUpper() == "O")
        {
            return AnsType.OXAns;
        }

        int emptyCnt = 0;
        for (int i = 0; i < answers.Length; i++)
        {
            if(answers[i] == string.Empty)
            {
                emptyCnt++;
            }
        }

        if(emptyCnt == 0)
        {
            return AnsType.FourAns;
        }
        else if(emptyCnt == 2)
        {
            return AnsType.TwoAns;
        }

        throw new UnityException("Wrong AnswerType" + emptyCnt);
    }

    private string[] GetExamples(string[] answers)
    {
        List<string> examples = new List<string>();
        for (int i = 0; i < answers.Length; i++)
        {
            if (answers[i] != string.Empty)
            {
                examples.Add(answers[i]);
            }
        }
        return examples.ToArray();
    }
}
