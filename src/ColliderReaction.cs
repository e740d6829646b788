/*
 * Enables or disables m_Collider, matching m_TargetState, when the reaction fires.
 */
using UnityEngine;

public class ColliderReaction : Reaction
{
    #region Variables
    [SerializeField] private Collider m_Collider;
    [SerializeField] private bool m_TargetState;
    #endregion


    protected override void React()
    {
        m_Collider.enabled = m_TargetState;
    }


}
