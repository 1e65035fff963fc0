/*
 * Shows a paged set of instruction sprites on this object's Image, with a keyboard cursor choosing
 * previous, next or close. NowPage is 1-based and is set through TextUpdateAndImageUpdate. That
 * method draws image[NowPage - 1], updates the page number and shows both arrow icons. NextPage
 * and BeforePage then hide the arrow that has no page beyond it. Update moves the selection with
 * the arrow keys, corrects it at the first and last pages, places the cursor and acts on Space.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// <summary>
// 操作説明
// </summary>

public class SousaSetumeiScript : MonoBehaviour
{
    public Sprite[] image; //--画像（操作説明はスプライトじゃダメだよ）---
    private Image m_ThisSreen; //--画面のImageコンポーネント参照---

    private int NowPage; //--ページ数--
    private Text NowPageText; //--ページ数の表示テキスト--

    [SerializeField]
    private GameObject m_nextIcon;

    [SerializeField]
    private GameObject m_beforeIcon;

    public GameObject m_Cursor;

    private enum Menu
    {
        BEFORE,
        NEXT,
        CLOSE
    }

    private Menu m_selectMenu;

    // Start is called before the first frame update
    void Start()
    {
        m_ThisSreen = GetComponent<Image>();

        // A child named NowPage with a Text component must exist, or this line throws before the
        // first page is drawn.
        NowPageText = transform.Find("NowPage").gameObject.GetComponent<Text>();
 
        TextUpdateAndImageUpdate(1);

        // Hidden after TextUpdateAndImageUpdate, which had just turned both icons on.
        m_beforeIcon.SetActive(false);

        m_selectMenu = Menu.NEXT;
    }


    private void Update()
    {
        m_Cursor.SetActive(true);

        //--矢印キーで入力キー（選択メニュー）変更
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // With 3 images, Right selects CLOSE on page 3 and NEXT on pages 1 and 2.
            if (NowPage + 1 > image.Length)
            {
                m_selectMenu = Menu.CLOSE;
            }
            else
            {
                m_selectMenu = Menu.NEXT;
            }
        }
            

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            m_selectMenu = Menu.BEFORE;
        }
            

        Vector2 before = new Vector2(23, -53);
        Vector2 next = new Vector2(43, -52);
        Vector2 close = new Vector2(44, 28);

        //--開いてるメニュー座標にカーソル移動---
        if(m_selectMenu == Menu.BEFORE)
        {
            //--最初のページじゃないか
            if (NowPage > 1)
            {
                m_Cursor.GetComponent<RectTransform>().anchoredPosition = before;
            }
            else // 最初のページだったら
            {
                // BEFORE has no target on page 1, so the selection snaps to NEXT in the same
                // frame.
                m_Cursor.GetComponent<RectTransform>().anchoredPosition = next;
                m_selectMenu = Menu.NEXT;
            }
        }
        else if(m_selectMenu == Menu.NEXT)
        {
            //--最後のページじゃないか--
            if (NowPage + 1 <= image.Length)
            {
                m_Cursor.GetComponent<RectTransform>().anchoredPosition = next;
            }
            else
            {
                // On the last page NEXT becomes CLOSE, so Space there closes the viewer instead of
                // hitting NextPage's upper-bound return.
                m_Cursor.GetComponent<RectTransform>().anchoredPosition = close;
                m_selectMenu = Menu.CLOSE;
            }
        }
        else 
        {
            m_Cursor.GetComponent<RectTransform>().anchoredPosition = close;
        }
        //-----------------------------------

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (m_selectMenu == Menu.BEFORE)
            {
                BeforePage();
            }
            else if(m_selectMenu == Menu.NEXT)
            {
                NextPage();
            }
            else if(m_selectMenu == Menu.CLOSE)
            {
                ImageClose();
            }
        }
    }


    //--public 関数---

    //--Active = falseにするだけ
    public void ImageClose()
    {
        // Disabling the object stops Update; reopening keeps NowPage, since Start does not run
        // again.
        gameObject.SetActive(false);
    }

    //--画像変更（次にページ送り、ページ数は上限を超えると変更なし）
    public void NextPage()
    {
        if(NowPage + 1 > image.Length)
        {
            return;
        }
        NowPage++;
        TextUpdateAndImageUpdate(NowPage);

        if(NowPage == image.Length)
        {
            m_nextIcon.SetActive(false);
        }

    }

    //--画像変更（戻る）,ページ数下限:１
    public void BeforePage()
    {
        if(NowPage - 1 <= 0)
        {
            return;
        }
        NowPage--;
        TextUpdateAndImageUpdate(NowPage);

        if(NowPage == 1)
        {
            m_beforeIcon.SetActive(false);
        }
    }

    //--テキストページ数の更新、画面の画像変更＋変更するとき矢印アイコンも表示。
    public void TextUpdateAndImageUpdate(int _now_page)
    {
        NowPage = _now_page;
        // _now_page must be from 1 to image.Length; image[0] is page 1.
        m_ThisSreen.overrideSprite = image[NowPage - 1];

        NowPageText.text = NowPage.ToString();
        m_nextIcon.SetActive(true);
        m_beforeIcon.SetActive(true);

    }
        
}
