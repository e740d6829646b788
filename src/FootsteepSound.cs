/*
 * Plays a footstep sound whenever the object has moved far enough. Start records the position and
 * starts a polling coroutine, which compares the current position with the position of the last
 * step every 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootsteepSound : MonoBehaviour
{
    #region Variables
    [SerializeField] private AudioSource m_FootSpeedSource;
    [SerializeField] private Player m_player;

    private Vector3 m_lastPos;
    [SerializeField] private float m_discanceBetweenSteps = 1;
    #endregion
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        m_lastPos = transform.position;
        StartCoroutine(PlaySteep());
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
    private IEnumerator PlaySteep()
    {
        while (true)
        {
            // Checks five times a second, not every frame; with the default spacing of 1, moving
            // 1.3 units between checks plays one step and moves the reference point.
            yield return new WaitForSeconds(0.2f);
            if (Vector3.Distance(transform.position, m_lastPos) > m_discanceBetweenSteps)
            {
                m_FootSpeedSource.Play();
                // Moves only on a step, so slow movement keeps adding up until it passes the
                // spacing.
                m_lastPos = transform.position;
            }
        }
    }
    #endregion


}
