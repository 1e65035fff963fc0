using UnityEngine;

/// <summary>
/// エフェクトを名前で出す
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    [SerializeField]
    private GameObject[] m_effects; //エフェクトのプレハブ

    void Awake()
    {
        Instance = this;
    }

    //名前のエフェクトを指定位置に出す
    public void AppearAndSetPos(string _name, Vector2 _pos)
    {
        foreach (var effect in m_effects)
        {
            if (effect.name == _name)
            {
                Instantiate(effect, _pos, Quaternion.identity);
            }
        }
    }
}
