/*
 * Shows a Unity Ads video at the end of a round, but only once adTime seconds have been counted
 * and more than two rounds have ended since the last ad. The CountTime coroutine raises
 * elapsedTime once per second. Each switch to GameState.End adds a death and checks both limits.
 * When an ad is actually shown, ResetCounter clears the counts and starts the timer again. Ad
 * removal drops both G.i subscriptions and destroys the object.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class AdBannerController : MonoBehaviour {
	
	/// <summary>
	/// Stays true until an ad is really shown, so an End that finds no ad ready leaves the ad
	/// waiting for the next End.
	/// </summary>
	public bool showVid;
    public int adTime = 50;
    private int numDeaths;
    public int elapsedTime;
    private GameState currentState;

    private static AdBannerController _instance = null;
    private void Awake() {
        G.i.OnStateChange += HandleOnStateChange;
        G.i.OnRemoveAds += HandleOnRemoveAds;
    }

    private void HandleOnRemoveAds()
    {
        G.i.OnStateChange -= HandleOnStateChange;
        G.i.OnRemoveAds -= HandleOnRemoveAds;
        Destroy(gameObject);
            
    }

    /// <summary>
    /// Sets showVid here only if the deaths were already past two when time ran out; otherwise the
    /// check is made in HandleOnStateChange.
    /// </summary>
    public IEnumerator CountTime() {
        while (elapsedTime < adTime) {
            yield return StartCoroutine(Auto.Wait(1));
            elapsedTime++;
        }
        if (numDeaths > 2) {
            showVid = true;
        }
    }

    private void ResetCounter() {
        showVid = false;
        elapsedTime = 0;
        numDeaths = 0;
        // Stopping the old timer first keeps two CountTime loops from both raising elapsedTime,
        // which would reach adTime twice as fast.
        StopAllCoroutines();
        StartCoroutine(CountTime());
    }
	
	// Use this for initialization
	void Start () {
        if (Advertisement.isSupported) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        StartCoroutine(CountTime());
    }

    private void OnBannerClicked()
    {
        Debug.Log("Clicked!\n");
    }
    private void OnBannerLoaded()
    {
    }

    private void HandleOnStateChange(GameState nextState)
    {
        if (nextState == GameState.End) {
            numDeaths++;
            // With adTime 50: 50 seconds counted plus a third End gives numDeaths 3 > 2, so
            // showVid turns on.
            if (elapsedTime >= adTime && numDeaths > 2) {
                showVid = true;
            }
            if (showVid && Advertisement.IsReady()) {
                print(Advertisement.IsReady());
                Advertisement.Show();
                ResetCounter();
            }
        }
        currentState = nextState;
    }

    public void DisableAdBanner()
    {
    }

    public static AdBannerController instance
    {
        get
        {
            // Unity's bool test also treats a destroyed component as missing, so a new search runs
            // in that case.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(AdBannerController)) as AdBannerController;
            }

            return _instance;
        }
    }

    void OnApplicationQuit()
    {
        _instance = null;
    }
}
