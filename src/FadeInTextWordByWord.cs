using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキストを一単語ずつ表示する
/// </summary>
public class FadeInTextWordByWord : MonoBehaviour
{
    [SerializeField]
    private float m_interval = 0.4f; //単語を表示する間隔（秒）

    private Text m_text;
    private string[] m_words;
    private int m_wordCnt; //表示済みの単語数
    private float m_time;

    void Start()
    {
        m_text = GetComponent<Text>();

        //空白の後ろで区切り、空白は単語に残す
        m_words = Regex.Split(m_text.text, @"(?<=\s)");
        m_text.text = "";
    }

    void Update()
    {
        if (CheckEndWord())
        {
            return;
        }

        m_time += Time.deltaTime;
        if (m_time >= m_interval)
        {
            m_time = 0f;
            m_wordCnt++;
            m_text.text = string.Join("", m_words, 0, m_wordCnt);
        }
    }

    //全単語表示済みか
    public bool CheckEndWord()
    {
        return m_wordCnt >= m_words.Length;
    }
}
