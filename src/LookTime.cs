/*
 * Fires its reaction collection once, after a ray from m_RaycastOrigin has rested on this object's
 * collider for m_TimeWachingToReact seconds of physics time. The ray only reaches
 * m_DistanceToStartCount.
 */
using UnityEngine;

public class LookTime : MonoBehaviour
{
    [SerializeField]
    private ReactionCollection m_ReactionCollection;
    [SerializeField]
    private float m_TimeWachingToReact = 3f;
    [SerializeField]
    private float m_DistanceToStartCount = 1;

    [SerializeField]
    private Transform m_RaycastOrigin;

    private float currentTime;
    private bool m_WasActivate;

    private RaycastHit hit;

    void Awake()
    {
    }

    private void OnEnable()
    {
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (m_WasActivate)
        {
            return;
        }

        // When the ray hits nothing, the count resets. When it hits some other collider, the count
        // only pauses.
        if(Physics.Raycast (m_RaycastOrigin.position, m_RaycastOrigin.transform.TransformDirection(Vector3.forward), out hit, m_DistanceToStartCount))
        {
            if(hit.collider == this.GetComponent<Collider>())
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step
                // and the default 3 s, the reaction fires after about 150 steps on target.
                currentTime += Time.deltaTime;
                if (currentTime >= m_TimeWachingToReact)
                {
                    m_ReactionCollection.React();
                    // Makes the reaction one-shot, since nothing here clears the flag.
                    m_WasActivate = true;
                }
            }
        }
        else
        {
            currentTime = 0;
        }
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
}
