// Unity エンジンのスタンドイン：UI（Text, Image, Button）とシーン管理
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> m_listeners = new List<Action>();

            public void AddListener(Action call) => m_listeners.Add(call);

            public void Invoke()
            {
                foreach (var call in m_listeners)
                {
                    call();
                }
            }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Only Single exists here. Unity also has Additive.
        /// </summary>
        Single,
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        // フレームの最後に読み込む
        public static void LoadScene(string sceneName) => Host.m_nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };

        internal static void Clear()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        internal static void RaiseUnloaded(string name) => sceneUnloaded?.Invoke(new Scene { name = name });
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
