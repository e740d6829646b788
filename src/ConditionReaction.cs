/*
 * Sets a Condition's m_Satisfied to m_TargetState, so later ConditionCollection checks pass or
 * fail accordingly.
 */
using UnityEngine;

public class ConditionReaction : Reaction
{
    #region Variables
    public Condition m_Condition;
    public bool m_TargetState;
    #endregion

    protected override void React()
    {
        m_Condition.m_Satisfied = m_TargetState;
    }

    #region Methods
    #endregion
}
