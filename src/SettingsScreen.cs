/*
 * Keeps the music and sound sliders, two audio mixers and the saved volumes in PlayerManager in
 * step. On enable the saved values go to the sliders and to each mixer's exposed "Volume"
 * parameter. Each slider change writes the new value into the player data, applies it to the mixer
 * and saves at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SettingsScreen : MonoBehaviour
{
    [SerializeField] private AudioMixer m_MusicMixer;

    [SerializeField] private AudioMixer m_SoundMixer;

    [SerializeField] private Slider m_MusicSlider;

    [SerializeField] private Slider m_SoundSlider;

    private void OnEnable()
    {
        m_MusicSlider.value = PlayerManager.Instance.playerData.musicVolume;
        m_SoundSlider.value = PlayerManager.Instance.playerData.soundVolume;
        SetMusicVolume(PlayerManager.Instance.playerData.musicVolume);
        SetSoundVolume(PlayerManager.Instance.playerData.soundVolume);
    }

    private void SetSoundVolume(float volume)
    {
        // The slider value reaches the mixer unchanged, so the slider range must match what the
        // mixer's "Volume" parameter expects.
        m_SoundMixer.SetFloat("Volume",volume);
    }

    private void SetMusicVolume(float volume)
    {
        m_MusicMixer.SetFloat("Volume", volume);
    }

    public void OnChangeMusicVolume()
    {
        PlayerManager.Instance.playerData.musicVolume = m_MusicSlider.value;
        SetMusicVolume(m_MusicSlider.value);
        PlayerManager.Instance.SaveData();
    }

    public void OnChangeSoundVolume()
    {
        PlayerManager.Instance.playerData.soundVolume = m_SoundSlider.value;
        SetSoundVolume(m_SoundSlider.value);
        PlayerManager.Instance.SaveData();
    }
}
