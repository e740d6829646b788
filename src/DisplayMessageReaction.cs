using UnityEngine;
using UnityEngine.UI;

public class DisplayMessageReaction : Reaction
{
    #region Variables
    [TextArea]
    [SerializeField] private string m_EnMessage;
    [TextArea]
    [SerializeField] private string m_SpMessage;
    [SerializeField] private ReactionCollection m_ReactionOnEnd;

    public MessageType messageType;
 
    private TextManager m_textManager;
    #endregion
    /// <summary>
    /// Uses the first TextManager found; there should be only one in the scene.
    /// </summary>
    protected override void Init()
    {
        m_textManager = FindObjectOfType<TextManager>();
    }

    protected override void React()
    {
        // Left empty for any language other than English or Spanish.
        string messsage = string.Empty;
        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.English)
        {
            messsage = m_EnMessage;
        }
        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.Spanish)
        {
            messsage = m_SpMessage;
        }
        if (messageType == MessageType.Simple)
        {
            m_textManager.ShowSimpleMessage(messsage);
        }

        else if (messageType == MessageType.TypeWritter)
        {
            
            m_textManager.ShowTypewritterMessage(messsage, m_ReactionOnEnd);
        }
        else if (messageType == MessageType.Note)
        {
            m_textManager.ShowNoteMessage(messsage);
        }
    }

    public enum MessageType
    {
        Simple,
        TypeWritter,
        Note
    }

    #region Methods
    #endregion
}
