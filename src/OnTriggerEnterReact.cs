/*
 * Fires m_ReactionCollection once when a collider tagged Player enters the trigger, then disables
 * this object's collider so later entries do nothing.
 */
using UnityEngine;

public class OnTriggerEnterReact : MonoBehaviour
{
    #region Variables
  public ReactionCollection m_ReactionCollection;
    #endregion

    #region Methods
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            m_ReactionCollection.React();
            GetComponent<Collider>().enabled = false;
        }
    }
    #endregion
}
