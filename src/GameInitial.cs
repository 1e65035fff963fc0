using UnityEngine;

/// <summary>
/// 最初に行う初期化処理
/// </summary>
public class GameInitial
{
    /// <summary>
    /// Runs once after the first scene loads, so the saved crystal count resets every launch.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        //ウィンドウサイズを設定する
        Screen.SetResolution(1024, 768, false, 60);

        //クリスタルの数を0にする
        PlayerPrefs.SetInt("NowCristal", 0);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
