/*
 * Handles in-level menu actions: scene loads go through PersistentScene, the settings panel opens
 * through PersistentPreferences, and Pause switches between paused and running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    #region Variables
    public GameObject m_PausePanel;
    private bool pause;
    #endregion
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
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
    public void LoadLevel(string levelName)
    {
        PersistentScene.Instance.LoadLevelAsync(levelName);
    }


    public void Pause()
    {

        // The local flag, not the time scale, picks the branch; PersistentScene.LoadLevelAsync
        // resets the time scale and audio but leaves this flag as it is.
        if (!pause)
        {
            m_PausePanel.SetActive(true) ;
            // Close to zero, so scaled time almost stops: a 1 second WaitForSeconds would take
            // about 10000 real seconds.
            Time.timeScale = 0.0001f;
            AudioListener.pause = true;
            pause = true;

        }
        else
        {
            m_PausePanel.SetActive(false);
            Time.timeScale = 1 ;
            AudioListener.pause = false;
            pause = false;
        }
    }

    public void ShowConfiguration()
    {
        PersistentPreferences.Instance.ShowPrefenrecesPanel();
    }

    #endregion


}
