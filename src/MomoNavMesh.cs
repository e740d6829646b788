/*
 * Sends a NavMesh agent to a fixed target position once, at Start. It turns the body itself toward
 * the agent's velocity, because the agent's own rotation is switched off in Awake.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.AI;

public class MomoNavMesh : MonoBehaviour
{
    [SerializeField]
    private Transform m_TargetPosition;
    [SerializeField]
    private NavMeshAgent nav;
    public int m_lerpRotation = 2;

    private void Awake()
    {
        nav.updateRotation = false;
    }

    private void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
        nav.destination = m_TargetPosition.position;
    }

    void FixedUpdate()
    {
        // A still agent has no direction to look along, so the body keeps its last facing.
        if (nav.velocity == Vector3.zero)
        {
            return;
        }
        Quaternion wantedRotation = Quaternion.LookRotation(nav.velocity);
        // Time.deltaTime here is the fixed step. With m_lerpRotation 2 and a 0.02 s step, each
        // step covers 4% of the remaining angle, so the turn slows as it closes in.
        transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, Time.deltaTime * m_lerpRotation);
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
