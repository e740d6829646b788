/*
 * Holds player settings behind a static Instance. The language comes from the system language in
 * Awake and is switched by ChangeLanguaje. Camera sensitivity is stored in PlayerPrefs. Awake must
 * run before other scripts read Instance, and Start copies the stored sensitivity into the
 * settings slider.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Languaje
{
    English,
    Spanish
}

public class PersistentPreferences : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Assigned in every Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    private static PersistentPreferences instance;

    /// <summary>
    /// Stays English, the enum's default value, when the system language is neither Spanish nor
    /// English.
    /// </summary>
    private Languaje currentLanguaje;

    [SerializeField] private GameObject m_ConfiguratioPanel;
    [SerializeField] private Slider m_CameraSensibilitySlider;
    #endregion
    #region getters and setters
    public static PersistentPreferences Instance { get => instance; set => instance = value; }
    public Languaje CurrentLanguaje { get => currentLanguaje; set => currentLanguaje = value; }

    public float m_CameraSensibility
    {
        get
        {
            // Read from PlayerPrefs on every access; Player's RotateCamera reads it twice per
            // physics step.
            return PlayerPrefs.GetFloat("CameraSensibility");
        }
        set
        {
            PlayerPrefs.SetFloat("CameraSensibility", value);
        }
    }
    #endregion
    private void Awake()
    {
        Instance = this;

        if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            CurrentLanguaje = Languaje.Spanish;
        }

        if (Application.systemLanguage == SystemLanguage.English)
        {
            CurrentLanguaje = Languaje.English;
        }

        if (!PlayerPrefs.HasKey("CameraSensibility"))
        {
            // A missing key would read as 0 and cancel all camera rotation, so the first run
            // stores 1.
            m_CameraSensibility = 1;
        }
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        GetPreferences();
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
    public void ShowPrefenrecesPanel()
    {
        m_ConfiguratioPanel.SetActive(true);
    }

    public void GetPreferences()
    {
        m_CameraSensibilitySlider.value = m_CameraSensibility;
    }

    public void ChangeLanguaje()
    {
        if (CurrentLanguaje == Languaje.English)
        {
            CurrentLanguaje = Languaje.Spanish;           
        }
        else if (CurrentLanguaje == Languaje.Spanish)
        {
            CurrentLanguaje = Languaje.English;
        }

        // After the switch, calls the public Start of every DianmicText in the loaded scenes.
        foreach (var item in FindObjectsOfType<DianmicText>())
        {
            item.Start();
        }
    }
    #endregion




}
