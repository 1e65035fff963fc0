// Unity エンジンのスタンドイン：時間、入力、セーブ、リソース、ログ、画面、アニメーター、音（デバイスなし）
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // 1フレーム = 1/60 秒
        public static float deltaTime => 1f / 60f;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        /// <summary>
        /// Real time equals game time here. In Unity, realtimeSinceStartup follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public enum KeyCode
    {
        None,
        Space,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> m_now = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> m_before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => m_now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => m_now.Contains(key) && !m_before.Contains(key);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> m_values = new Dictionary<string, int>();

        public static int GetInt(string key) => m_values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => m_values[key] = value;

        // ホストがファイル名を持つときだけ書き出す
        public static void Save()
        {
            if (Host.PrefsFile != null)
            {
                File.WriteAllLines(Host.PrefsFile, m_values.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        internal static void Load()
        {
            m_values.Clear();
            if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(Host.PrefsFile).Where(l => l.Contains('=')))
            {
                var pair = line.Split('=', 2);
                m_values[pair[0]] = int.Parse(pair[1]);
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // ゲームのアセンブリの横の Resources フォルダから読む
    public static class Resources
    {
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(Folder, path);
            string dir = Path.GetDirectoryName(full);
            string file = typeof(T) == typeof(TextAsset) ? full + ".txt"
                : Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file != null && File.Exists(file) ? Make<T>(file) : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Make<T>).ToArray();
        }

        static T Make<T>(string file) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            if (asset is TextAsset text)
            {
                text.text = File.ReadAllText(file);
            }
            return asset;
        }

        /// <summary>
        /// This does nothing here. In Unity it releases the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object asset)
        {
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // エディタ上の描画なので何もしない
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawIcon(Vector3 center, string name, bool allowScaling)
        {
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
    }

    public static class GUILayout
    {
        /// <summary>
        /// The text is added to a host list instead of being drawn on screen.
        /// </summary>
        public static void Label(string text) => Host.m_labels.Add(text);
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    // 再生した状態とフラグを記録するだけ
    public class Animator : Behaviour
    {
        public float stateLength = 1f;
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public string stateName { get; private set; }

        public void Play(string state) => stateName = state;
        public void SetBool(string name, bool value) => m_bools[name] = value;
        /// <summary>
        /// The layer is ignored, and every state reports the same stateLength. Unity reports the
        /// current state's own length.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = stateLength };
    }

    // オブジェクトが動き出してから duration 秒の間だけ再生中
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float m_startTime = float.NaN;

        public bool isPlaying => Time.time - m_startTime < duration;

        internal override void Awaken()
        {
            m_startTime = Time.time;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // 音声デバイスの代わり：再生と停止を表示する
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play() => Console.WriteLine("[audio] play " + clip?.name);
        public void Stop() => Console.WriteLine("[audio] stop " + clip?.name);
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[audio] play " + oneShot?.name);
    }
}
