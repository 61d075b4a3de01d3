/*
 * Wraps IronSource ad calls in a scene-persistent singleton. Awake claims the shared instance and
 * tries an interstitial at once, and other scripts ask for rewarded videos every time or every Nth
 * request, or schedule repeating interstitials.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

    private int m_AdCount;

    #region singleton
    private static AdManager _instance;

    public static AdManager Instance {
        get {
            if(_instance == null) {
                _instance = GameObject.FindObjectOfType<AdManager>();
            }
            return _instance;
        }
    }

    private void Awake() {
        if (!_instance) {
            _instance = this;
        }
        else {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        ShowInterstitialAd();
    }
    #endregion
    // Use this for initialization
    void Start () {
		
	}

    public void ShowRewardedVideoAd(int adFrequency) {
        m_AdCount++;
        // The ad shows only on every adFrequency-th call: with 3, calls 3, 6 and 9 pass. An
        // adFrequency of 0 makes the modulo throw DivideByZeroException.
        if (m_AdCount % adFrequency == 0) {
            if (IronSource.Agent.isRewardedVideoAvailable()) {
                IronSource.Agent.showRewardedVideo();
            }
        }
    }

    public void ShowRewardedVideoAd() {
        if (IronSource.Agent.isRewardedVideoAvailable()) {
            IronSource.Agent.showRewardedVideo();
        }
    }

    public void InvokeInterstitialAd(float invokeTime) {
        // The method is invoked by name, first after invokeTime seconds and then every invokeTime
        // seconds.
        InvokeRepeating("ShowInterstitialAd", invokeTime, invokeTime);
    }

    public void ShowInterstitialAd() {

        if (IronSource.Agent.isInterstitialReady()) {
            IronSource.Agent.showInterstitial();
        }
        // The next interstitial is requested whether or not one was shown.
        IronSource.Agent.loadInterstitial();
    }
}
