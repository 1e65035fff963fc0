/*
 * Runs the opening tutorial as a step machine advanced by each Run call. Two penguins walk in and
 * the hello1 dialogue plays; they exit and the tutorial run starts with a controls panel. Once the
 * active scene is MenuScene, the hello2 dialogue walks the player through the grade-up button
 * before fading back to MenuScene. Steps advance through OK presses, Invoke timers that call
 * methods by name, and flags polled on PublicManager and the controls panel. The shared
 * CharaTalkScript's m_mesCnt decides both the layout changes and the step switches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TSM;

public class EventChutrialScene : BaseEventScene
{
    [SerializeField]
    private GameObject eventPenguin;  // イベント用ペンギン
    [SerializeField]
    private GameObject eventShoni;    // ショウニペンギン

    public GameObject MainCanva;
    public GameObject SousaSetumeiPrefab;    //操作説明プレハブ

    [SerializeField]
    private GameObject m_pointer;       //操作要求ポインタオブジェクト

    /// <summary>
    /// Steps follow declaration order; EXIT waits for the ThutrialStartAnim timer, and
    /// GRADE_UP_SOUSA waits for the grade-up button.
    /// </summary>
    private enum SCENE_STEP
    {
        INIT,
        ENTER,          // ペンギン登場
        TALK,           //会話想定
        EXIT,           // ペンギン退場

        SOUSA_INIT,     //操作説明開始
        SOUSA_RUN,      //操作説明実行

        PLAYING,        // プレイ開始

        GRADE_UP,       //グレードアップテキスト
        GRADE_UP_SOUSA, //操作要求
        GRADE_UP_END,   //エンドテキスト
    }

    private SCENE_STEP m_step;

    private GameObject m_SetumeiPanel;  // 操作説明プレハブ格納

    /// <summary>
    /// Name of the loaded text, passed to every CharaTalkScript call so it can look up the speaker
    /// and face rules.
    /// </summary>
    private string m_LoadingTextName;

    public GameObject m_nonButtonTouchPanel;

    public GameObject kusamura;

    // 派生先初期化
    public override void Init()
    {
        // 荷替え時の読み込み、アクティブ化
        m_talkScript.FaceLoad();
        kusamura.SetActive(true);

        // Hides the portraits and the window until the penguin has walked in.
        SetTalkObject(false);

        // MenuScene内のオブジェクトの動作停止
        var loads = GameObject.Find("menu_load").GetComponentsInChildren<ScrollObject>();
        // Sets m_Moveing true on every ScrollObject under menu_load; EndToExit sets it back to
        // false when the walk-in dialogue ends.
        foreach (var a in loads)
        {
            a.m_Moveing = true;
        }

        m_step = SCENE_STEP.INIT;
    }

    /// <summary>
    /// 会話テキストの読み込みと状態の初期化
    /// </summary>
    /// <param name="_name"></param>
    private void TextLoadAndSet(string _name)
    {
        var ret = TextLoder.ReadText(_name);
        // m_LoadingTextName is updated even when the read fails and the previous lines are kept.
        if (ret.Item2)
        {
            m_talkScript.m_messageText = ret.Item1;
            m_talkScript.m_mesCnt = 0;
        }

        m_LoadingTextName = _name;
    }

    // 派生先実行
    public override void Run()
    {
        switch (m_step)
        {
            default:
                break;

// ②テキスト会話シーン

            //登場シーン
            case SCENE_STEP.INIT:
                // 会話テキストの読み込み
                TextLoadAndSet("hello1");

                // 左シーンからイベントペンギンが歩いて登場
                eventPenguin.GetComponentInChildren<Animator>().Play("Move");
                eventShoni.GetComponentInChildren<Animator>().Play("Walk");

                SoundManager.Instance.PlayJingle("dounyu");

                // The jingle and animations start only once, because INIT moves on immediately.
                m_step = SCENE_STEP.ENTER;
                break;

            case SCENE_STEP.ENTER:
                //入場
                eventPenguin.transform.Translate(.15f, 0, 0);

                // Moves 0.15 units along its local x per Run call until world x passes 0, then
                // opens the dialogue, so the walk speed depends on how often Run is called.
                if (eventPenguin.transform.position.x > 0.0f)
                {
                    m_step = SCENE_STEP.TALK;
                    SetTalkObject(true);
                }
                break;

            case SCENE_STEP.TALK:
                // 会話テキストを渡して描画
                m_talkScript.SetTalkText(m_LoadingTextName);

                // 四角ボタン：次の会話へ
                if (KeyConfig.OKButtonDown())
                {
                    //消えゆく文字列の取得
                    var fader = m_talkScript.MainText.GetComponent<TextFader>();

                    // Presses on the last line are ignored. On earlier lines, IsCharStop decides
                    // the effect: once typing has finished the counter advances, otherwise
                    // SetAllChar only completes the current line.
                    if (m_talkScript.m_mesCnt < m_talkScript.m_messageText.Length - 1)
                    {
                        // テキスト表示中にボタンを押した → 文字列を全表示
                        if (fader.IsCharStop())
                        {
                            // フェードイン/アウトを再生する前に、内容を更新
                            m_talkScript.m_mesCnt++;
                            fader.PerformAnimation();
                            fader.enabled = true;

                            m_talkScript.SetTalkChara(m_LoadingTextName);
                        }
                        else
                        {
                            // 表示を経由せずに全メッセージ表示
                            fader.SetAllChar();
                        }

                        // ボタン操作による会話垂れ流し切り替え
                        if(m_talkScript.m_mesCnt == (m_talkScript.m_messageText.Length - 1))
                        {
                            // Only the press that lands on the last line reaches this, so
                            // EndToExit is scheduled once, and the dialogue stays up two more
                            // seconds.
                            Invoke("EndToExit", 2.0f);
                        }
                    }
                }
                break;

            case SCENE_STEP.EXIT:
                //退場
                eventPenguin.transform.Translate(.1f, 0, 0);

                // EXIT only walks the penguin right; ThutrialStartAnim, scheduled by EndToExit,
                // moves the machine to SOUSA_INIT.
                break;

// ③操作説明シーン → チュートリアル開始

            case SCENE_STEP.SOUSA_INIT:
                
                // 進行方向判定：プレイヤー進行方向の取得
                if (PublicManager.PlayerRunPosition)
                {
                    // Waits until PublicManager.PlayerRunPosition is true, then creates the
                    // controls panel once and moves on.
                    m_SetumeiPanel = Instantiate(SousaSetumeiPrefab) as GameObject;

                    // Canvaの子要素化
                    m_SetumeiPanel.transform.SetParent(MainCanva.transform, false);

                    m_step = SCENE_STEP.SOUSA_RUN;
                }

                break;

            case SCENE_STEP.SOUSA_RUN:
                // 操作説明プレハブの終了判定
                if (m_SetumeiPanel != null)
                {
                    // The panel counts as finished once it is inactive; only then are scrolling
                    // and player control enabled.
                    if (!m_SetumeiPanel.activeSelf)
                    {
                        // プレイヤー動作、画面スクロール
                        PublicManager.RunningOK = true;
                        PublicManager.PlayerCotrolOK = true;

                        m_step = SCENE_STEP.PLAYING;
                    }
                }           
                break;

            case SCENE_STEP.PLAYING:
                // チュートリアル終了判定
                var TutorialScene = SceneManager.GetActiveScene();

                // Checked on every Run call; the grade-up dialogue starts on the first call that
                // finds the active scene named MenuScene.
                if(TutorialScene.name == "MenuScene")
                {
                    // 会話テキストの読み込み
                    TextLoadAndSet("hello2");

                    // グレードアップイベント開始
                    SetTalkObject(true);
                    EventSceneController.Instance.EventAllPanel.SetActive(true);
                    // イベント位置設定
                    eventPenguin.transform.position = new Vector2(3.43f, -1.78f);
                    eventPenguin.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 10.825f);
                    eventPenguin.transform.localScale = new Vector3(1, -1, 1);

                    // アニメーションセット
                    eventPenguin.GetComponentInChildren<Animator>().Play("zezezee");
                    eventShoni.GetComponentInChildren<Animator>().Play("Wait");

                    //BGMの変更
                    SoundManager.Instance.PlayBGM("Menu");

                    m_step = SCENE_STEP.GRADE_UP;
                }

                break;

            case SCENE_STEP.GRADE_UP:
                // 会話テキストを渡して描画
                m_talkScript.SetTalkText(m_LoadingTextName);

                // 四角ボタン：次の会話へ
                if (KeyConfig.OKButtonDown())
                {
                    var fader = m_talkScript.MainText.GetComponent<TextFader>();

                    if (m_talkScript.m_mesCnt < m_talkScript.m_messageText.Length - 1)
                    {
                        //グレードアップダイアログの処理
                        if (m_talkScript.m_mesCnt == 0)
                        {
                            m_talkScript.m_mesCnt += 1;

                            // フェードイン/アウトを再生する前に、内容を更新
                            fader.PerformAnimation();
                            fader.enabled = true;

                            m_talkScript.SetTalkChara(m_LoadingTextName);
                        }
                        else
                        {
                            // テキスト表示中にボタンを押した → 文字列を全表示
                            if (fader.IsCharStop())
                            {
                                m_talkScript.m_mesCnt += 1;

                                // フェードイン/アウトを再生する前に、内容を更新
                                fader.PerformAnimation();
                                fader.enabled = true;

                                m_talkScript.SetTalkChara(m_LoadingTextName);
                            }
                            else
                            {
                                // 表示を経由せずに全メッセージ表示
                                fader.SetAllChar();
                            }
                        }

                        // ボタン操作による会話垂れ流し切り替え
                        if (m_talkScript.m_mesCnt == 3)
                        {
                            // 会話パネル反転
                            m_talkScript.TalkPanelUP();
                            // ちゅうに非表示
                            m_talkScript.SetCharaSctive(0, false);
                            // くさむら非表示
                            kusamura.SetActive(false);

                            // プレイヤー情報パネル表示
                            GameObject a = GameObject.Find("MenuContoller");
                            a.GetComponent<MenuScreenController>().SetPlayerInfoPanel();
                        }

                        if (m_talkScript.m_mesCnt == 4)
                        {
                            m_nonButtonTouchPanel.SetActive(false);
                            m_pointer.SetActive(true);

                            // グレードアップ処理専用に切り替え
                            m_step = SCENE_STEP.GRADE_UP_SOUSA;

                            // 次へボタン非表示
                            m_talkScript.NextIconActive(false);
                        }
                    }
                }
                break;

            //グレードアップ処理
            case SCENE_STEP.GRADE_UP_SOUSA:
                // 会話テキストを渡して描画
                m_talkScript.SetTalkText(m_LoadingTextName);

                // イベント位置にある画面ボタンを押したら進める
                GameObject menu_contoller = GameObject.Find("MenuContoller");
                if (menu_contoller.GetComponent<MenuContoller>().ChutrialUpdate())
                {
                    GradeUpToText();
                }

                break;
            case SCENE_STEP.GRADE_UP_END:
                m_talkScript.SetTalkText(m_LoadingTextName);

                // 四角ボタン：次の会話へ
                if (KeyConfig.OKButtonDown())
                {
                    var fader = m_talkScript.MainText.GetComponent<TextFader>();

                    if (m_talkScript.m_mesCnt == 5)
                    {
                        if (fader.IsCharStop())
                        {
                            m_talkScript.m_mesCnt += 1;

                            // フェードイン/アウトを再生する前に、内容を更新
                            fader.PerformAnimation();
                            fader.enabled = true;

                            m_talkScript.SetTalkChara(m_LoadingTextName);

                            //アクティブ状態のリセット
                            // 会話パネル正転
                            m_talkScript.TalkPanelDOWN();
                            // ちゅうに表示
                            m_talkScript.SetCharaSctive(0, true);
                            // くさむら表示
                            kusamura.SetActive(true);
                            //処理終了
                            // プレイヤー情報パネル非表示
                            GameObject c = GameObject.Find("MenuContoller");
                            c.GetComponent<MenuScreenController>().SetNonEventSceneActive();

                            eventPenguin.GetComponentInChildren<Animator>().Play("Walk");
                            // イベント位置設定
                            eventPenguin.transform.position = new Vector2(3.43f, 2.71f);
                            eventPenguin.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                            eventPenguin.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            // 表示を経由せずに全メッセージ表示
                            fader.SetAllChar();
                        }
                    }
                    // 会話テキスト末尾に到着していない場合
                    else if (m_talkScript.m_mesCnt < m_talkScript.m_messageText.Length - 1)
                    {
                        // テキスト表示中にボタンを押した → 文字列を全表示
                        if (fader.IsCharStop())
                        {
                            m_talkScript.m_mesCnt++;

                            // フェードイン/アウトを再生する前に、内容を更新
                            fader.PerformAnimation();
                            fader.enabled = true;

                            m_talkScript.SetTalkChara(m_LoadingTextName);
                        }
                        else
                        {
                            // 表示を経由せずに全メッセージ表示
                            fader.SetAllChar();
                        }

                        // ボタン操作による会話垂れ流し切り替え
                        if (m_talkScript.m_mesCnt == (m_talkScript.m_messageText.Length - 1))
                        {
                            // 会話完全終了を前提に終了と見し、シーン遷移を行う
                            // ボタン操作による会話垂れ流し切り替え→退場アニメーション

                            Invoke("ChutrialEnd", 3.5f);
                        }

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Invoked by name from TALK, so renaming it breaks that call. It hides the dialogue, moves
    /// eventShoni under this object's EventScene child, restarts the menu_load scrollers and
    /// schedules ThutrialStartAnim 2.5 seconds later.
    /// </summary>
    private void EndToExit()
    {
        m_step = SCENE_STEP.EXIT;

        SetTalkObject(false);

        eventShoni.GetComponentInChildren<Animator>().Play("Wait");
        eventShoni.transform.parent = null;
        // Setting the parent to null and then to the found transform leaves eventShoni at its
        // current world position under the new parent.
        eventShoni.transform.parent = this.transform.Find("EventScene");

        // MenuScene内のオブジェクトの動作開始
        var loads = GameObject.Find("menu_load").GetComponentsInChildren<ScrollObject>();
        foreach (var a in loads)
        {
            a.m_Moveing = false;
        }

        // チュートリアル開始アニメーションを開始
        Invoke("ThutrialStartAnim", 2.5f);

    }

    /// <summary>
    /// チュートリアル開始アニメーション
    /// 操作説明シーンに移行する
    /// </summary>
    private void ThutrialStartAnim()
    {
        var GameController = GameObject.Find("MenuContoller");
        // Returns without changing the step if MenuContoller is missing, which leaves the scene in
        // EXIT.
        if(GameController == null) {return; }

        // チュートリアルアニメーション開始
        GameController.GetComponent<MenuContoller>().GameStartAnimation();

        EventSceneController.Instance.EventAllPanel.SetActive(false);

        // プレイヤー・画面操作を効かなくする
        PublicManager.RunningOK = false;

        // 操作説明シーンに移行
        m_step = SCENE_STEP.SOUSA_INIT;
    }

    //チュートリアルシーンの終了
    private void ChutrialEnd()
    {
        // 指定したイベントの終了処理を行う
        gameObject.GetComponent<EventSceneController>().EndEvent(0);

        // 次のシーンへ遷移
        GameObject SeneController = GameObject.Find("EventSceneObject");
        // Called only by name through Invoke from GRADE_UP_END; after EndEvent(0), it fades to
        // MenuScene over half a second and hides both penguins.
        SeneController.GetComponent<SceneChangeImage>().FadeOut("MenuScene", 0.5f);

        eventPenguin.SetActive(false);
        eventShoni.SetActive(false);

        m_talkScript.UnLoad();
    }

    private void SetTalkObject(bool _b_set)
    {
        m_talkScript.CharaBust[0].SetActive(_b_set);
        m_talkScript.CharaBust[1].SetActive(_b_set);
        m_talkScript.TalkImage.SetActive(_b_set);

        if (m_talkScript.m_mesCnt == 0)
        {
            m_talkScript.SetTalkChara(m_LoadingTextName);
            m_talkScript.MainText.text = "";
        }
    }

    /// <summary>
    /// Button hook for the grade-up; it is ignored in every step except GRADE_UP_SOUSA, so it
    /// cannot advance the dialogue elsewhere.
    /// </summary>
    public void GradeUpOnClick()
    {
        //処理切り替え
        if(m_step != SCENE_STEP.GRADE_UP_SOUSA) { return; }

        GradeUpToText();
    }

    private void GradeUpToText()
    {
        m_talkScript.m_mesCnt += 1;

        m_talkScript.MainText.GetComponent<TextFader>().PerformAnimation();
        m_talkScript.MainText.GetComponent<TextFader>().enabled = true;

        m_talkScript.SetTalkChara(m_LoadingTextName);

        // OKボタン操作許可
        m_pointer.SetActive(false);
        m_talkScript.NextIconActive(true);
        m_nonButtonTouchPanel.SetActive(true);
        //テキストパート終了

        m_step = SCENE_STEP.GRADE_UP_END;
    }
}
