using UnityEngine;

/// <summary>
/// Y軸方向に動くオブジェクトの移動処理
/// </summary>
public class VerticalMoveObject : MonoBehaviour
{
    public float speed; //移動速度
    /// <summary>
    /// Starts true, so speed should begin positive, moving up first.
    /// </summary>
    private bool bUp = true;
    public float UpBorder; //移動の上限値
    public float UnderBorder; //移動の下限値

    // Update is called once per frame
    void Update()
    {
        // bUp stops speed flipping back every frame while the object is still past a border.
        if (bUp)
        {
            //移動の上限値を超えたとき
            if (transform.position.y > UpBorder)
            {
                speed *= -1; //移動方向を反転
                bUp = !bUp; //bUpを反転
            }
        }
        else
        {
            //移動の下限値を下回ったとき
            if (transform.position.y < UnderBorder)
            {
                speed *= -1; //移動方向を反転
                bUp = !bUp; //bUpを反転
            }
        }
        transform.Translate(0, speed, 0); //上下移動に反映
    }

}
