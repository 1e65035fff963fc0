/*
 * Fades a full-screen object out, loads the requested scene, then fades it back in. FadeOut stores
 * the target scene and sets m_changeFade to 2. Update then loads the scene once the
 * TweenAlphaSprite component is disabled. The sceneLoaded callback, seeing 2, starts the fade-in
 * and sets 1 so that Update stops loading. Loading EndingScene also starts the ending BGM.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TSM;

public class SceneChangeImage : MonoBehaviour
{
    //--フェードのオブジェクト-----
    public GameObject  m_fadeScreen;
    //---------------

    //--次に行きたいScene名--------
    private string m_nextScene;
    //--------------
    //--Fade中は１、呼ばれたらフェードが終わるまで呼ばれない---
    private int m_changeFade;
    //--------------

    // Start is called before the first frame update
    void Start()

    {
        m_fadeScreen.SetActive(false);

        //--デリゲート登録
        SceneManager.sceneLoaded += SceneLoaded;
        SceneManager.sceneUnloaded += SceneUnloaded;

        
    }

    //--シーン亜アンロード出来たら呼ばれる-----
    private void SceneUnloaded(Scene thisScene)
    {
        m_fadeScreen.SetActive(false);
        Debug.Log(thisScene.name);
    }
    //-----------------------
    


    //--シーン呼び出されたらフォードイン----
    void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {


        // Only a load started by FadeOut runs the fade-in; state 1 keeps Update from calling
        // LoadScene again.
        if (m_changeFade == 2)
        {
            m_changeFade = 1;

            var t = m_fadeScreen.GetComponent<TweenAlphaSprite>();
            t.fromAlpha = 1f;
            t.toAlpha = 0f;
            t.Play();

            //--スプライトをアクティブにしないとDotweenできない---
            m_fadeScreen.SetActive(true);
        }
        switch (nextScene.name)
        {
            //--EndingSceneに移動したらBGM再生
            case "EndingScene":
                SoundManager.Instance.PlayBGM("ending");
                break;

        }

       
        Debug.Log(nextScene.name);
        Debug.Log(mode);
    }
    //----------------------


    // Update is called once per frame
    void Update()
    {
        //--シーン遷移１（フェードが終わったらシーン遷移)--
        if(m_changeFade == 2)
        {
            // Polled every frame while in state 2, so the load waits until the tween component is
            // disabled.
            if (m_fadeScreen.GetComponent<TweenAlphaSprite>().enabled == false)
            {
                SceneManager.LoadScene(m_nextScene);
            }
        }
        
    }

    //--public 関数---

    //--シーン遷移２（フェードアウト開始）
    public void FadeOut(string _nextScene,float _dulay = 0.5f)
    {
        m_nextScene = _nextScene;
        // The state is set before the tween starts, so Update begins polling on the next frame.
        m_changeFade = 2;

        var t = m_fadeScreen.GetComponent<TweenAlphaSprite>();
        t.fromAlpha = 0f;
        t.toAlpha = 1f;
        t.duration = _dulay;
        t.Play();

        //--スプライトをアクティブにしないとDotweenできない---
        m_fadeScreen.SetActive(true);
    }
}
