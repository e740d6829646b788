/*
 * After waiting m_OffsetTime seconds, eases an audio source's pitch toward m_TargetPitch. It stops
 * for good once the pitch matches exactly.
 */
using UnityEngine;

public class SimpleLerp : MonoBehaviour
{
    [SerializeField]
    private AudioSource m_Soure;
    [SerializeField]
    private float m_TargetPitch = 0.8f;
    [SerializeField]
    private float m_TimeLerping = 3f;
    [SerializeField]
    private float m_OffsetTime = 2f;

    private float m_CurrentLerp;
    private float m_CurrentOffset;
    private bool m_WasLerped;

    // Update is called once per frame
    void Update()
    {
        if (m_WasLerped)
        {
            return;
        }

        m_CurrentOffset += Time.deltaTime;

        if (m_CurrentOffset >= m_OffsetTime)
        {
            // Each frame lerps from the current pitch while t grows by deltaTime / m_TimeLerping,
            // which is 1/180 at 60 fps with 3 s. Once t reaches 1, Lerp clamps, the pitch equals
            // the target and the check below ends the ease.
            m_Soure.pitch = Mathf.Lerp(m_Soure.pitch, m_TargetPitch, m_CurrentLerp);
            m_CurrentLerp += Time.deltaTime / m_TimeLerping;
        }


        if (m_Soure.pitch == m_TargetPitch)
        {
            m_WasLerped = true;
        }
    }
}
