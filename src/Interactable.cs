/*
 * Runs an object's interaction. Interact checks each ConditionCollection in list order and stops
 * at the first one that fails, which has already fired its own fallback reactions. Only when all
 * of them pass does defaultReactionCollection fire. HudManager's button calls Interact.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : MonoBehaviour
{
    #region Variables
    public ReactionCollection defaultReactionCollection;
    public List<ConditionCollection> conditionCollectios = new List<ConditionCollection>();
    #endregion
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
    }

    private void Update()
    {
    }

    private void LateUpdate()
    {
    }

    private void OnApplicationQuit()
    {
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
    }

    #region Methods
    public void Interact()
    {
        // With an empty list the checks are skipped and the default reactions fire at once.
        if (conditionCollectios.Count > 0)
        {
            for (int i = 0; i < conditionCollectios.Count; i++)
            {
                if (!conditionCollectios[i].CheckAndReact())
                {
                    return;
                }
                
            }

            
        }
        defaultReactionCollection.React();

    }
    #endregion
}
