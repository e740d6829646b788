/*
 * Swaps one object for another while the player stands in this trigger, but only when the current
 * object's mesh is not being rendered, so the swap is never seen. Swaps can be chained: with
 * m_needSatisfied set, this instance waits until that one has finished. Each instance swaps at
 * most once, since hasFinished is never cleared here.
 */
using UnityEngine;

public class HideOnNoRendering : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CurrentObject;
    [SerializeField]
    private GameObject m_TargetObject;
    [SerializeField]
    private HideOnNoRendering m_needSatisfied;


    public bool hasFinished;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // isVisible is true while any camera renders the mesh, which in the editor includes
            // the scene view camera.
            if (!m_CurrentObject.GetComponent<MeshRenderer>().isVisible)
            {
                Dissapear();
            }
        }
    }

    private void Update()
    {
    }
     
    private void LateUpdate()
    {

    }

    public void Dissapear()
    {
        if (hasFinished)
        {
            return;
        }

        // This is Unity's object null check, so an unset or destroyed prerequisite counts as no
        // prerequisite.
        if (!m_needSatisfied)
        {
            m_CurrentObject.SetActive(false);

            if (m_TargetObject)
            {
                m_TargetObject.SetActive(true);
            }
            hasFinished = true;
        }
        else
        {
            // If the prerequisite has not finished, nothing happens now, and later OnTriggerStay
            // calls retry.
            if (m_needSatisfied.hasFinished)
            {
                m_CurrentObject.SetActive(false);

                if (m_TargetObject)
                {
                    m_TargetObject.SetActive(true);
                }
                hasFinished = true;
            }
        }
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
