/*
 * Shows three kinds of on-screen text: a typed message with a click per character and a fading
 * background, a simple message that hides itself after four seconds, and a note that stays open.
 * The typed and simple messages each keep a coroutine handle, so a new call cancels the previous
 * message of the same kind. Start types an opening narration in PersistentPreferences' language,
 * so that instance must have woken first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    #region Variables
    [SerializeField] private float m_LerpSpeed = 5;
    [SerializeField] private Text m_textBox;
    /// <summary>
    /// Seconds between typed characters, so a message takes its length times this value.
    /// </summary>
    [SerializeField] private float m_whitingSpeed;
    [SerializeField] private Image m_BackGround;
    [SerializeField] private GameObject m_SkipButton;
    /// <summary>
    /// The background goes back to m_initialColor after each typed message and fades toward
    /// m_TransparentColor.
    /// </summary>
    [SerializeField] private Color m_initialColor;
    [SerializeField] private Color m_TransparentColor;

    [SerializeField] private float m_MinPich = 0.8f;
    [SerializeField] private float m_MaxPich = 1.3f;

    [SerializeField] private AudioSource m_TypewriterSource;

    [SerializeField] private GameObject m_BackgroundSimpleMessage;
    [SerializeField] private Text m_TextboxSimpleMessage;


    [SerializeField] private GameObject m_NoteMessage;

    [SerializeField] private Text m_TextBoxNote;

    /// <summary>
    /// Handles of the latest typed and simple-message coroutines, kept so that a new call or Skip
    /// can stop them.
    /// </summary>
    private Coroutine m_Typewriter;
    private Coroutine m_HideSimpleMessage;
    #endregion
    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        string text = string.Empty;

        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.English)
        {
            text = "I have heard many times that there is something in the house, that some people enter, and never find them, that sometimes people have heard strange sounds, that there is something inside even when the house is abandoned. I do not believe it, and that's why I'm here,\n to enter.";
        }
        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.Spanish)
        {
            text = "He oído muchas veces que en la casa hay algo, que algunas personas entran y nunca las encuentran, que a veces las personas han escuchado sonidos extraños, que hay algo adentro incluso cuando la casa está abandonada. ¡No lo creo !, y es por eso que estoy aquí,\n para entrar.";
        }
        ShowTypewritterMessage(text);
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
    /// <summary>
    /// Cancels any typing still running, so only the newest typewriter message stays active; a
    /// simple message still hides on time.
    /// </summary>
    public void ShowTypewritterMessage(string message, ReactionCollection reactionOnEnd = null)
    {
        if (m_Typewriter != null)
        {
            StopCoroutine(m_Typewriter);
        }
        m_Typewriter = StartCoroutine(Write(message, reactionOnEnd));

    }
    private IEnumerator Write(string message, ReactionCollection reactionOnEnd = null)
    {
        string currentMessage = string.Empty;

        m_BackGround.enabled = true;
        m_textBox.text = string.Empty;
        m_textBox.enabled = true;
        m_SkipButton.SetActive(true);
        // Each step assigns currentMessage before extending it, so after i waits the box shows the
        // first i characters; for "Hi" it shows "", then "H", and the full text is set after the
        // loop.
        for (int i = 0; i < message.Length; i++)
        {
        

            // A new random pitch between 0.8 and 1.3 by default, for each character.
            m_TypewriterSource.pitch = ReturnRandomPitch(m_MinPich,m_MaxPich);
            m_TypewriterSource.Play();
            m_textBox.text = currentMessage;
            currentMessage = message.Substring(0,i + 1);

            yield return new WaitForSeconds(m_whitingSpeed);
        }

        m_textBox.text = message;

        // End reactions fire after typing finishes and before the fade; Skip stops the coroutine
        // earlier, so a skipped message never fires them.
        if(reactionOnEnd != null)
        {
            reactionOnEnd.React();
        }

        while (m_BackGround.color != m_TransparentColor)
        {
            // Eases by deltaTime times m_LerpSpeed of the remaining gap each frame, about 8% at 60
            // fps with the default 5; the loop ends when the colour is within Unity's equality
            // tolerance of the target.
            m_BackGround.color = Color.Lerp(m_BackGround.color, m_TransparentColor, Time.deltaTime * m_LerpSpeed);
            yield return null;
        }


        m_BackGround.enabled = false;
        m_textBox.enabled = false;
        m_SkipButton.SetActive(false);
        m_BackGround.color = m_initialColor;
    }

    /// <summary>
    /// Cancels the typewriter alone, so a simple message still hides on time, and puts the
    /// background colour back for the next message.
    /// </summary>
    public void Skip()
    {
        if (m_Typewriter != null)
        {
            StopCoroutine(m_Typewriter);
        }
        m_SkipButton.SetActive(false);
        m_BackGround.enabled = false;
        m_textBox.enabled = false;
        m_BackGround.color = m_initialColor;
    }

    /// <summary>
    /// Restarts the four seconds of an earlier simple message; a running typewriter types on.
    /// </summary>
    public void ShowSimpleMessage(string message)
    {
        if (m_HideSimpleMessage != null)
        {
            StopCoroutine(m_HideSimpleMessage);
        }
        m_BackgroundSimpleMessage.SetActive(true);
        m_TextboxSimpleMessage.text = message;
        m_HideSimpleMessage = StartCoroutine(HideSimpleMessage());
    }

    private IEnumerator HideSimpleMessage()
    {
        // Uses scaled time, so LevelManager's pause stretches these four seconds.
        yield return new WaitForSeconds(4);
        m_BackgroundSimpleMessage.SetActive(false);
        m_TextboxSimpleMessage.text = string.Empty;
    }

    public void ShowNoteMessage(string text)
    {
        // The note stays open, since nothing in this class hides it.
        m_TextBoxNote.text = text;
        m_NoteMessage.SetActive(true);
    }

    private float ReturnRandomPitch(float min,float max)
    {
       // Float Range includes both ends.
       return  UnityEngine.Random.Range(min, max);
      
    }
    #endregion
}
