/*
 * Keeps one sound-effect player alive across scenes and plays the clip chosen by a SoundType
 * value, skipping playback when the sound setting is off.
 */
using UnityEngine;

/// <summary>
/// 効果音を管理するクラス
/// </summary>
public class SoundManager : MonoBehaviour {
    [SerializeField] AudioClip[] audioClips;             // 効果音
    public static SoundManager instance;                 // オブジェクト参照用
    private static AudioSource audioSource;              // 再生用のAudioSource

    private void Awake() {
        if (instance == null) instance = this;
        else if (instance != this) { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);

        InitManager();
    }

    /// <summary>音を再生する</summary>
    public static void PlaySound(SoundType soundType) {
        // 設定を参照して鳴らすかどうか決める
        if (!GameManager.Settings.Sound) return;

        // The enum value is the index; ButtonTap picks audioClips[1], so the array needs a clip
        // for every SoundType.
        audioSource.clip = instance.audioClips[(int)soundType];
        audioSource.Play();
    }

    /// <summary>初期化処理</summary>
    private void InitManager() {
        audioSource = GetComponent<AudioSource>();
    }
}
