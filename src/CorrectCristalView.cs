/*
 * Shows the saved TotalCristal count as up to nine boxes of 200 each: Load fills the sprite array,
 * then Set activates the boxes and picks each one's fill sprite. Set needs Load first, at least
 * four sprites and nine box objects.
 */
using UnityEngine;

public class CorrectCristalView : MonoBehaviour
{
    private const int MAX_BOX = 9;

    [SerializeField]
    private GameObject[] m_boxSet;

    Sprite[] m_Cristals;


    /// <summary>
    /// 読み込み、呼び出し処理
    /// </summary>
    public void Load()
    {
        m_Cristals = Resources.LoadAll<Sprite>("BoxCristals");
    }

    public void Set()
    {
        // 箱セットの一時非表示
        for (int i = 0; i < m_boxSet.Length; i++)
        {
            m_boxSet[i].SetActive(false);
        }

        int cris_total = PlayerPrefs.GetInt("TotalCristal");

        int earn_cnt;   //箱セットの表示数

        // 箱セット最大字までの切り替え処理
        if ((cris_total / 200) + 1 <= MAX_BOX)
        {
            // There is one box per full 200 plus the partly filled one: 0 gives 1 box, 450 gives
            // 3, and anything from 1600 up is capped at 9.
            earn_cnt = (cris_total / 200) + 1;
        }
        else
        {
            earn_cnt = MAX_BOX;
        }

        for (int i = 0; i < earn_cnt; i++)
        {
            m_boxSet[i].SetActive(true);
        }

        // 最後の箱（途中）に所有クリスタルイメージセット
        if (cris_total >= MAX_BOX * 200)
        {
            // At 1800 or more the last box shows full; below that, its sprite follows the
            // remainder.
            m_boxSet[earn_cnt - 1].GetComponent<SpriteRenderer>().sprite = m_Cristals[3];  // 満タン
        }
        else
        {
            // The remainder within the last box picks sprite 0 to 3 in 50-wide bands: 450 leaves
            // 50 and shows sprite 0, while 520 leaves 120 and shows sprite 2.
            int a = cris_total % 200;
            if (a <= 50)
            {
                m_boxSet[earn_cnt - 1].GetComponent<SpriteRenderer>().sprite = m_Cristals[0];
            }
            else if (a <= 100)
            {
                m_boxSet[earn_cnt - 1].GetComponent<SpriteRenderer>().sprite = m_Cristals[1];
            }
            else if (a <= 150)
            {
                m_boxSet[earn_cnt - 1].GetComponent<SpriteRenderer>().sprite = m_Cristals[2];
            }
            else
            {
                m_boxSet[earn_cnt - 1].GetComponent<SpriteRenderer>().sprite = m_Cristals[3];  // 満タン
            }
        }

        // 最後の箱直前、直直前の箱 クリスタル満タン指定
        if (earn_cnt - 2 >= 0)
        {
            // The two boxes before the last are always full; for 450, boxes 0 and 1 get sprite 3
            // and box 2 shows the remainder.
            m_boxSet[earn_cnt - 2].GetComponent<SpriteRenderer>().sprite = m_Cristals[3];
        }
        if (earn_cnt - 3 >= 0)
        {
            m_boxSet[earn_cnt - 3].GetComponent<SpriteRenderer>().sprite = m_Cristals[3];
        }

        // 直直前の箱より前は最初の画像
        for (int i = 0; i < (earn_cnt - 3); i++)
        {
            // Boxes more than two before the last show sprite 0; when nine boxes are shown, these
            // are boxes 0 to 5.
            m_boxSet[i].GetComponent<SpriteRenderer>().sprite = m_Cristals[0];
        }
    }

    /// <summary>
    /// 読み込みの開放
    /// </summary>
    public void UnLoad()
    {
        Resources.UnloadUnusedAssets();
    }
}
