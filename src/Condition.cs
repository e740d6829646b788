/*
 * A described flag that ConditionCollection reads and ConditionReaction sets.
 */
using UnityEngine;

public class Condition : MonoBehaviour
{
    #region Variables
    public string m_Description;
    public bool m_Satisfied;

    #endregion
}
