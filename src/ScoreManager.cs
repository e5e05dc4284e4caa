using UnityEngine;

/// <summary>
/// Singleton, accessed through ScoreManager.instance; at game end compares the bounces with the best
/// score kept in PlayerPrefs, keeps a new best and raises OnHighScore.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public delegate void HighScore(bool isNewScore, int newScore);
    public event HighScore OnHighScore;

    private static ScoreManager _instance;

    private void Awake()
    {
        G.i.OnStateChange += HandleOnStateChange;
    }

    private void HandleOnStateChange(GameState nextState)
    {
        if (nextState != GameState.End)
            return;
        int score = G.i.numBounces;
        bool isNewScore = score > PlayerPrefs.GetInt("HighScore", 0);
        if (isNewScore)
            PlayerPrefs.SetInt("HighScore", score);
        if (OnHighScore != null)
            OnHighScore(isNewScore, score);
    }

    public static ScoreManager instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
            return _instance;
        }
    }
}
