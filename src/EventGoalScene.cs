/*
 * Runs the goal event as a step machine advanced by each Run call. A goal dialogue plays with only
 * speaker 0 on screen, a one-second scroll reveals the goal, more dialogue follows, and then the
 * player walks off and the game fades to EndingScene. Init must run before Run: it loads faces and
 * the goal text, mirrors speaker 0 into the other slot and disables player control. Timed steps
 * set WAIT right after scheduling a DOTween delayed call, so Run does nothing until the callback
 * picks the next step.
 */
using UnityEngine;
using DG.Tweening;

public class EventGoalScene : BaseEventScene
{
    private enum SCENE_STEP
    {
        ENTER,
        APPEAR_GOAL,
        TO_ENDING,
        EXIT,
        WAIT    // 遅延呼び出しの完了待ち
    }
    private SCENE_STEP m_step;

    /// <summary>
    /// Set in Init to the object named Player, which EndToExit then mirrors and walks off screen.
    /// </summary>
    private GameObject eventPenguin;  // イベント用ペンギン対策

    private string m_LoadingTextName;

    public override void Init()
    {
        // 荷替え時の読み込み、アクティブ化
        m_talkScript.FaceLoad();
        // Moves portrait 0 onto portrait 1's position and mirrors it, because _muki 1 negates its
        // x scale; _pos_no is ignored.
        m_talkScript.SetTransform(0, 1, 1); //ちゅうに:右画面予想値（負判定）
        m_talkScript.SetCharaSctive(1, false);

        // 会話テキストの読み込み
        TextLoadAndSet("goal");

        // 右から歩いてくる
        eventPenguin = GameObject.Find("Player");
        eventPenguin.GetComponentInChildren<Animator>().Play("Walk");

        // 移動中くさむら非表示
        GetComponent<EventChutrialScene>().kusamura.SetActive(false);

        m_talkScript.SetTalkChara(m_LoadingTextName);   //ゴール前ロードテキスト名で割り込み処理

        // プレイヤー・画面操作を利かなくする
        PublicManager.PlayerCotrolOK = false;

        m_step = SCENE_STEP.ENTER;
    }

    /// <summary>
    /// 会話テキストの読み込みと状態の初期化
    /// </summary>
    /// <param name="_name"></param>
    private void TextLoadAndSet(string _name)
    {
        var ret = TextLoder.ReadText(_name);
        if (ret.Item2)
        {
            m_talkScript.m_messageText = ret.Item1;
            m_talkScript.m_mesCnt = 0;
        }

        m_LoadingTextName = _name;
    }

    public override void Run()
    {
        switch (m_step)
        {
            default:
                break;

            // ゴール前の会話
            case SCENE_STEP.ENTER:
                // 会話テキストを渡して描画
                m_talkScript.SetTalkText(m_LoadingTextName);

                // 四角ボタン：次の会話へ
                if (KeyConfig.OKButtonDown())
                {
                    //消えゆく文字列の取得
                    var fader = m_talkScript.MainText.GetComponent<TextFader>();

                    // Presses on the last line are ignored; earlier lines advance only after
                    // IsCharStop reports the line finished, otherwise SetAllChar completes it.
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

                        // テキストの垂れ流し切り替え
                        if (m_talkScript.m_mesCnt == 2)
                        {
                            SetTalkObject(false);

                            m_step = SCENE_STEP.APPEAR_GOAL;
                        }
                    }
                }
                break;

            // ゴール登場
            // 操作位置から移動させる
            // 画面スクロールで見切れているのでおまけ演出
            case SCENE_STEP.APPEAR_GOAL:
                // 画面をスクロール
                ScrollManager a = GameObject.Find("GameController").GetComponent<ScrollManager>();
                // StartScroll is called only once, because WAIT is set before the next Run call.
                a.StartScroll();

                // 1秒後に画面スクロールストップ
                DOVirtual.DelayedCall(1.0f, () =>
                {
                    a.StopScroll();

                    m_step = SCENE_STEP.TO_ENDING;
                }, true);
                // WAIT is assigned after scheduling, and the callback later overwrites it with
                // TO_ENDING; the final true argument makes the delay ignore Time.timeScale.
                m_step = SCENE_STEP.WAIT;
                break;

            // エンディングへの会話
            case SCENE_STEP.TO_ENDING:
                // 1秒後に会話強制切り替え
                DOVirtual.DelayedCall(1.0f, () =>
                {
                    SetTalkObject(true);
                    // Reopening activates portrait 1 along with the others, so it is hidden again
                    // to keep only speaker 0 visible.
                    m_talkScript.SetCharaSctive(1, false);

                    m_step = SCENE_STEP.EXIT;
                }, true);
                m_step = SCENE_STEP.WAIT;
                break;

            // エンディングへの退場
            case SCENE_STEP.EXIT:
                // 会話テキストを渡して描画
                m_talkScript.SetTalkText(m_LoadingTextName);

                // 四角ボタン：次の会話へ
                if (KeyConfig.OKButtonDown())
                {
                    //消えゆく文字列の取得
                    var fader = m_talkScript.MainText.GetComponent<TextFader>();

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
                        if (m_talkScript.m_mesCnt == (m_talkScript.m_messageText.Length - 1))
                        {
                            // Only the press that lands on the last line gets here; it hides
                            // DeadArea_side if present and starts the exit 4 seconds later.
                            GameObject dad = GameObject.Find("DeadArea_side");
                            if(dad != null)
                            {
                                dad.SetActive(false);
                            }

                            Invoke("EndToExit", 4.0f);
                        }

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Invoked by name from EXIT: it mirrors the player through its x scale, moves it to x = -25
    /// over 4 seconds and calls EndingEnd when that tween completes.
    /// </summary>
    private void EndToExit()
    {
        SetTalkObject(false);

        Vector2 a = eventPenguin.transform.localScale;
        eventPenguin.transform.localScale = new Vector2(a.x * -1, a.y);

        eventPenguin.transform.DOMoveX(-25.0f, 4.0f)
            .OnComplete(() =>
                EndingEnd()
            );
    }

    private void EndingEnd()
    {
        // 指定したイベントの終了処理を行う
        GetComponent<EventSceneController>().EndEvent(1);

        // 次のシーンへ遷移
        GameObject a = GameObject.Find("EventSceneObject");
        // Ends event 1, then fades to EndingScene over 0.8 seconds and unloads unused assets.
        a.GetComponent<SceneChangeImage>().FadeOut("EndingScene",0.8f);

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
        }
    }
}
