/*
 * Groups reactions. Start initializes each one, and React starts all of them at once on this
 * object, each running after its own delay.
 */
using System.Collections.Generic;
using UnityEngine;


public class ReactionCollection : MonoBehaviour
{
    #region Variables
    public List<Reaction> reactions = new List<Reaction>();
    #endregion
    private void Start()
    {
        SpecificInit();
    }

    public void SpecificInit()
    {

        for (int i = 0; i < reactions.Count; i++)
        {
            reactions[i].CallInit();
        }
    }

    public void React()
    {
        for (int i = 0; i < reactions.Count; i++)
        {
            // The coroutines run on this collection, so deactivating its GameObject cancels
            // reactions that are still waiting.
            reactions[i].CallReaction(this);
        }
    }
}
