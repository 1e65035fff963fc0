using UnityEngine;

/// <summary>
/// 左へ流れて、左端を越えたら右端へ戻る背景。m_Moveing が true の間は止まる
/// </summary>
public class ScrollObject : MonoBehaviour
{
    public bool m_Moveing;

    [SerializeField]
    private float m_speed = 1f; //移動速度（1秒あたり）
    [SerializeField]
    private float m_leftBorder = -10f; //左端
    [SerializeField]
    private float m_rightBorder = 10f; //右端

    void Update()
    {
        if (m_Moveing)
        {
            return;
        }

        transform.position += new Vector3(-m_speed * Time.deltaTime, 0, 0);
        if (transform.position.x < m_leftBorder)
        {
            transform.position += new Vector3(m_rightBorder - m_leftBorder, 0, 0);
        }
    }
}
