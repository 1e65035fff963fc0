/*
 * Plays the staff roll and then a result screen. Start loads the staffroll lines, shows the first
 * one and fills the crystal boxes. ShowStaff and Next then call each other, with each line fading
 * in, holding and fading out over 2.5 seconds, until the lines run out and the result panel opens
 * with the saved play count and crystal total. Update then returns to the title scene on OK.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TSM;

public class EndingController : MonoBehaviour
{
    public Text m_staffText;

    public GameObject m_resultPanel;

    private string[] m_messageText;
    private int m_mesCnt;

    void Start()
    {
        //セリフをロードし
        TextLoadAndSet("staffroll");
        m_staffText.text = m_messageText[m_mesCnt];

        //クリスタル数のセット
        GameObject cris = GameObject.Find("CorrectCristal");
        cris.GetComponent<CorrectCristalView>().Load();
        cris.GetComponent<CorrectCristalView>().Set();
        ShowStaff();
    }

    void OnDestroy()
    {
        //クリスタル読み込みの開放
        GameObject cris = GameObject.Find("CorrectCristal");
        if (cris != null)
        {
            cris.GetComponent<CorrectCristalView>().UnLoad();
        }
    }

    void Update()
    {
        if (m_resultPanel.activeSelf)
        {
            // OK is ignored while the panel's AnimStopScripts still reports isPlaying.
            if (!m_resultPanel.GetComponent<AnimStopScripts>().isPlaying)
            {
                if (KeyConfig.OKButtonDown())
                {
                    GameObject a = GameObject.Find("EventSceneObject");
                    a.GetComponent<SceneChangeImage>().FadeOut("TitleScene",0.5f);
                    SoundManager.Instance.StopBGM(0.5f);
                }
            }
        }
    }

    /// <summary>
    /// 会話テキストの読み込みと状態の初期化
    /// </summary>
    /// <param name="_name"></param>
    private void TextLoadAndSet(string _name)
    {
        var ret = TextLoder.ReadText(_name);
        if (ret.Item2)
        {
            m_messageText = ret.Item1;
            m_mesCnt = 0;
        }
    }

    //　会話シーン：次の会話
    private void Next()
    {
        // 次の会話に進む
        m_mesCnt++;
        // Past the last line, Next no longer calls ShowStaff, so the loop ends after opening the
        // result panel once.
        if (m_mesCnt < m_messageText.Length)
        {
            // 次の会話
            m_staffText.text = m_messageText[m_mesCnt];

            ShowStaff();

            // リターンで次のステップへ
            return;
        }

        // リザルトパネルを表示
        m_resultPanel.SetActive(true);
        // Children 1 and 2 of the result panel must carry Text components for the two counts.
        m_resultPanel.transform.GetChild(1).GetComponent<Text>().text = "ちょうせん回数: " + PlayerPrefs.GetInt("GamePlayCount") + "回";
        m_resultPanel.transform.GetChild(2).GetComponent<Text>().text = "持ち帰ったクリスタル: " + PlayerPrefs.GetInt("TotalCristal") + "個";
    }

    private void ShowStaff()
    {
            Sequence ss = DOTween.Sequence();
            ss.Append(m_staffText.DOFade(1.0f, 0.5f)).AppendInterval(1.5f).Append(m_staffText.DOFade(0.0f, 0.5f)).AppendCallback(() =>
        {
            Next();
        });
    }
}
