/*
 * Keeps its GameObject alive across scene loads, starting from its first Start.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    #region Variables
    #endregion

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
    }

    #region Methods
    #endregion

 
}
