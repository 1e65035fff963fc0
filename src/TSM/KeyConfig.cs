using UnityEngine;

namespace TSM
{
    /// <summary>
    /// キー設定
    /// </summary>
    public static class KeyConfig
    {
        //決定ボタン（スペース）が押されたか
        public static bool OKButtonDown()
        {
            return Input.GetKeyDown(KeyCode.Space);
        }

        //上キーが押されたか
        public static bool OKUpButton()
        {
            return Input.GetKeyDown(KeyCode.UpArrow);
        }

        //下キーが押されたか
        public static bool OKDownButton()
        {
            return Input.GetKeyDown(KeyCode.DownArrow);
        }
    }
}
