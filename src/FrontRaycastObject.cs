/*
 * Casts a ray forward from m_RaycastOrigin each physics step and reports the Interactable ahead
 * through two static events. OnFrontObject fires only when the Interactable that was hit differs
 * from the cached one. OnNullObject fires on every step where the ray hits nothing or hits an
 * object with no Interactable. HudManager listens to both to show or hide its interact button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrontRaycastObject : MonoBehaviour
{
    #region Variables
    [SerializeField] private float m_DistanceRaycast;
    [SerializeField] private Transform m_RaycastOrigin;

    [SerializeField] private Interactable m_CurrentInteractable;
    /// <summary>
    /// Both events share this signature; OnNullObject is always raised with null.
    /// </summary>
    public delegate void CurrentObject(Interactable interactable = null);
    public static event CurrentObject OnFrontObject;
    public static event CurrentObject OnNullObject;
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
        int layerMask = 0;

        // Inverting 0 sets every bit, so the ray tests all layers.
        layerMask = ~layerMask;

        // TransformDirection turns the origin's local forward into world space, so the ray follows
        // the origin's rotation; anything beyond m_DistanceRaycast counts as nothing.
        if (Physics.Raycast(m_RaycastOrigin.position, m_RaycastOrigin.transform.TransformDirection(Vector3.forward), out RaycastHit hit, m_DistanceRaycast, layerMask))
        {
            if (hit.transform.gameObject.GetComponent<Interactable>())
            {

                // Comparing with the cache keeps OnFrontObject from repeating every step while the
                // same object stays ahead.
                if(m_CurrentInteractable != hit.transform.gameObject.GetComponent<Interactable>())
                {
                    m_CurrentInteractable = hit.transform.gameObject.GetComponent<Interactable>();
                    OnFrontObject(hit.transform.gameObject.GetComponent<Interactable>());
                }                   
            }
            else
            {
                // Clearing the cache lets the same Interactable raise OnFrontObject again when it
                // comes back into view.
                m_CurrentInteractable = null;
                OnNullObject(null);
            }

        }
        else
        {
            m_CurrentInteractable = null;
            OnNullObject(null);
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

}
