using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from an empty world with its own save folder and the shipped ConstData.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected static PlayerPrefsManager Prefs => PlayerPrefsManager.Instance;

    protected GameTest()
    {
        Restart();
    }

    protected void Restart()
    {
        Player.Reset();
        Application.persistentDataPath = dataPath;
        Singleton<GlobalValue>.Instance.InitGlobalValues();
    }

    /// <summary>
    /// Changes the saved data before the game starts.
    /// </summary>
    protected void Saved(Action<PlayerPrefsManager> change)
    {
        Prefs.InitPlayerPrefs();
        change(Prefs);
        Restart();
    }

    /// <summary>
    /// Builds the scene as Program does and lets Main and the title screen start.
    /// </summary>
    protected void StartGame()
    {
        Scene.Build();
        Player.Run(1f);
    }

    /// <summary>
    /// Taps the active object of that name (Scene.Find's rules), then lets the given time pass.
    /// </summary>
    protected void Tap(string name, float seconds = 0.5f)
    {
        var go = Scene.Find(name);
        if (go == null) throw new InvalidOperationException("no active object " + name);
        Player.Tap(go);
        Player.Run(seconds);
    }

    protected static T Find<T>(string name) => Scene.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Find<Text>(name).text;

    // The shown choices, top to bottom and left to right: a text, or the name of the O/X image.
    protected static List<(GameObject button, string label)> Choices() => Scene.Active().Where(t => t.name == "AnswerButton")
        .OrderBy(t => -t.localPosition.y).ThenBy(t => t.localPosition.x)
        .Select(t => (t.gameObject, t.GetComponentInChildren<Text>()?.text ?? t.Find("oxImage").GetComponent<Image>().sprite.name)).ToList();

    protected static void WaitSolving()
    {
        for (int i = 0; i < 600 && InGameManager.Instance.gameState != GameState.Solving; i++) Player.Frame();
        Assert.Equal(GameState.Solving, InGameManager.Instance.gameState);
    }

    /// <summary>
    /// Waits for the choices, taps the right one or a wrong one for the shown question, and lets
    /// the end effects run.
    /// </summary>
    protected static void Answer(bool right, float seconds = 8f)
    {
        WaitSolving();
        var desc = TextOf("descText");
        var answer = QuizDataManager.Instance.quizData.First(q => q.desc == desc).answer;
        Player.Tap(Choices().First(c => (c.label == answer) == right).button);
        Player.Run(seconds);
    }

    public virtual void Dispose()
    {
        Player.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
