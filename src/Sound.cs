using UnityEngine;

/// <summary>
/// 声音：背景音乐和音效，音效开关存于 EFFECT_ISOPEN
/// </summary>
public class Sound : Singleton<Sound> {
    private AudioSource m_bgSound;
    private AudioSource m_effectSound;

    protected override void Awake() {
        base.Awake();
        m_bgSound = gameObject.AddComponent<AudioSource>();
        m_bgSound.loop = true;
        m_effectSound = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Loops Resources/Sound/name as the music, replacing any music playing.
    /// </summary>
    public void PlayBg(string name) {
        m_bgSound.clip = Resources.Load<AudioClip>("Sound/" + name);
        m_bgSound.Play();
    }

    /// <summary>
    /// Plays Resources/Sound/name once, only while effects are on (the same key UIPause reads).
    /// </summary>
    public void PlayEffect(string name) {
        if(PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) != 1) {
            return;
        }
        m_effectSound.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
    }

    /// <summary>
    /// 1 turns effects on, 0 off.
    /// </summary>
    public void SetEffect(int isOpen) {
        PlayerPrefs.SetInt("EFFECT_ISOPEN", isOpen);
    }
}
