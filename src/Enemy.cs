using UnityEngine;
/// <summary>
/// 敵オブジェクトの移動処理
/// </summary>
public class Enemy : MonoBehaviour {

    int damage_amount; //damage_amount=ダメージ量
    public RunActionController player = default;

    // Use this for initialization
    void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
        float speed = 0.5f; //移動速度
        // Drifts right at 0.5 units per second.
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
    }

    private void OnTriggerEnter2D(Collider2D other) //当たり判定
    {
        // プレイヤーが触れたときだけ
        if (other.gameObject.tag == "Player")
        {
            player.Damage(); //プレイヤーにダメージを与える
        }
    }

}
