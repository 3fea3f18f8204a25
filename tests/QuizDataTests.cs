/*
 * Loads quiz rows built in the test into the quiz manager. The tests check how rows are parsed,
 * when loading stops or throws, and how stage levels map to quiz numbers.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuizDataTests : GameTest
{
    /// <summary>
    /// Builds one tab-separated row: number, question, answer, three wrong choices and tip.
    /// </summary>
    static string Row(int num, string answer, string wrong1, string wrong2, string wrong3, string tip = "")
    {
        return num + "\tQuestion " + num + "\t" + answer + "\t" + wrong1 + "\t" + wrong2 + "\t" + wrong3 + "\t" + tip;
    }

    static QuizDataManager Load(params string[] rows)
    {
        var manager = Singleton<QuizDataManager>.Instance;
        // The private quizAsset field is replaced with the rows joined by newlines, and
        // InitQuizData then parses them.
        typeof(QuizDataManager).GetField("quizAsset", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(manager, new TextAsset(string.Join("\n", rows)));
        manager.InitQuizData();
        return manager;
    }

    [Fact]
    public void EachRowKindGivesItsAnswerType()
    {
        // Four choices give FourAns and two blanks give TwoAns, except that an X and O pair gives
        // OXAns. The answer is listed first, so its index is 0.
        var manager = Load(Row(1, "Paris", "Rome", "Madrid", "Berlin", "A tip"), Row(2, "Yes", "No", "", ""), Row(3, "X", "O", "", ""));

        QuizData four = manager.GetQuizByQuizNum(1);
        Assert.Equal(AnsType.FourAns, four.ansType);
        Assert.Equal(new[] { "Paris", "Rome", "Madrid", "Berlin" }, four.examples);
        Assert.Equal("Question 1", four.desc);
        Assert.Equal("A tip", four.tip);
        Assert.Equal(0, four.GetAnswerIdx());

        QuizData two = manager.GetQuizByQuizNum(2);
        Assert.Equal(AnsType.TwoAns, two.ansType);
        Assert.Equal(new[] { "Yes", "No" }, two.examples);
        Assert.Equal("", two.tip);

        QuizData ox = manager.GetQuizByQuizNum(3);
        Assert.Equal(AnsType.OXAns, ox.ansType);
        Assert.Equal(new[] { "X", "O" }, ox.examples);
        Assert.Equal("X", ox.answer);
    }

    [Fact]
    public void ShortRowStopsTheLoad()
    {
        // A row with only three fields ends loading, so the valid row after it is skipped and the
        // count is 1.
        var manager = Load(Row(1, "A", "B", "C", "D"), "2\tShort row\tA", Row(3, "A", "B", "C", "D"));

        Assert.Equal(1, manager.quizCnt);
    }

    [Fact]
    public void WrongNumberOfBlanksThrows()
    {
        // A single blank, rather than none or two, throws.
        Assert.Throws<UnityException>(() => Load(Row(1, "A", "B", "C", "")));
    }

    [Fact]
    public void StageCountRoundsUpAndLookupsClampOrThrow()
    {
        var manager = Load(Row(1, "A", "B", "", ""), Row(2, "A", "B", "", ""), Row(3, "A", "B", "", ""),
            Row(4, "A", "B", "", ""), Row(5, "A", "B", "", ""), Row(6, "A", "B", "", ""));

        // Six quizzes at five per stage round up to two stages: (0, 2) is quiz 3, (1, 0) is quiz
        // 6, and a level past the end clamps to the last quiz.
        Assert.Equal(2, manager.stageCnt);
        Assert.Equal(3, manager.GetQuizByStageLevel(new StageLevel(0, 2)).quizNum);
        Assert.Equal(6, manager.GetQuizByStageLevel(new StageLevel(1, 0)).quizNum);
        Assert.Equal(6, manager.GetQuizByStageLevel(new StageLevel(4, 3)).quizNum);
        // Quiz numbers run from 1 to the count, so 0 and 7 throw.
        Assert.Throws<UnityException>(() => manager.GetQuizByQuizNum(0));
        Assert.Throws<UnityException>(() => manager.GetQuizByQuizNum(7));
    }
}
