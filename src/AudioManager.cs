using UnityEngine;

/// <summary>
/// Singleton, accessed through AudioManager.instance; plays the game's sounds and holds the shared
/// ones.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource g1Death;

    private static AudioManager _instance;

    public void PlayAudio(AudioSource source)
    {
        source.Play();
    }

    public static AudioManager instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            return _instance;
        }
    }
}
