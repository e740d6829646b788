/*
 * Plays an animation when fired, either setting the trigger m_NameTrigger or, for any other type,
 * setting the bool boolName.
 */
using UnityEngine;

public class AnimationReaction : Reaction
{
    #region Variables
    public Animator m_Animator;
    public string m_NameTrigger;
    public int type;
    public string boolName;
    public bool stateToChangeBool;
    #endregion

    protected override void Init()
    {

    }

    protected override void React()
    {
        // Only 0 selects the trigger; every other value sets the bool.
        if (type == 0)
        {
            m_Animator.SetTrigger(m_NameTrigger);
        }
        else
        {
            m_Animator.SetBool(boolName,stateToChangeBool);
        }
    }

    #region Methods
    #endregion
}
