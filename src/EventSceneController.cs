using UnityEngine;

/// <summary>
/// イベント（0:チュートリアル、1:ゴール）の開始、実行、終了（シーンをまたいで残る）
/// </summary>
public class EventSceneController : MonoBehaviour
{
    public static EventSceneController Instance;

    //会話ウィンドウを持つパネル
    public GameObject EventAllPanel;

    private BaseEventScene[] m_events;

    //実行中のイベント番号（-1:なし）
    private int m_nowEvent = -1;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        m_events = new BaseEventScene[] { GetComponent<EventChutrialScene>(), GetComponent<EventGoalScene>() };
    }

    void Update()
    {
        if (CheckEventScene())
        {
            m_events[m_nowEvent].Run();
        }
    }

    //イベント開始
    public void StartEvent(int _no)
    {
        m_nowEvent = _no;
        EventAllPanel.SetActive(true);
        m_events[_no].Init();
    }

    //終了フラグが立っていなければチュートリアルを開始
    public void CheckEventAppear(string _key)
    {
        if (PlayerPrefs.GetInt(_key) != 1 && m_nowEvent != 0)
        {
            StartEvent(0);
        }
    }

    //イベント終了
    public void EndEvent(int _no)
    {
        if (m_nowEvent == _no)
        {
            m_nowEvent = -1;
        }
        EventAllPanel.SetActive(false);

        // プレイヤー操作を戻す
        PublicManager.PlayerCotrolOK = true;

        if (_no == 0)
        {
            PlayerPrefs.SetInt("ChutrialEnd", 1);
            PlayerPrefs.Save();
        }
    }

    //イベント実行中か
    public bool CheckEventScene()
    {
        return m_nowEvent >= 0;
    }

    //グレードアップボタンを押させる場面か
    public bool GradeUpButtonClickOK()
    {
        return !GetComponent<EventChutrialScene>().m_nonButtonTouchPanel.activeSelf;
    }
}
