/*
 * Gates an interaction on a list of Condition flags and fires a fallback reaction set when one
 * fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionCollection : MonoBehaviour
{
    #region Variables
    public ReactionCollection defaultReactionCollection;
    public List<Condition> conditions = new List<Condition>();

    #endregion

    #region Methods

    public bool CheckAndReact()
    {
        // Stops at the first unsatisfied condition and fires defaultReactionCollection once; an
        // empty list returns true with no reaction.
        for (int i = 0; i < conditions.Count; i++)
        {
            if (!conditions[i].m_Satisfied)
            {
                defaultReactionCollection.React();
                return false;
            }
        }

        return true;
    }
    #endregion

}
