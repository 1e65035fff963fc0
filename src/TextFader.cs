using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキストを一文字ずつ表示し、全部表示したら自分を止める
/// </summary>
public class TextFader : MonoBehaviour
{
    [SerializeField]
    private float m_charPerSecond = 30f; //1秒に表示する文字数

    private Text m_text;
    private float m_charCnt; //表示済みの文字数

    void Awake()
    {
        m_text = GetComponent<Text>();
    }

    void Update()
    {
        m_charCnt += m_charPerSecond * Time.deltaTime;

        if (IsCharStop())
        {
            this.enabled = false;
        }
    }

    //全文字表示済みか
    public bool IsCharStop()
    {
        return m_charCnt >= m_text.text.Length;
    }

    //最初の文字から表示しなおす
    public void PerformAnimation()
    {
        m_charCnt = 0f;
    }

    //すぐに全文字表示
    public void SetAllChar()
    {
        m_charCnt = m_text.text.Length;
    }
}
