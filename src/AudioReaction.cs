/*
 * Plays a sound after the reaction's delay, using an assigned AudioSource or one created during
 * init.
 */
using UnityEngine;

public class AudioReaction : Reaction
{
    #region Variables
    [SerializeField] private AudioClip m_Clip;
    public AudioSource m_Source;
    #endregion

    protected override void Init()
    {
        // An assigned source keeps its own clip; m_Clip is only applied to a source created here.
        if (!m_Source)
        {
            m_Source = transform.gameObject.AddComponent<AudioSource>();
            m_Source.clip = m_Clip;
        }

    }

    protected override void React()
    {
        m_Source.Play();
    }
}
