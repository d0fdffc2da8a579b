/*
 * Shows interstitial ads through HZInterstitialAd and pauses the game around them. The display
 * listener stops time and mutes audio when an ad shows, then restores both and fetches the next ad
 * when it hides. A countdown in t runs on unscaled time and turns canShow true once it passes
 * zero. Other scripts check canShow before calling ShowNow, which restarts the countdown.
 */
using UnityEngine;
using Heyzap;

public class GBNHZshow : MonoBehaviour {
    
    public static GBNHZshow Instance
    {
        get
        {
            if(_instance == null)
            {
                // The instance is found once in the scene and cached. If none exists it stays
                // null, and the search repeats on each access.
                _instance =  GameObject.FindObjectOfType<GBNHZshow>();
            }
            return _instance;
        }
    }
    private static GBNHZshow _instance;
    public bool canShow;
    public float t;
    private bool isPause;

    public bool showOnEnable = true;
    public float loadtime = 1f;
    public float updatetime = 120f;
    
    // Use this for initialization
    void Awake () {
    // Only the show and hide states change anything; the other states are matched and ignored.
    HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if(adState.Equals("show"))
            {
                PauseOn();
            }
            if(adState.Equals("hide"))
            {
                PauseOff();
                // Fetching as the ad closes queues the next one, so IsAvailable can be true on the
                // next ShowNow.
                HZInterstitialAd.Fetch();
            }
            if(adState.Equals("click"))
            {}
            if(adState.Equals("failed"))
            {
            }
            if(adState.Equals("available"))
            {}
            if(adState.Equals("fetch_failed"))
            {
            }
            if(adState.Equals("audio_starting"))
            {
            }
            if(adState.Equals("audio_finished"))
            {
            }
    };
    HZInterstitialAd.SetDisplayListener(listener);
}

    void OnEnable(){
        if(showOnEnable){
            ShowNow();
        }
        HZInterstitialAd.Fetch();
    }

    void PauseOn()
    {
        // If time was already stopped before the ad, PauseOff sets it back to 0 instead of
        // resuming at 1.
        if(Time.timeScale == 0)
        {
            isPause = true;
        }
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }
    void PauseOff()
    {
        Time.timeScale = 1;
        if(isPause)
        {
            Time.timeScale = 0;
            isPause = false;
        }
        AudioListener.volume = 1;
    }
    public void Show()
    {
        Debug.Log("Show ADS");
        // This only restarts the countdown, so canShow turns true after loadtime seconds; no ad is
        // shown here.
        t = loadtime;
    }

    /// <summary>
    /// Does nothing when no ad is loaded. A shown ad restarts the countdown at updatetime, and
    /// canShow stays false until it runs out.
    /// </summary>
    public void ShowNow()
    {
        Debug.Log("Show ADS");
        if(HZInterstitialAd.IsAvailable())
        {
            t = updatetime;
            canShow = false;
            HZInterstitialAd.Show();
        }
    }

    // Update is called once per frame
    void Update () {
        t -= Time.unscaledDeltaTime;
        if(t < 0)
        {
            canShow = true;
        }
    }


}
