using UnityEngine;

namespace TSM
{
    /// <summary>
    /// BGM、SE、ジングルの再生（シーンをまたいで残る）
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        private AudioSource m_bgmSource;
        private AudioSource m_seSource;
        private AudioSource m_jingleSource;

        //BGMフェードアウトの1秒あたりの音量減少量
        private float m_fadeSpeed;

        void Awake()
        {
            if (Instance != null)
            {
                Destroy(this.gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(this.gameObject);

            m_bgmSource = gameObject.AddComponent<AudioSource>();
            m_bgmSource.loop = true;
            m_seSource = gameObject.AddComponent<AudioSource>();
            m_jingleSource = gameObject.AddComponent<AudioSource>();
        }

        void Update()
        {
            //フェードアウト中
            if (m_fadeSpeed <= 0f)
            {
                return;
            }

            m_bgmSource.volume -= m_fadeSpeed * Time.deltaTime;
            if (m_bgmSource.volume <= 0f)
            {
                m_fadeSpeed = 0f;
                m_bgmSource.Stop();
            }
        }

        //BGMをループ再生
        public void PlayBGM(string _name)
        {
            m_fadeSpeed = 0f;
            m_bgmSource.volume = 1f;
            m_bgmSource.clip = LoadClip(_name);
            m_bgmSource.Play();
        }

        //BGMを指定秒数でフェードアウトして停止
        public void StopBGM(float _time)
        {
            m_fadeSpeed = m_bgmSource.volume / _time;
        }

        //SEを一回再生
        public void PlaySe(string _name)
        {
            m_seSource.PlayOneShot(LoadClip(_name));
        }

        //ジングルを一回再生
        public void PlayJingle(string _name)
        {
            m_jingleSource.clip = LoadClip(_name);
            m_jingleSource.Play();
        }

        private AudioClip LoadClip(string _name)
        {
            return Resources.Load<AudioClip>("Sound/" + _name);
        }
    }
}
