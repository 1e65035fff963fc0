/*
 * Drives a two-character dialogue box: event scenes load lines into m_messageText and advance
 * m_mesCnt, and from that index and the text name this component picks the speaker, the face
 * sprite and the name label. SetTalkChara swaps the speaker's face and tints the speaker white and
 * the listener gray, while SetTalkText writes the label and the current line. FaceLoad must run
 * before SetTalkChara, and the remaining methods move, mirror, show or hide the portrait sets and
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CharaTalkScript : MonoBehaviour
{
    // キャラ絵セット:0ちゅうに1しょうに
    public GameObject[] CharaBust;

    /// <summary>
    /// Overwritten by SetTalkChara from the current line, so it only reflects the speaker after
    /// that call.
    /// </summary>
    [System.NonSerialized]
    public int TalkingChara = 0; // 0ちゅうに,1しょうに

    // 会話ウィンドウ
    public GameObject TalkImage;

    // 会話テキスト
    public Text MainText;

    /// <summary>
    /// SetTalkText indexes this with m_mesCnt, so the counter must stay below its length.
    /// </summary>
    [System.NonSerialized]
    public string[] m_messageText;
    [System.NonSerialized]
    public int m_mesCnt = 0;

    /// <summary>
    /// Enum values index both face sheets, so each sheet's sprites must follow this order, from
    /// ZEEZEE at 0 to TOUCHING at 4.
    /// </summary>
    private enum CHUNI_FACE
    { 
        ZEEZEE,
        SORRY,
        NORMAL,
        FUN,
        TOUCHING,
    }

    Sprite[] m_ChuniFace;
    Sprite[] m_ShoniFace;

    /// <summary>
    /// シーン上にあるキャラ絵スプライトリストの読み込み
    /// </summary>
    public void FaceLoad()
    {
        // Both arrays are null until this runs, and SetTalkChara indexes into them.
        m_ChuniFace = Resources.LoadAll<Sprite>("ChuniFace");
        m_ShoniFace = Resources.LoadAll<Sprite>("ShoniFace");
    }
    public void UnLoad()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// キャラ絵セット切り替え
    /// アニメーション処理
    /// </summary>
    /// <param name="_load_text_name">フェイス切り替え条件を介して会話しているイベント名</param>
    public void SetTalkChara(string _load_text_name)
    {
        // Every portrait set except the speaker's is tinted gray over half a second.
        TalkingChara = GetTalkCharaNo(_load_text_name);
        for (int i = 0; i < CharaBust.Length; i++)
        {
            if (i == TalkingChara)
            {
                // The face Image lies under the set's first child, apart from the set's own Image;
                // both receive the same tint.
                var childImage = CharaBust[i].transform.GetChild(0).GetComponentInChildren<Image>();

                // ちゅうに
                if (i == 0)
                {
                    // Speaker 0 uses the ChuniFace sheet and any other speaker uses ShoniFace,
                    // with the same face number.
                    childImage.sprite = m_ChuniFace[GetFaceNo(_load_text_name)];
                }
                // しょうに
                else
                {
                    childImage.sprite = m_ShoniFace[GetFaceNo(_load_text_name)];
                }

                CharaBust[i].GetComponent<Image>().DOColor(Color.white, 0.5f);
                childImage.DOColor(Color.white, 0.5f);
            }
            else
            {
                var childImage = CharaBust[i].transform.GetChild(0).GetComponentInChildren<Image>();

                CharaBust[i].GetComponent<Image>().DOColor(Color.gray, 0.5f);
                childImage.DOColor(Color.gray, 0.5f);
            }
        }
    }

    private int GetTalkCharaNo(string _load_text_name)
    {
        int ret = 0;

        if (_load_text_name == "hello1")
        {
            if (((m_mesCnt >= 0 && m_mesCnt < 3) || m_mesCnt == 4 || m_mesCnt == 6 || m_mesCnt == 8 || m_mesCnt == 10))
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (_load_text_name == "hello2")
        {
            if(m_mesCnt == 0 || m_mesCnt == 6 || m_mesCnt == 10|| m_mesCnt == 11)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (_load_text_name == "goal")
        {
            ret = 0;
        }
        else
        {
            // Unknown names log an error and fall back to speaker 0.
            Debug.LogError("不明なテキスト");
            ret = 0;
        }

        return ret;
    }

    private int GetFaceNo(string _load_text_name)
    {
        // hello1
        if (_load_text_name == "hello1")
        {
            if (GetTalkCharaNo(_load_text_name) == 0)
            {
                if (m_mesCnt == 2)
                {
                    return (int)CHUNI_FACE.TOUCHING;
                }
                if (m_mesCnt == 8)
                {
                    return (int)CHUNI_FACE.FUN;
                }
            }
            else
            {
                if (m_mesCnt == 3)
                {
                    return (int)CHUNI_FACE.ZEEZEE;
                }

                return (int)CHUNI_FACE.SORRY;
            }
        }
        // hello2
        if (_load_text_name == "hello2")
        {
            if (GetTalkCharaNo(_load_text_name) == 0)
            {
                if (m_mesCnt == 0 || m_mesCnt == 10)
                {
                    return (int)CHUNI_FACE.ZEEZEE;
                }
                if (m_mesCnt == 6)
                {
                    return (int)CHUNI_FACE.SORRY;
                }
                if (m_mesCnt == 11)
                {
                    return (int)CHUNI_FACE.FUN;
                }
            }
            else
            {
                if (m_mesCnt == 5 || m_mesCnt == 9)
                {
                    return (int)CHUNI_FACE.ZEEZEE;
                }

                return (int)CHUNI_FACE.SORRY;
            }
        }

        if(_load_text_name == "goal")
        {
            if (GetTalkCharaNo(_load_text_name) == 0)
            {
                if (m_mesCnt == 2)
                {
                    return (int)CHUNI_FACE.TOUCHING;
                }
            }
        }

        Debug.LogError("不明なテキスト");
        return (int)CHUNI_FACE.NORMAL;
    }

    /// <summary>
    /// 会話テキスト変更
    /// テキスト先頭部分の書き込み
    /// </summary>
    /// <param name="_load_text_name"></param>
    public void SetTalkText(string _load_text_name)
    {
        // Uses the same speaker rule as SetTalkChara, so the label and the highlighted portrait
        // match for the same m_mesCnt.
        string name = "??";
        if (GetTalkCharaNo(_load_text_name) == 0)
        {
            name = "チュウニペンギン";
        }
        else
        {
            name = "ショウニペンギン";
        }

        MainText.text = name + "\n" + m_messageText[m_mesCnt];
    }

    /// <summary>
    /// キャラクターの位置変更と向き変更
    /// 位置は相手キャラの位置に置き換える
    /// </summary>
    /// <param name="_chara_no">0ちゅうに,1しょうに</param>
    /// <param name="_pos_no">未使用</param>
    /// <param name="_muki">0なし,1反転、入力値を拡大率としている</param>
    public void SetTransform(int _chara_no, int _pos_no, int _muki = 0)
    {
        // pos_no is the other portrait's index: 0 for any nonzero _chara_no, and 1 for 0.
        int pos_no = (_chara_no != 0) ? 0 : 1;
        CharaBust[_chara_no].transform.localPosition = CharaBust[pos_no].transform.localPosition;

        // _muki multiplies the x scale and negates it: 1 mirrors the portrait, 2 mirrors it and
        // doubles its width, and each call applies on top of the current scale.
        if (_muki != 0)
        {
            Vector2 a = CharaBust[_chara_no].transform.localScale;
            CharaBust[_chara_no].transform.localScale = new Vector2(a.x * _muki * -1, a.y);
        }
    }
    /// <summary>
    /// キャラ絵の表示切替を行う
    /// </summary>
    /// <param name="_chara_no">0ちゅうに,1しょうに</param>
    /// <param name="_ap">true描画する</param>
    public void SetCharaSctive(int _chara_no, bool _ap)
    {
        CharaBust[_chara_no].SetActive(_ap);
    }

    /// <summary>
    /// 会話窓を画面上部へ移動
    /// </summary>
    public void TalkPanelUP()
    {
        //会話窓UP
        TalkImage.GetComponent<RectTransform>().transform.localPosition = new Vector3(0, 194, 0);

        //キャラ絵セットUP
        CharaBust[0].GetComponent<RectTransform>().transform.localPosition = new Vector3(337, -252, 0);
        // These are fixed local coordinates for the top layout, and TalkPanelDOWN holds the
        // matching bottom-layout values; neither reads the current positions, so either call
        // discards positions set by SetTransform.
        CharaBust[1].GetComponent<RectTransform>().transform.localPosition = new Vector3(-414, -250, 0);
    }
    /// <summary>
    /// 会話窓を画面下部へ移動
    /// </summary>
    public void TalkPanelDOWN()
    {
        //会話窓DOWN
        TalkImage.GetComponent<RectTransform>().transform.localPosition = new Vector3(0, -204, 0);

        //キャラ絵セットDOWN
        CharaBust[0].GetComponent<RectTransform>().transform.localPosition = new Vector3(337, 85, 0);
        CharaBust[1].GetComponent<RectTransform>().transform.localPosition = new Vector3(-357, 101, 0);
    }
    /// <summary>
    /// ネクストアイコンのアクティブ状態を切り替え
    /// </summary>
    /// <param name="_flg">アイコンのアクティブ状態</param>
    public void NextIconActive(bool _flg)
    {
        var a = TalkImage.transform.GetChild(1);
        if(a == null) { return; }

        a.gameObject.SetActive(_flg);
    }
}
