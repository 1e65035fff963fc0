/*
 * Holds an isPlaying flag and virtual Initialize, Run, Play and Stop hooks; only Run does
 * anything, and it only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimScript : MonoBehaviour
{
    public bool isPlaying;

    public virtual void Initialize()
    {
    }
    public virtual void Run()
    {
        Debug.Log("根底");
    }
    public virtual void Play()
    {

    }
    public virtual void Stop()
    {

    }
}
