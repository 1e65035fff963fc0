// ゲームのスタート：シーンを組み立て、打ち込まれたキーでフレームを進める
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<string, KeyCode> s_keys = new Dictionary<string, KeyCode>
    {
        ["space"] = KeyCode.Space,
        ["left"] = KeyCode.LeftArrow,
        ["right"] = KeyCode.RightArrow,
        ["up"] = KeyCode.UpArrow,
        ["down"] = KeyCode.DownArrow,
    };

    public static void Main()
    {
        Host.PrefsFile = "PlayerPrefs.txt";
        Scenes.Register();
        Host.Start("TitleScene", Scenes.Persistent);

        string line;
        while ((line = Console.ReadLine()) != null && Execute(line))
        {
        }
        Host.Quit();
    }

    /// <summary>
    /// 一行のコマンドを実行する。quit なら false
    /// </summary>
    public static bool Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        int count = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                Console.Write(Host.Listing());
                break;
            case "wait":
                Frames(count);
                break;
            case "click":
                GameObject.Find(words[1])?.GetComponent<UnityEngine.UI.Button>()?.onClick.Invoke();
                break;
            default:
                var names = words[0].Split('+');
                if (!names.All(s_keys.ContainsKey))
                {
                    Console.WriteLine("unknown command: " + line);
                    break;
                }
                Frames(count, names.Select(k => s_keys[k]).ToArray());
                Frames(1);
                break;
        }
        return true;
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(keys);
        }
    }
}
