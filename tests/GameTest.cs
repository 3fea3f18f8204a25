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

    public void Dispose()
    {
        Player.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
