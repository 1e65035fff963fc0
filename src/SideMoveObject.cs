using UnityEngine;

/// <summary>
/// 左へ移動するオブジェクト
/// </summary>
public class SideMoveObject : MonoBehaviour
{
    public float speed; //移動速度（1秒あたり）

    void Update()
    {
        transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);
    }
}
