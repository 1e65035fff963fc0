/*
 * Caches the sibling CharaTalkScript in Start so derived event scenes can drive dialogue through
 * m_talkScript; Init and Run are virtual and only log here.
 */
using UnityEngine;

public class BaseEventScene : MonoBehaviour
{
    protected bool m_bOccurrenceCondition;
    protected CharaTalkScript m_talkScript;

    void Start()
    {
        m_talkScript = this.GetComponent<CharaTalkScript>();
    }

    /// <summary>
    /// イベント重複時の処理を分岐させる
    /// </summary>
    public virtual void Init()
    {
        Debug.Log("根底INit");
    }

    public virtual void Run()
    {
        Debug.Log("根底run");
    }
}
