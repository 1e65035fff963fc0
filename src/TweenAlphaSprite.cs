using UnityEngine;

/// <summary>
/// SpriteRenderer の透明度を fromAlpha から toAlpha へ duration 秒で変え、終わったら自分を止める
/// </summary>
public class TweenAlphaSprite : MonoBehaviour
{
    public float fromAlpha;
    public float toAlpha = 1f;
    public float duration = 0.5f;

    private float m_time;

    public void Play()
    {
        m_time = 0f;
        SetAlpha(fromAlpha);
        this.enabled = true;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, m_time / duration));

        if (m_time >= duration)
        {
            this.enabled = false;
        }
    }

    private void SetAlpha(float _alpha)
    {
        var sp = GetComponent<SpriteRenderer>();
        var color = sp.color;
        color.a = _alpha;
        sp.color = color;
    }
}
