/*
 * Periodically stages an appearance of m_Momo. A looping coroutine started in Start waits a random
 * time, then plays m_MomoPresenseSource and fades it up to maxVolumen. It shows m_Momo at the
 * spawn point for m_timeToStay seconds, then fades the sound to silence and hides m_Momo before
 * waiting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomoPresense : MonoBehaviour
{
    #region Variables
    public AudioSource m_MomoPresenseSource;
    [SerializeField] private GameObject m_Momo;
    [SerializeField] private Transform m_SpawnMomoPosition;

    [SerializeField] private int m_MinRandomTime = 60;
    [SerializeField] private int m_MaxRandomTime = 400;
    [SerializeField] private float m_timeToStay = 15;
    [SerializeField] private float m_DurationLerp = 2;
    [SerializeField] private float maxVolumen = 0.8f;
    #endregion
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {

        StartCoroutine(Presense());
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
    private IEnumerator Presense()
    {
        while (true)
        {
            // Integer Range excludes the maximum, so with the defaults the wait is 60 to 399 whole
            // seconds.
            int wait = UnityEngine.Random.Range(m_MinRandomTime, m_MaxRandomTime);
            yield return new WaitForSeconds(wait);

            Debug.Log("PResense");
            m_MomoPresenseSource.Play();
            float currentduration = 0;
            while (m_MomoPresenseSource.volume < maxVolumen)
            {
               
                // Each frame lerps from the current volume, so the rise eases out; once
                // currentduration reaches m_DurationLerp (2 seconds by default) the fraction is 1,
                // the volume becomes maxVolumen and the loop ends.
                m_MomoPresenseSource.volume = Mathf.Lerp(m_MomoPresenseSource.volume, maxVolumen, currentduration / m_DurationLerp);
                currentduration += Time.deltaTime;
                yield return null;
            }

            m_Momo.SetActive(true);
            m_Momo.transform.SetPositionAndRotation(m_SpawnMomoPosition.position, m_SpawnMomoPosition.rotation);

            yield return new WaitForSeconds(m_timeToStay);

            currentduration = 0;
            // Same fade downward; a fraction of 1 gives exactly 0, and the assignment after the
            // loop forces 0 as well.
            while (m_MomoPresenseSource.volume > 0)
            {
               
                m_MomoPresenseSource.volume = Mathf.Lerp(m_MomoPresenseSource.volume, 0, currentduration / m_DurationLerp);
                currentduration += Time.deltaTime;
              
                yield return null;
            }
            m_MomoPresenseSource.volume = 0;
            m_Momo.SetActive(false);
        }
    }
  
    #endregion


}
