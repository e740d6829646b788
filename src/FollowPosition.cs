/*
 * Keeps this object at a fixed offset from a target. The offset is captured once in Awake and
 * reapplied each frame in Update.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour
{
    public Transform m_TargetTransfor;

    private Vector3 offset;

    private void Awake()
    {
        // Fixed at load, so if other code moves this object later, the next Update overwrites that
        // move.
        offset = transform.position - m_TargetTransfor.position;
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

    private void Update()
    {
        transform.position = m_TargetTransfor.position + offset;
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
