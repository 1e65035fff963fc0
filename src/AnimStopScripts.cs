/*
 * Times the Animator's current layer-0 state and, once that length has elapsed, destroys or
 * deactivates the object per m_AnimStopType, then clears isPlaying. The length is read once in
 * Start, while OnEnable only resets the timer, so a reactivated object reuses the first state's
 * length.
 */
using UnityEngine;

/// <summary>
/// アニメーションの終了に合わせて、オブジェクトを終了させる
/// </summary>
public class AnimStopScripts : MonoBehaviour
{
    /// <summary>
    /// どうやって終了させるか
    /// </summary>
    public enum StopTyep
    {
        DESTROY, //削除
        NON_ACTIVE, //非アクティブ化
        NONE,  //何もしない
    }
    public StopTyep m_AnimStopType = default; //終了させる方法を入力
    public bool isPlaying { get; private set; } = default; //アニメーションが終了したか

    float mLength = 0f;
    float mCur = 0f;

    void Start()
    {
        var animState = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        mLength = animState.length;
        mCur = 0f;
        isPlaying = true;
    }

    private void OnEnable()
    {
        mCur = 0f;
    }

    void Update()
    {
        mCur += Time.deltaTime;
        // With NONE the object stays and this branch repeats on every later frame.
        if (mCur > mLength)
        {
            switch (m_AnimStopType)
            {
                case StopTyep.DESTROY:
                    Destroy(gameObject);
                    break;

                case StopTyep.NON_ACTIVE:
                    gameObject.SetActive(false);
                    break;
            }

            isPlaying = false;
        }
    }
}
