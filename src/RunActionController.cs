using UnityEngine;

/// <summary>
/// ラン中のプレイヤー：着地、クリスタル取得、画面外でラン終了
/// Start は基底の PlayerController のものを使うので宣言しない
/// </summary>
public class RunActionController : PlayerController
{
    void Awake()
    {
        PublicManager.PlayerRunPosition = true;
        PlayerPrefs.SetInt("NowCristal", 0);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //着地
        isGround = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //クリスタル取得
        if (other.gameObject.tag == "Cristal")
        {
            PlayerPrefs.SetInt("NowCristal", PlayerPrefs.GetInt("NowCristal") + 1);
            Destroy(other.gameObject);
        }

        //画面左端に出たらラン終了
        if (other.gameObject.name == "DeadArea_side")
        {
            GameObject.Find("EventSceneObject").GetComponent<SceneChangeImage>().FadeOut("MenuScene", 0.5f);
        }
    }
}
