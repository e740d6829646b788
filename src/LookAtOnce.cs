/*
 * Each time the object is enabled, it turns toward a target over about m_Duration seconds in a
 * coroutine. The target position is read once, at the moment the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtOnce : MonoBehaviour
{
    [SerializeField]
    private Transform m_Target;
    [SerializeField]
    private float m_Duration = 2.0f;

    private float timeCount;

    private void Awake()
    {

    }

    private void OnEnable()
    {
        StartCoroutine(Look());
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

    IEnumerator Look()
    {
        Vector3 relativePos = m_Target.position - transform.position;//pos B - pos A = A->B
        // With Vector3.left as the up hint, the result's up axis leans toward world -X instead of
        // world up.
        Quaternion targetRotation = Quaternion.LookRotation(relativePos, Vector3.left);
        timeCount = 0;
        while (transform.rotation != targetRotation)
        {
            // Each step lerps from the current rotation while t grows from 0 toward 1, so the turn
            // eases out. With m_Duration 2 at 60 fps, t grows by about 0.0083 per frame. Once t
            // reaches 1, Lerp returns the target and the loop ends.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, timeCount);
            timeCount = timeCount + Time.deltaTime / m_Duration;
            yield return null;
        }
    }
}
