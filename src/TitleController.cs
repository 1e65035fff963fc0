/*
 * Runs the title scene in two modes: an opening text that scrolls up until its panel fades out,
 * then a title screen where the OK key plays a sound and fades to the menu scene. The mode
 * switches only when the panel's CanvasGroup alpha reaches zero, whether that fade came from a key
 * press or from the delayed ToTitle after the word-by-word text ends.
 */
using TSM;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルシーンのコントロール処理
/// </summary>
public class TitleController : MonoBehaviour
{
    //OP表示をするパネル
    public GameObject OpPanel = default;
    //PanelにあるテキストObj
    public Text m_opText = default;

    /// <summary>
    /// タイトルで表示するもの
    /// </summary>
    public enum DISPLAY_MODE
    {
        OP_SCROLL,
        SHOW_TITLE
    }

    private DISPLAY_MODE m_titleMode = default;


    private void Start()
    {
        m_titleMode = DISPLAY_MODE.OP_SCROLL;
    }

    private void Update()
    {
        switch (m_titleMode)
        {
            case DISPLAY_MODE.OP_SCROLL:
                UpdateOP();
                break;
            case DISPLAY_MODE.SHOW_TITLE:
                UpdateTitle();
                break;
        }
    }

    private void UpdateOP()
    {
        //OPテキストを上げる
        var rect = m_opText.GetComponent<RectTransform>();
        // Fixed step per frame, so the scroll speed depends on the frame rate.
        rect.localPosition += new Vector3(0, 0.1f, 0);
        //終了したら
        if (OpPanel.GetComponent<CanvasGroup>().alpha <= 0)
        {
            OpPanel.SetActive(false);
            m_titleMode = DISPLAY_MODE.SHOW_TITLE;
        }
        //キーを押されたら
        if (KeyConfig.OKButtonDown())
        {
            OpPanel.GetComponent<CanvasGroup>().DOFade(0, 0.7f);
        }
        //すべての文字が表示されたらタイトルに戻る
        if (OpPanel.activeSelf)
        {
            if (OpPanel.GetComponentInChildren<FadeInTextWordByWord>().CheckEndWord())
            {
                // Scheduled again on each frame while the text is finished, so several ToTitle
                // calls queue up; ToTitle only starts a fade while alpha is still full.
                Invoke("ToTitle", 3f);
            }
        }
    }

    private void UpdateTitle()
    {
        //キー入力でシーンを遷移
        if (KeyConfig.OKButtonDown())
        {
            SoundManager.Instance.PlaySe("decision");
            GameObject.Find("EventSceneObject").GetComponent<SceneChangeImage>().FadeOut("MenuScene", 0.5f);
        }
    }

    private void ToTitle()
    {
        if (OpPanel.activeSelf && OpPanel.GetComponent<CanvasGroup>().alpha >= 1)
        {
            OpPanel.GetComponent<CanvasGroup>().DOFade(0, 0.7f);
        }
    }

    private void OnGUI()
    {
        if (this.m_titleMode == DISPLAY_MODE.SHOW_TITLE)
        {
            GUI.skin.label.fontSize = 30;
            GUILayout.Label("ver.1.00");
        }
    }
}
