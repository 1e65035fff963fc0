// テストの補助：例のシーンを組み立て、打ち込むコマンドでフレームを進める（PlayerPrefs はメモリだけ）
using System;
using System.IO;
using UnityEngine;
using Xunit;

static class Play
{
    /// <summary>
    /// Captures Console output for Log and is replaced on each Start, so a test sees only its own
    /// output.
    /// </summary>
    static StringWriter s_log;

    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        // Resets static flags that a test may have changed, such as RunTest turning player control
        // off.
        PublicManager.RunningOK = true;
        PublicManager.PlayerCotrolOK = true;
        PublicManager.PlayerRunPosition = false;
        s_log = new StringWriter();
        Console.SetOut(s_log);
        Scenes.Register();
        Host.Start(scene, Scenes.Persistent);
        // Prefs are written after the scene has started, so code that reads them needs another
        // frame, which is why callers add wait 1.
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    // テスト用のシーンを組み立てる
    public static void Lab(Action build)
    {
        Host.Register("Lab", build);
        Start("Lab");
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Execute(line);
        }
    }

    // 条件が満たされるまでコマンドを繰り返す
    public static void Until(Func<bool> done, string line = "wait 1", int max = 3000)
    {
        // The condition is checked before each command, so nothing runs if it already holds; after
        // max commands the assertion fails and prints the current screen.
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < max, "timed out: " + line + "\n" + Screen);
            Program.Execute(line);
        }
    }

    public static string Screen => Host.Listing();
    public static string Log => s_log.ToString();
    public static string Scene => Host.SceneName;
    public static bool Shows(string text) => Screen.Contains(text);
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
