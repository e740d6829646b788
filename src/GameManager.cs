/*
 * Holds the scene references for the game-over flow and drives recovery from it. Continue reverses
 * what MomoKiller sets when it touches the player: the camera's clip distance, the sounds, the
 * animation and the game-over panel. It also switches interstitials back to the normal ad unit.
 * ShowAd shows an interstitial. When none is loaded, it instead shows a localized red loading
 * message and requests one. The ad script's loaded handler then calls Loaded, which turns the
 * message into a green ready note.
 */
using Cinemachine;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so the killer and the ad callbacks reach
    /// whichever manager woke last.
    /// </summary>
    public static GameManager instance;

    [SerializeField]
    private FrontRaycastObject m_frontRaycastObject;
    [SerializeField]
    private Text m_ShowLoadingAd;

    public MomoKiller momoKiller;
    public MomoPresense momoPresense;
    public CinemachineVirtualCamera mainCamera;

    private void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
        m_ShowLoadingAd.text = string.Empty;
    }

    void FixedUpdate()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The Jump button enters the same recovery path that the ad flow uses.
        if(Input.GetButtonDown("Jump"))
        {
            Continue();
        }
    }

    private void LateUpdate()
    {
        
    }

    private void OnApplicationQuit()
    {
        
    }

    private void OnDisable()
    {
        
    }

    private void OnDestroy()
    {
        
    }

    public void Continue()
    {
        // Restores the far clip plane that MomoKiller drops to 2 on contact.
        mainCamera.m_Lens.FarClipPlane = 30;
        momoPresense.m_MomoPresenseSource.Stop();
        momoKiller.m_GameOver.SetActive(false);
        momoKiller.GetComponent<AudioSource>().Stop();
        momoKiller.GetComponent<Animator>().enabled = false;
        momoKiller.gameObject.SetActive(false);
        // ChangeAdUnity destroys the pending continue-ad interstitial and requests one for the
        // normal unit.
        GoogleMobileAdsDemoScript.Instance.ChangeAdUnity(GoogleMobileAdsDemoScript.instance.adUnitNormal);
    }

    public void ShowAd()
    {
        // Read before the show, which clears it, so only a missing ad falls into the reload branch
        // below and a shown ad is not destroyed.
        bool isLoaded = GoogleMobileAdsDemoScript.instance.interstitial.IsLoaded();
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        
        if (!isLoaded)
        {
            m_ShowLoadingAd.color = Color.red;
            m_ShowLoadingAd.text = PersistentPreferences.Instance.CurrentLanguaje == Languaje.English ? "Loading image...." : "Cargando imagen....";
            // When this request loads, HandleInterstitialLoaded calls Loaded, which replaces the
            // red message.
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
        }
    }

    public void Loaded()
    {
        m_ShowLoadingAd.color = Color.green;
        m_ShowLoadingAd.text = PersistentPreferences.Instance.CurrentLanguaje == Languaje.English ? "Ready!" : "¡Listo!.";
    }
}
