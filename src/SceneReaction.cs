/*
 * Loads m_SceneName through PersistentScene's fade-and-load sequence when the reaction fires.
 */
using UnityEngine;

public class SceneReaction : Reaction
{
    #region Variables
    [SerializeField] private string m_SceneName;

    #endregion
    protected override void Init()
    {
    }

    protected override void React()
    {
        PersistentScene.Instance.LoadLevelAsync(m_SceneName);
    }

    #region Methods
    #endregion
}
