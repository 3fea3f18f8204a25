using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Each test starts from an empty world with its own save folder and the shipped ConstData.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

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

    protected static string TextOf(string name) => Scene.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public void Dispose()
    {
        Player.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
