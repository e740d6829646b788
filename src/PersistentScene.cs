/*
 * Loads scenes behind a fade and shows interstitial ads on a timer; other scripts reach it through
 * a static Instance set in Awake. Start loads m_DefaultScene and starts the ad loop.
 * LoadLevelAsync clears any pause and then runs LoadLevelIE, which fades m_ImageToFade to
 * m_EndColor, loads the scene, and fades back to m_StartingColor before hiding the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PersistentScene : MonoBehaviour
{
    #region Variables
    static PersistentScene m_PersistentScene;
    [SerializeField] private string m_DefaultScene;
    [SerializeField] private GameObject m_Panel;
    [SerializeField] private GameObject m_LoadingText;
    [SerializeField] private Image m_ImageToFade;
    [SerializeField] private Color m_StartingColor;
    [SerializeField] private Color m_EndColor;
    [SerializeField] private float m_TimeLerping = 2;

    [SerializeField] private int minAdShow = 60;
    [SerializeField] private int maxAdShow = 200;


    #endregion

    #region getters and setters
    public static PersistentScene Instance { get => m_PersistentScene; set => m_PersistentScene = value; }
    #endregion
    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        LoadLevelAsync(m_DefaultScene);
        StartCoroutine(ShowAd());
    }

    private void FixedUpdate()
    {
    }

    private void Update()
    {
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

    #region Methods

    private IEnumerator ShowAd()
    {

        while (true)
        {
      
            // Requests the next interstitial before the wait so it can load meanwhile; the wait is
            // 60 to 199 whole seconds by default, because integer Range excludes the maximum.
            GoogleMobileAdsDemoScript.instance.RequestInterstitial();
            int wait = UnityEngine.Random.Range(minAdShow, maxAdShow);
            yield return new WaitForSeconds(wait);
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        }
    }

    public void LoadLevelAsync(string levelName)
    {
        // Undoes LevelManager.Pause, since a near-zero time scale would stall the deltaTime-driven
        // fade and leave audio muted in the next scene.
        AudioListener.pause = false;
        Time.timeScale = 1;

        // When returning to MainMenu, an interstitial that has already loaded is shown before the
        // fade starts.
        if (levelName == "MainMenu" && GoogleMobileAdsDemoScript.instance.isAdLoaded == true)
        {
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        }

        GoogleMobileAdsDemoScript.Instance.ChangeAdUnity(GoogleMobileAdsDemoScript.instance.adUnitNormal);
        StartCoroutine(LoadLevelIE(levelName));       
    }

    IEnumerator LoadLevelIE(string levelName)
    {
        m_Panel.SetActive(true);
        float currentTime = 0;
        while (m_ImageToFade.color != m_EndColor)
        {
            // currentTime grows by deltaTime / m_TimeLerping and reaches 1 after m_TimeLerping
            // seconds (2 by default); Lerp then returns the target and the loop ends.
            m_ImageToFade.color = Color.Lerp(m_ImageToFade.color, m_EndColor, currentTime);
            currentTime += Time.deltaTime / m_TimeLerping;
            yield return null;
        }

        m_LoadingText.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);

        // Polls each frame until the new scene has loaded; progress is only logged.
        while (!async.isDone)
        {
            Debug.Log(async.progress);
            yield return null;
        }
        m_LoadingText.SetActive(false);


        currentTime = 0;
        while (m_ImageToFade.color != m_StartingColor)
        {
            m_ImageToFade.color = Color.Lerp(m_ImageToFade.color, m_StartingColor, currentTime);
            currentTime += Time.deltaTime / m_TimeLerping;
            yield return null;
        }

        m_Panel.SetActive(false);
    }
    #endregion


}
