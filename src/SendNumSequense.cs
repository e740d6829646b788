/*
 * Sends this object's fixed num to m_game's ReceibeAndCheckNumber when the object is clicked or
 * tapped; OnMouseDown fires only if this GameObject has a Collider.
 */
using UnityEngine;

public class SendNumSequense : MonoBehaviour
{
    #region Variables
    [SerializeField] SequenseGame m_game;
    [SerializeField] private int num;
    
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

    private void OnMouseDown()
    {
        m_game.ReceibeAndCheckNumber(num);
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
    #endregion


}
