/*
 * Drives the menu shown between runs. Start reads the last run's values from PlayerPrefs, folds
 * them into the saved records and crystal total, and shows them. A two-way choice between grade up
 * and restart is kept in m_selectMenu. Keys and clicks change it, but while an event scene is
 * active only ChutrialUpdate does. Grade up spends TotalCristal to raise PenguinHPLevel and its
 * cost. Restart switches MenuScreenController to its start animation and fades to SampleScene
 * through SceneChangeImage, which is found on the object named EventSceneObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TSM;

public class MenuContoller : MonoBehaviour
{
    /// <summary>
    /// Values double as indexes into m_CristalCntText, so that inspector array needs at least three
    /// Text entries in this order: current total, last run, best.
    /// </summary>
    private enum CntType
    {
        HAVE_NOW,
        AGO_SCORE,
        HISCORE
    }

    private enum Menu
    {
        GRADE_UP,
        RESTART
    }

    private MenuScreenController m_menuSc;
    private Menu m_selectMenu;


    public Text[] m_CristalCntText;
    public Text m_HiScoreRun;
    public Button[] m_MenuButton;

    public GameObject m_Cursor;
    public GameObject m_UpgradeArrow;
    public GameObject m_DownArrow;

    public GameObject m_NewRecord;

    [SerializeField]
    EventSceneController m_EventScene;

    [SerializeField]
    GameObject m_WaitPenguin;

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject in Awake.
    /// </summary>
    public static MenuContoller Instance;

    void Awake()
    {
        if(Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    void Start()
    {
        //--exeUNITYで動作確認できるようセーブしとく
        PlayerPrefs.Save();

        // The serialized m_EventScene value is replaced here by the component on EventSceneObject.
        // Init uses both m_EventScene and m_menuSc, so both lookups must come before it.
        m_EventScene = GameObject.Find("EventSceneObject").GetComponent<EventSceneController>();
        m_menuSc = GetComponent<MenuScreenController>();
        Init();
    }

    public void Init()
    {
        // The ChutrialEnd check runs before CheckEventScene is asked; that answer picks the
        // layout, default selection, menu BGM and crystal view setup below.
        m_EventScene.CheckEventAppear("ChutrialEnd");

        bool isEventScene = m_EventScene.CheckEventScene();

        //--チュートリアル終了してるのでアニメーションOFF---
        if (!isEventScene)
        {
            m_menuSc.SetMainObjectOnly();

            GameObject load = GameObject.Find("menu_load");

            // Children 1 and 3 of menu_load are hidden by index, so that object's child order must
            // stay fixed.
            load.transform.GetChild(1).gameObject.SetActive(false);
            load.transform.GetChild(3).gameObject.SetActive(false);

            SoundManager.Instance.PlayBGM("Menu");
            SelectMenu(Menu.RESTART);
        }
        //----------------------------------------------------
        else
        {
            m_menuSc.SetNonEventSceneActive();
            SelectMenu(Menu.GRADE_UP);
        }
        // Runs in both branches, so every Init writes the run results into PlayerPrefs.
        TextInit();

        if (!isEventScene)
        {
            GameObject r = GameObject.Find("CorrectCristal");
            r.GetComponent<CorrectCristalView>().Load();
            r.GetComponent<CorrectCristalView>().Set();
        }
        
        
    }

    /// <summary>
    /// Releases the CorrectCristalView that Init loaded, skipping the call when that object is no
    /// longer found.
    /// </summary>
    private void OnDestroy()
    {
        GameObject obj = GameObject.Find("CorrectCristal");
        if(obj != null)
        {
            obj.GetComponent<CorrectCristalView>().UnLoad();
        }
        
    }

    private void TextInit()
    {
        // Child 0 of the grade-up button shows the HP level and child 1 the cost; GradeUpOK
        // rewrites the same two texts after a purchase.
        m_MenuButton[0].transform.GetChild(0).gameObject.GetComponent<Text>().text = "体力 Lv." + PlayerPrefs.GetInt("PenguinHPLevel");
        m_MenuButton[0].transform.GetChild(1).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("HPLevelUpCost").ToString();

        // IsHiRunDist also resets or increments DistNonUpdateCount, so it runs once per TextInit.
        // The record banner also needs at least one crystal this run and ChutrialEnd equal to 1.
        if (IsHiRunDist())
        {
            PlayerPrefs.SetInt("HiRunDist", PlayerPrefs.GetInt("NowRunDist"));

            if (PlayerPrefs.GetInt("NowCristal") > 0 && PlayerPrefs.GetInt("ChutrialEnd") == 1)
            {
                m_NewRecord.SetActive(true);
            }
        }

        m_HiScoreRun.text = "さいこうきょり: " + PlayerPrefs.GetInt("HiRunDist") + "Ｍ";

        m_CristalCntText[(int)CntType.AGO_SCORE].text = "さっき集めたクリスタル: " + PlayerPrefs.GetInt("NowCristal") + "個";

        // On a tie, with HiScore equal to NowCristal, IsHiScore is false and nothing is written.
        if (IsHiScore())
        {
            PlayerPrefs.SetInt("HiScore", PlayerPrefs.GetInt("NowCristal"));
        }

        m_CristalCntText[(int)CntType.HISCORE].text = "一番多く集めたクリスタル: " + PlayerPrefs.GetInt("HiScore") + "個";
        
        // Each call adds NowCristal to the saved total again. For example, TotalCristal 30 and
        // NowCristal 12 give 42, which is saved and shown.
        int Have_now = PlayerPrefs.GetInt("TotalCristal") + PlayerPrefs.GetInt("NowCristal");

        PlayerPrefs.SetInt("TotalCristal", Have_now);

            
        m_CristalCntText[(int)CntType.HAVE_NOW].text = "持ってるクリスタル: " + Have_now + "個";

    }

    //--もってるクリスタルがおくったハイスコアより高かったら
    private bool IsHiScore()
    {
       return PlayerPrefs.GetInt("HiScore") < PlayerPrefs.GetInt("NowCristal");
    }

    
    /// <summary>
    /// Uses &lt;=, so equalling the best distance counts as a record. HiRunDist 500 with NowRunDist
    /// 500 returns true and resets DistNonUpdateCount to 0, while NowRunDist 480 returns false and
    /// adds one to it.
    /// </summary>
    private bool IsHiRunDist()
    {
        if(PlayerPrefs.GetInt("HiRunDist") <= PlayerPrefs.GetInt("NowRunDist"))
        {
            PlayerPrefs.SetInt("DistNonUpdateCount", 0);
            return true;
        }
        else
        {
            int count = PlayerPrefs.GetInt("DistNonUpdateCount");
            count++;
            PlayerPrefs.SetInt("DistNonUpdateCount", count);

            return false;
        }
    }

    void Update()
    {
        // The cursor is placed every frame before the event-scene check, so it still follows
        // selections made through ChutrialUpdate.
        if (m_selectMenu == Menu.GRADE_UP)
        {
            m_Cursor.GetComponent<RectTransform>().anchoredPosition = new Vector3(-563.0f, 88.0f, 0f);
        }
        else
        {
            m_Cursor.GetComponent<RectTransform>().anchoredPosition = new Vector3(-573.0f, -253.0f, 0f);
        }


        //--会話やクリスタルの取り方の説明をするシーンのとき以下の処理はしない---
        if (m_EventScene.CheckEventScene())
        {
            return;
        }
        //----------------------------------------------------




        if (KeyConfig.OKUpButton())
        {
            SelectMenu(Menu.GRADE_UP);
        }

        // Checked after up, so when both keys fire in one frame RESTART wins.
        if (KeyConfig.OKDownButton())
        {
            SelectMenu(Menu.RESTART);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (m_selectMenu == Menu.GRADE_UP)
            {
                GradeUp();
            }
            //--Restart---
            else if (m_selectMenu == Menu.RESTART)
            {
                SoundManager.Instance.PlaySe("decision");
                GameStartAnimation();
            }
        }

        
    }

    //--チュートリアル中で一回だけこの画面を使う用
    public bool ChutrialUpdate()
    {
        // Returns true whenever Space triggers GradeUp, whether or not the purchase succeeded;
        // selection changes alone return false.
        if (KeyConfig.OKUpButton())
        {
            SelectMenu(Menu.GRADE_UP);
        }

        if (KeyConfig.OKDownButton())
        {
            SelectMenu(Menu.RESTART);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (m_selectMenu == Menu.GRADE_UP)
            {
                GradeUp();
                return true;
            }
        }

        return false;
    }

    //__グレードアップ____
    public void GradeUp()
    {
        // GradeUpOK both checks and performs the purchase. Only on success are the crystal view
        // refreshed and the arrows, status-down animation, effect below m_WaitPenguin and sound
        // played.
        if (GradeUpOK())
        {
            CristalRe_set();

            m_UpgradeArrow.SetActive(true);
            m_DownArrow.SetActive(true);
            m_DownArrow.GetComponent<Animator>().Play("statusdown");

            EffectManager.Instance.AppearAndSetPos("powerup", new Vector2(
                m_WaitPenguin.transform.position.x, m_WaitPenguin.transform.position.y - 0.7f));

            
            SoundManager.Instance.PlaySe("tairyokuup");
        }
        else
        {
            SoundManager.Instance.PlaySe("cancel");
        }
    }

    //--つよさを○上げるか上げれるかのチェック
    private bool GradeUpOK()
    {
        int level = PlayerPrefs.GetInt("PenguinHPLevel");
        int cost = PlayerPrefs.GetInt("HPLevelUpCost");
        int totalcris = PlayerPrefs.GetInt("TotalCristal");

        // A cost equal to the total is affordable. With level 1, cost 100 and total 150, the total
        // becomes 50, the level 2 and the cost 100 + 2*20 = 140, all saved before the texts
        // update.
        if (cost > PlayerPrefs.GetInt("TotalCristal"))
        {
            return false;
        }

        totalcris -= cost;
        level++;
        cost += level * 20;

        PlayerPrefs.SetInt("TotalCristal", totalcris);
        PlayerPrefs.SetInt("PenguinHPLevel", level);
        PlayerPrefs.SetInt("HPLevelUpCost", cost);

        m_CristalCntText[(int)CntType.HAVE_NOW].text = "持ってるクリスタル: " + PlayerPrefs.GetInt("TotalCristal") + "個";

        m_MenuButton[0].transform.GetChild(0).gameObject.GetComponent<Text>().text = "体力 Lv." + PlayerPrefs.GetInt("PenguinHPLevel");
        m_MenuButton[0].transform.GetChild(1).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("HPLevelUpCost").ToString();

        return true;
    }

    //--クリスタル修正-----
    private void CristalRe_set()
    {
        // 謎バグ対処
        GameObject corect = GameObject.Find("CorrectCristal");

        if(corect == null)
        {
            return;
        }

        corect.GetComponent<CorrectCristalView>().Set();
    }
    //-----------------


    //--チュートリアル中の操作不可対策用(NULL)-----
    public void RestartOnClick()
    {
        if(m_EventScene.CheckEventScene())
        {
            return;
        }

        SelectMenu(Menu.RESTART);

        SoundManager.Instance.PlaySe("decision");

        GameStartAnimation();
    }

    public void GradeUpOnClick()
    {
        // During an event scene, grade up is allowed only when GradeUpButtonClickOK returns true.
        if(m_EventScene.GradeUpButtonClickOK() ||
            !m_EventScene.CheckEventScene())
        {
            GradeUp();
        }
    }
    //--------------------
    public void GameStartAnimation()
    {
        m_menuSc.SetStartAnim();

        // GamePlayCount is incremented and saved before the 0.5 second fade to SampleScene starts.
        int PlayCount = PlayerPrefs.GetInt("GamePlayCount");
        PlayCount++;

        PlayerPrefs.SetInt("GamePlayCount", PlayCount);

        // ランのシーンへフェード
        GameObject.Find("EventSceneObject").GetComponent<SceneChangeImage>().FadeOut("SampleScene", 0.5f);
    }

    private void SelectMenu(Menu _select)
    {
        m_selectMenu = _select;

        if (m_selectMenu == Menu.GRADE_UP)
        {
            m_MenuButton[0].GetComponent<Image>().color = Color.gray;
            m_MenuButton[1].GetComponent<Image>().color = Color.white;
        }
        else if(m_selectMenu == Menu.RESTART)
        {
            m_MenuButton[0].GetComponent<Image>().color = Color.white;
            m_MenuButton[1].GetComponent<Image>().color = Color.gray;
        }

    }
}
