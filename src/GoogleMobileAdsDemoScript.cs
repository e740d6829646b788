using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

/// <summary>
/// Scene-wide ad holder for banner, interstitial and rewarded video; the first instance wins and
/// later copies destroy their GameObject.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    private BannerView bannerView;
    public InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    public bool isAdLoaded;
    public bool rewarded;
    public Image indicator;

    private bool opened;
    private bool leftApplication;

    public string currentUnityId = "ca-app-pub-0000000000000000/0000000000";
    public string adUnitConitnue = "ca-app-pub-0000000000000000/1111111111";
    public string adUnitNormal = "ca-app-pub-0000000000000000/0000000000";

    public static GoogleMobileAdsDemoScript instance = null;
    public string bannerId = string.Empty;

    public static GoogleMobileAdsDemoScript Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Resumes play every frame while an interstitial is open and its click took the player out of
    /// the app.
    /// </summary>
    private void Update()
    {
        if (opened && leftApplication)
        {
            GameManager.instance.Continue();
        }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    public void Start()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddKeyword("game")
            .SetBirthday(new System.DateTime(1999, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .AddExtra("max_ad_content_rating", "PG")
            .Build();
    }

    public void RequestInterstitial()
    {
        indicator.color = Color.red;
        // Both flags reset here so a new ad does not inherit the previous ad's open or left-app
        // state.
        opened = false;
        leftApplication = false;
        // Create an interstitial.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Uses whatever unit ChangeAdUnity last set, so the continue and normal flows load
        // different units.
        interstitial = new InterstitialAd(currentUnityId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(CreateAdRequest());
    }

    public void ShowInterstitial()
    {
        // Throws if RequestInterstitial has never run, as interstitial is still null.
        if (interstitial.IsLoaded())
        {
            isAdLoaded = false;
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
        }
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            isAdLoaded = false;
        }
        else
        {
            print("Reward based video ad is not ready yet");
        }
    }

    public void RequestRewardBasedVideo()
    {
        // The rewarded video loads from the current interstitial unit id, not a separate one.
        rewardBasedVideo.LoadAd(CreateAdRequest(), currentUnityId);
    }

    public void RequestBanner()
    {
        // The previous view is destroyed first, so a retry after a failed load leaves no view behind.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        bannerView.LoadAd(CreateAdRequest());
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    /// <summary>
    /// Changing the unit always discards the current interstitial and loads a new one.
    /// </summary>
    public void ChangeAdUnity(string unit)
    {
        currentUnityId = unit;
        RequestInterstitial();
    }

    #region AdEvents

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failed banner load retries at once, with no delay or retry limit.
        RequestBanner();
     }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
       
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("rewarded");
    }
    #endregion

    #region Interstitial


    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        // Turns the indicator green and tells GameManager to show the ready text.
        isAdLoaded = true;
        indicator.color = Color.green;
        GameManager.instance.Loaded();
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isAdLoaded = false;
        // A failed load retries immediately, so a persistent failure keeps requesting without
        // pause.
        RequestInterstitial();
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        opened = true;
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        isAdLoaded = false;
        // Play resumes only if the player both opened the ad and left the app through it; simply
        // closing the ad does not continue.
        if (opened && leftApplication)
        {
            GameManager.instance.Continue();
        }
        // A new interstitial is requested after every close, so one is usually waiting.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
        leftApplication = true;
    }
    #endregion

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        isAdLoaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isAdLoaded = false;
        // A failed rewarded load retries immediately, without limit.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        isAdLoaded = false;
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Only reward types "Recompensa1Vida" and "Dinero" change saved data; any other type still
    /// sets rewarded.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        switch (args.Type)
        {
            case "Recompensa1Vida":
                // Going through a string turns the double amount into an int; a fractional amount
                // would make int.Parse throw.
                int amount = int.Parse(string.Empty + args.Amount);
                // Lives are overwritten with the amount rather than added, and remaining life
                // resets to 100.
                PlayerPrefs.SetInt("Vidas", amount);
                PlayerPrefs.SetInt("VidaRestante", 100);
                break;
            case "Dinero":
                // Coins always rise by a fixed 250, whatever amount the reward carries.
                PlayerPrefs.SetInt("Monedas", PlayerPrefs.GetInt("Monedas") + 250);
                break;
            default:
                break;
        }
        rewarded = true;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {

    }
}
