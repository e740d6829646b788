/*
 * Activates or deactivates m_object, matching m_TargetState, when the reaction fires.
 */
using UnityEngine;

public class GameObjectReaction : Reaction
{
    #region Variables
    public GameObject m_object;
    public bool m_TargetState;
    #endregion

    protected override void React()
    {
        m_object.SetActive(m_TargetState);
    }
}
