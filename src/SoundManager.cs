/*
 * Exposes a shared AudioSource for prop sounds through an instance found on first access; Mouse
 * plays its sound on it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource propsAudioSource;

    #region singleton
    private static SoundManager _instance;

    public static SoundManager Instance {
        get {
            if(_instance == null) {
                _instance = GameObject.FindObjectOfType<SoundManager>();
            }
            return _instance;
        }
    }
    #endregion
}
