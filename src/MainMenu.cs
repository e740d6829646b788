/*
 * Exposes main-menu actions for UI buttons: opening a URL, loading a scene through
 * PersistentScene, quitting, and showing the shared settings panel.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    #region Variables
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
    public void OpenLink(string url)
    {
        Application.OpenURL(url);
    }

    public void LoadLevel(string name)
    {
        PersistentScene.Instance.LoadLevelAsync(name);
    }

    public void Exit()
    {
        // Application.Quit does nothing in the editor and ends only a built player.
        Application.Quit();
    }

    public void ShowConfiguration()
    {
        PersistentPreferences.Instance.ShowPrefenrecesPanel();
    }
    #endregion

 
}
