/*
 * Plays the congratulation sound 0.2 seconds after being enabled and after each new high score,
 * activating itself first when inactive.
 */
using UnityEngine;

public class PlaySoundOnHighScore : MonoBehaviour
{
    public AudioSource congrationSnd;

    private void Awake()
    {
        // Subscribing in Awake keeps the handler running while the object is inactive.
        ScoreManager.instance.OnHighScore += this.HandleOnHighScore;
    }

    private void OnEnable()
    {
        this.StartCoroutine(Auto.Wait(0.2f, () => AudioManager.instance.PlayAudio(this.congrationSnd)));
    }

    private void HandleOnHighScore(bool isNewScore, int newScore)
    {
        // Activating fires OnEnable, which plays the sound for a newly shown object.
        if (isNewScore && !this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
            return;
        }
        if (!isNewScore)
            return;
        // An object that is already active only replays the sound.
        this.StartCoroutine(Auto.Wait(0.2f, () => AudioManager.instance.PlayAudio(this.congrationSnd)));
    }

    private void Update()
    {
    }
}
