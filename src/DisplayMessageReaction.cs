/*
 * Shows a localized message through the scene's TextManager when fired: React picks the English or
 * Spanish text from PersistentPreferences' current language and sends it to the simple, typewriter
 * or note display, depending on messageType.
 */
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
    protected override void Init()
    {
        // Looks up the first TextManager once at init, so React relies on one existing in the
        // scene by then.
        m_textManager = FindObjectOfType<TextManager>();
    }

    protected override void React()
    {
        string message = string.Empty;
        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.English)
        {
            message = m_EnMessage;
        }
        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.Spanish)
        {
            message = m_SpMessage;
        }
        // Only the typewriter path passes m_ReactionOnEnd, which TextManager fires once the text
        // is fully typed.
        if (messageType == MessageType.Simple)
        {
            m_textManager.ShowSimpleMessage(message);
        }

        else if (messageType == MessageType.TypeWritter)
        {
            
            m_textManager.ShowTypewritterMessage(message, m_ReactionOnEnd);
        }
        else if (messageType == MessageType.Note)
        {
            m_textManager.ShowNoteMessage(message);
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
