using UnityEngine;

/// <summary>
/// パーティクルが消えたら自分を消す
/// </summary>
public class ParticleStopScripts : MonoBehaviour
{
    ParticleSystem par; //パーティクル
    void Start()
    {
        // Only the first particle system found is watched; others may still be playing.
        par = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        //パーティクルが消えたら破棄
        if (!par.isPlaying)
        {
            Destroy(gameObject);
        }
        
    }
}
