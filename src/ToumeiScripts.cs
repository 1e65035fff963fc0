using DG.Tweening;
using UnityEngine;

/// <summary>
/// 透明に変化したら破棄する
/// </summary>
public class ToumeiScripts : MonoBehaviour
{
    private SpriteRenderer m_sp;
    private void Start()
    {
        m_sp = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    private void Update()
    {
        DOTween.ToAlpha(() => m_sp.color, color => m_sp.color = color, 0f, 1f);

        // Destroys at alpha 0.01 rather than exactly 0, so the fade need not finish.
        if (m_sp.color.a <= 0.01f)
        {
            Destroy(gameObject);
        }
    }
}
