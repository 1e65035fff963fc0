/*
 * Checks that the talk component picks the speaker name, speaker index and face sprite from the
 * talk name and line index. It also checks that the text loader reads lines and reports a missing
 * file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkTest
{
    [Theory]
    [InlineData("hello1", 2, "チュウニペンギン", "4_touching")]
    [InlineData("hello1", 3, "ショウニペンギン", "0_zeezee")]
    [InlineData("hello1", 5, "ショウニペンギン", "1_sorry")]
    [InlineData("hello1", 0, "チュウニペンギン", "2_normal")]
    [InlineData("hello2", 11, "チュウニペンギン", "3_fun")]
    [InlineData("hello2", 9, "ショウニペンギン", "0_zeezee")]
    [InlineData("goal", 2, "チュウニペンギン", "4_touching")]
    [InlineData("unknown", 0, "チュウニペンギン", "2_normal")]
    public void SpeakerAndFaceFollowTheTables(string talkName, int line, string speaker, string face)
    {
        Play.Start("TitleScene");
        var talk = Play.Find<CharaTalkScript>("EventSceneObject");
        talk.FaceLoad();
        // Twelve identical lines keep every index used by the rows in range, so only the speaker
        // prefix varies.
        talk.m_messageText = Enumerable.Repeat("セリフ", 12).ToArray();
        talk.m_mesCnt = line;

        talk.SetTalkChara(talkName);
        talk.SetTalkText(talkName);

        // The speaker name and the line are joined by a newline; index 0 is the first speaker and
        // 1 the other, and it selects which bust's first child image is checked.
        Assert.Equal(speaker + "\nセリフ", talk.MainText.text);
        Assert.Equal(speaker == "チュウニペンギン" ? 0 : 1, talk.TalkingChara);
        Assert.Equal(face, talk.CharaBust[talk.TalkingChara].transform.GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TextLoderReadsLinesAndReportsAMissingFile()
    {
        Play.Start("TitleScene");
        Assert.Equal(5, TextLoder.ReadText("goal").Item1.Length);

        var missing = TextLoder.ReadText("nothing");

        Assert.False(missing.Item2);
        // A missing file gives an array holding a single null rather than an empty array.
        Assert.Equal(new string[] { null }, missing.Item1);
        Assert.Contains("[error] ファイルが見つかりません。", Play.Log);
    }
}
