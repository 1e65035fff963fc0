/*
 * Drives a 2D platform character each frame in fixed order: arrow keys set a direction, the ground
 * flag and vertical velocity pick a state, the state sets Animator bools, then run force and jump
 * are applied. Zero HP halts every step and reloads the scene two seconds after the fatal hit.
 * Subclasses can override input, jumping, damage, HP loss and an extra per-frame action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// プレイヤーキャラの挙動の処理
/// </summary>
public class PlayerController : MonoBehaviour
{
    protected Rigidbody2D rb;                //Rigidbody2D変数
    protected Animator animator; //Animatorコンポーネント

    [SerializeField]
    protected float jumpForce = 500f; //飛ぶ力
    private float jumpThreshold = 2f; //最大値
    private float runForce = 30f;    //走る力
    private float runSpeed = 1.5f;    //走る速さ
    /// <summary>
    /// Below this horizontal speed the run uses physics force; at or above it, position is stepped
    /// directly instead.
    /// </summary>
    private float runThreshold = 2f; //最大値
    public bool isGround = true; //地面にいるか

    public int m_HP { get; protected set; } = default; //HP
    public int m_MaxHp { get; protected set; } = 100; //最大値
    private int keyCode;   //右に行っているか（左に行っているか）
    /// <summary>
    /// 0.5 in the air and 1 on the ground; it scales both run force and position step, halving air
    /// control.
    /// </summary>
    float stateEffect = 1f; //状態によるモーション等の変化量

    private MyState state;  //状態
    private MyState prevState;  //一つ前の状態

    //自キャラのステイト一覧 それぞれanimatorのフラグと対応している
    private enum MyState
    {
        JUMP = 0,
        FALL,
        RUN,
        IDLE,
    }

    // Use this for initialization
    void Start()
    {
        m_HP = m_MaxHp;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponentInChildren<Animator>();
    }


    // Update is called once per frame
    void Update()
    {
        //キー受付
        GetInputKey();
        //状態を変更する
        ChangeState();
        //アニメーション変更処理
        ChangeAnimation();
        //移動処理
        Move();
    }

    /// <summary>
    /// キーの受付
    /// </summary>
    protected virtual void GetInputKey()
    {
        if (m_HP <= 0)
        {
            return;
        }

        // Cleared before the control checks so a locked player stops steering; at zero HP the
        // early return leaves it unchanged, but nothing uses it then.
        keyCode = 0;
        // 操作不可・走行停止の間はキーを受け付けない
        if (!PublicManager.PlayerCotrolOK || !PublicManager.RunningOK)
        {
            return;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            keyCode = 1;
        }
        // Checked after right, so holding both arrows gives -1, moving left.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            keyCode = -1;
        }
    }

    /// <summary>
    /// 現在の状態を変更する
    /// </summary>
    private void ChangeState()
    {
        if (m_HP <= 0)
        {
            return;
        }

        //空中にいるとき
        if (Mathf.Abs(rb.velocity.y) > jumpThreshold)
        {
            isGround = false;
        }

        //地上か空中かで行動を運ぶ
        if (isGround)
        {
            //地上のとき
            if (keyCode != 0)
            {
                state = MyState.RUN;
            }
            else
            {
                state = MyState.IDLE;
            }
        }
        else
        {
            //空中のとき
            if (rb.velocity.y > 0)
            {
                state = MyState.JUMP;
            }
            else if (rb.velocity.y < 0)
            {
                state = MyState.FALL;
            }
        }
    }

    /// <summary>
    /// ステートに合わせてアニメーション変更
    /// </summary>
    private void ChangeAnimation()
    {
        if (m_HP <= 0)
        {
            return;
        }

        //前の状態と違うときだけ
        if (prevState != state)
        {
            switch (state)
            {
                case MyState.JUMP:
                    animator.SetBool("JumpUp", true);
                    animator.SetBool("JumpDown", false);
                    animator.SetBool("Run", false);
                    animator.SetBool("Idle", false);
                    stateEffect = 0.5f;
                    break;
                case MyState.FALL:
                    animator.SetBool("JumpDown", true);
                    animator.SetBool("JumpUp", false);
                    animator.SetBool("Run", false);
                    animator.SetBool("Idle", false);
                    stateEffect = 0.5f;
                    break;
                case MyState.RUN:
                    animator.SetBool("Run", true);
                    animator.SetBool("JumpDown", false);
                    animator.SetBool("JumpUp", false);
                    animator.SetBool("Idle", false);
                    stateEffect = 1f;
                    break;
                case MyState.IDLE:
                    animator.SetBool("Idle", true);
                    animator.SetBool("JumpDown", false);
                    animator.SetBool("Run", false);
                    animator.SetBool("JumpUp", false);
                    stateEffect = 1f;
                    break;
                default:
                    break;
            }

            prevState = state;
        }

        // 走っている間は移動方向に回転（反転）：右は x スケール -1、左は 1
        if (state == MyState.RUN)
        {
            transform.localScale = new Vector3(keyCode * -1, 1, 1);
        }

        //ステートとは別のアクションを行う
        NonStateAction();
    }

    /// <summary>
    /// 移動処理
    /// </summary>
    private void Move()
    {
        if (m_HP <= 0)
        {
            return;
        }

        //スペースが押され、接地状態な場合
        JumpUpConditionAndRun();

        //最大速度以下のとき力を加える
        if (Mathf.Abs(rb.velocity.x) < runThreshold)
        {
            // Force acts along transform.right, which x-scale flipping does not change; e.g.
            // running left in the air pushes with -1 * 30 * 0.5 = -15.
            rb.AddForce(transform.right * keyCode * runForce * stateEffect);
        }
        else //最大速度を超えたとき位置で移動
        {
            // Velocity is untouched here; the step adds runSpeed units per second in the input
            // direction on top of it.
            this.transform.position += new Vector3(runSpeed * Time.deltaTime * keyCode * stateEffect, 0);
        }
    }

    /// <summary>
    /// 飛ぶ行動処理
    /// </summary>
    protected virtual void JumpUpConditionAndRun()
    {
        if (isGround)
        {
            if (Input.GetKeyDown(KeyCode.Space) && PublicManager.PlayerCotrolOK && PublicManager.RunningOK)
            {
                // Cleared at once so another Space press before landing cannot add a second jump.
                rb.AddForce(transform.up * jumpForce);
                isGround = false;
            }
        }
    }


    /// <summary>
    /// ダメージを受けたとき
    /// </summary>
    public virtual void Damage()
    {
        if (m_HP <= 0)
        {
            return;
        }

        //力の方向を変更して、速度を0にもどす
        rb.velocity = new Vector2(0, 0);
        // Knockback points against the current input direction; with no input (keyCode 0) the
        // character simply stops.
        rb.AddForce(transform.right * keyCode * -1 * 300);

        //ダメージアニメーション
        animator.Play("Damage");
        //HPを減らす
        DecreaseHp();

        //死亡モーション
        if (m_HP <= 0)
        {
            //アニメーション切り替え
            animator.Play("Dead");

            // Invoke finds the method by name, so renaming ReLode silently stops the reload.
            Invoke("ReLode", 2);
        }

    }

    private void ReLode()
    {
        SceneManager.LoadScene("SampleScene");
    }

    /// <summary>
    /// HP減少処理
    /// </summary>
    protected virtual void DecreaseHp()
    {
        // One point per hit, so from the default maximum of 100 it takes 100 hits.
        m_HP--;
    }

    /// <summary>
    /// 走る以外のステートで個別にやる処理
    /// </summary>
    protected virtual void NonStateAction()
    {

    }
}
