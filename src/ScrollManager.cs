using UnityEngine;

/// <summary>
/// ステージ（自分と子）を左へスクロールし、走った距離を記録する。ゴール距離でゴールイベントを開始
/// </summary>
public class ScrollManager : MonoBehaviour
{
    [SerializeField]
    private float m_speed = 3f; //スクロール速度（1秒あたり）

    [SerializeField]
    private float m_goalDist = 45f; //ゴールまでの距離（1 = 1M）

    private bool m_scroll = true;
    private bool m_goal;
    private float m_dist;

    void Start()
    {
        PlayerPrefs.SetInt("NowRunDist", 0);
    }

    void Update()
    {
        if (!m_scroll || !PublicManager.RunningOK)
        {
            return;
        }

        float move = m_speed * Time.deltaTime;
        transform.position += new Vector3(-move, 0, 0);

        m_dist += move;
        PlayerPrefs.SetInt("NowRunDist", (int)m_dist);

        //ゴール到着（一回だけ）
        if (!m_goal && m_dist >= m_goalDist)
        {
            m_goal = true;
            StopScroll();
            EventSceneController.Instance.StartEvent(1);
        }
    }

    public void StartScroll()
    {
        m_scroll = true;
    }

    public void StopScroll()
    {
        m_scroll = false;
    }
}
