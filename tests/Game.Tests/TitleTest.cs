/*
 * Runs TitleScene to check its start-up side effects, the word-by-word opening, skipping the
 * opening with space, and moving on to MenuScene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTest
{
    [Fact]
    public void StartUpSetsTheWindowAndClearsTheLastRunsCrystals()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "NowCristal=7\nTotalCristal=40\n");
        // Host.PrefsFile seeds PlayerPrefs from this key=value file during Start; the finally
        // resets it and deletes the file even if start-up throws.
        Host.PrefsFile = file;
        try
        {
            Play.Start("TitleScene");
        }
        finally
        {
            Host.PrefsFile = null;
            File.Delete(file);
        }

        // NowCristal 7 from the last run is cleared to 0, while TotalCristal 40 is kept.
        Assert.Equal(0, PlayerPrefs.GetInt("NowCristal"));
        Assert.Equal(40, PlayerPrefs.GetInt("TotalCristal"));
        Assert.Equal(1024, Screen.width);
    }

    [Fact]
    public void OpeningShowsWordByWordThenTheTitleAndSpaceFadesToTheMenu()
    {
        Play.Start("TitleScene");
        Play.Do("wait 30");
        Assert.Contains("OpText: 南の \n", Play.Screen);

        Play.Until(() => Play.Shows("label: ver.1.00"));
        Assert.DoesNotContain("OpText", Play.Screen);

        Play.Do("space");
        Play.Until(() => Play.Scene == "MenuScene");
        Assert.Contains("[audio] play decision", Play.Log);
    }

    [Fact]
    public void SpaceSkipsTheOpening()
    {
        Play.Start("TitleScene");
        // Space at frame 5 skips the opening; 45 frames later the version label is shown, but the
        // scene stays TitleScene without a further press.
        Play.Do("wait 5", "space", "wait 45");

        Assert.Contains("label: ver.1.00", Play.Screen);
        Assert.Equal("TitleScene", Play.Scene);
    }
}
