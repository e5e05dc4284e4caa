/*
 * Shows or hides its GameObject when ScoreManager reports a high-score result. With shouldDisable
 * false it shows on a new high score and hides otherwise; with shouldDisable true it does the
 * reverse.
 */
using UnityEngine;

public class EnableOrDisableOnHighScore : MonoBehaviour
{
    public bool shouldDisable;
    public float delay;
    public bool disableAtStart = true;

    /// <summary>
    /// Subscribing before deactivating keeps the handler firing while the object is inactive, so a
    /// result can turn it back on.
    /// </summary>
    private void Awake()
    {
        ScoreManager.instance.OnHighScore += this.HandleOnHighScore;
        if (!this.disableAtStart)
            return;
        this.gameObject.SetActive(false);
    }

    private void HandleOnHighScore(bool isNewScore, int newScore)
    {
        if (isNewScore)
        {
            if (this.shouldDisable)
            {
                MonoBehaviour.print("DISABLING THING");
                this.gameObject.SetActive(false);
            }
            else
            {
                if (this.shouldDisable)
                    return;
                this.gameObject.SetActive(true);
            }
        }
        else
        {
            if (isNewScore)
                return;
            if (this.shouldDisable)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                if (this.shouldDisable)
                    return;
                this.gameObject.SetActive(false);
            }
        }
    }
}
