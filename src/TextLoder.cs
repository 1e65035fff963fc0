/*
 * Loads a Resources text asset, splits it on newlines into lines and unloads it, returning the
 * lines with true; if the asset is missing it logs an error and returns a one-element array
 * holding null, with false.
 */
using UnityEngine;

/// <summary>
/// テキストファイルを読み込む処理
/// </summary>
public static class TextLoder
{
    /// <summary>
    /// テキストファイルを読み込む
    /// </summary>
    /// <param name="fileName">読み込むファイルの名前</param>
    /// <returns></returns>
    public static System.Tuple<string[], bool> ReadText(string fileName)
    {
        string[] str = new string[1];
        var CsvFile = Resources.Load<TextAsset>(fileName);
        if (CsvFile == null)
        {
            Debug.LogError("ファイルが見つかりません。");
            return System.Tuple.Create(str, false);
        }

        string[] CsvAllDates = CsvFile.text.Split(new[] { "\n" }, System.StringSplitOptions.None);
        Resources.UnloadAsset(CsvFile);
        return System.Tuple.Create(CsvAllDates, true);
    }
}
