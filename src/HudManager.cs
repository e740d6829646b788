/*
 * Drives the interact hand button from FrontRaycastObject's events. While enabled it listens to
 * both events: it shows the button, wired to the Interactable ahead, and hides it when nothing
 * interactable is in front.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudManager : MonoBehaviour
{
    #region Variables
    public Button m_HandIcon;
    public CreateJoystick movementJoy, cameraJoy;
    #endregion


    private void Awake()
    {
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
        // disabled HUD.
        FrontRaycastObject.OnFrontObject += ShowInteractButton;
        FrontRaycastObject.OnNullObject += HideInteractButton;
    }

    private void Start()
    {
        // Hidden at start until the raycast reports an Interactable.
        m_HandIcon.gameObject.SetActive(false);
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
        FrontRaycastObject.OnFrontObject -= ShowInteractButton;
        FrontRaycastObject.OnNullObject -= HideInteractButton;

    }

    private void OnDestroy()
    {
    }

    #region Methods
    private void ShowInteractButton(Interactable interactable)
    {
        // Clearing first leaves a single listener, so a tap calls Interact on the latest object
        // only, not on every object seen before.
        m_HandIcon.onClick.RemoveAllListeners();
        m_HandIcon.onClick.AddListener(delegate {
            interactable.Interact();
        });      
        m_HandIcon.gameObject.SetActive(true) ;

    }
    private void HideInteractButton(Interactable interactable)
    {
        // Drops the listener as well as hiding the button, so a tap can no longer reach the
        // previous Interactable.
        m_HandIcon.onClick.RemoveAllListeners();
        m_HandIcon.gameObject.SetActive(false);
    }

    #endregion

}
