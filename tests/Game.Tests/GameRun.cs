using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new data folder with every game singleton and engine object gone, the way
/// a fresh start of the player finds them.
/// </summary>
public static class GameRun
{
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.DataPathVariable, dir);
        Restart();
        return dir;
    }

    /// <summary>Forgets every SingleInstance and engine object, keeping the data folder: a second start.</summary>
    public static void Restart()
    {
        Host.Reset();
        onewayUnity.OneWaySDK.Reset();
        AndroidBilling.Reset();
        foreach (Type t in typeof(CoreStaticData).Assembly.GetTypes())
        {
            Type b = t.BaseType;
            if (b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(SingleInstance<>))
                b.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }

    /// <summary>A new data folder holding only a save that has passed the novice guide.</summary>
    public static void FreshPastGuide()
    {
        Fresh();
        Directory.CreateDirectory(Path.GetDirectoryName(SaveFile(JsonDataType.Guide)));
        File.WriteAllText(SaveFile(JsonDataType.Guide), "{\"noviceGuideIndex\":58,\"specialGuide\":[]}");
    }

    /// <summary>
    /// Starts the game on it and opens the main menu; with a level index, the save has reached that
    /// level and seen the notices of the sections it unlocks.
    /// </summary>
    public static void StartPastGuide(int levelIndex = -1)
    {
        FreshPastGuide();
        Player.Start();
        if (levelIndex >= 0)
        {
            SingleInstance<LevelData>.GetInstance().SetCurrLevelIndex(levelIndex);
            ModLockDataManager locks = SingleInstance<ModLockDataManager>.GetInstance();
            for (int id = 1; locks.GetModUnlockData(id) != null; id++)
                if (locks.GetModLockState(id) == ModLockState.ShowUnlock) locks.ShowModUnlockOver(id);
        }
        Assert.True(Player.Click("AppInit/tranStartView/btnStartGame"));
    }

    /// <summary>The text shown at the path (as Player.Find resolves it).</summary>
    public static string Text(string path)
    {
        return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static string SaveFile(JsonDataType type)
    {
        return Path.Combine(Application.persistentDataPath, "LocalFile", "Json", type.ToString());
    }
}
