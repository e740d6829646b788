/*
 * Runs a digit-sequence puzzle. Start draws a random target sequence, and each
 * ReceibeAndCheckNumber call appends the pressed digit and checks the whole entry again. A wrong
 * digit plays the error sound and clears the entry. A full correct entry fires
 * m_reactionCollection once and locks the puzzle.
 */
using System.Collections.Generic;
using UnityEngine;

public class SequenseGame : MonoBehaviour
{
    #region Variables
    [SerializeField] private AudioSource m_CorrectNumAudio;
    [SerializeField] private AudioSource m_wrongNumAudio;
    [SerializeField] private ReactionCollection m_reactionCollection;
    [SerializeField] private int m_NumOfDigits = 5;
    [SerializeField] private List<int> m_CorrectSeuquense;
    private List<int> m_currentSequense = new List<int>();
    private bool wasFinished;
    #endregion

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        // Replaces any list set in the Inspector; the argument only sets capacity, and
        // GenerateNumbers fills the list.
        m_CorrectSeuquense = new List<int>(m_NumOfDigits);
        GenerateNumbers(m_NumOfDigits);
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
    private void GenerateNumbers(int numOfDigits)
    {
        for (int i = 0; i < numOfDigits; i++)
        {
            // Integer Range excludes 9, so the digits are 1 to 8.
            int num = Random.Range(1, 9);
            m_CorrectSeuquense.Add(num);        
        }
    }

    public void ReceibeAndCheckNumber(int num)
    {
        if(wasFinished)
        {
            return;
        }
        int index = 0;
        m_currentSequense.Add(num);

        // Checks every entered digit again: with target 3, 7, 2 and so on, pressing 3 then 5
        // matches at 0 and fails at 1, so the entry is cleared and the next press is compared with
        // 3.
        for (int i = 0; i < m_currentSequense.Count; i++)
        {
            index++;
            if (m_CorrectSeuquense[i] == m_currentSequense[i])
            {
                m_CorrectNumAudio.Play();
            }
            else
            {
                m_CorrectNumAudio.Stop();
                m_wrongNumAudio.Play();
                m_currentSequense.Clear();
                return;
            }
        }

        // index equals the entry length when every digit matches, so the puzzle ends after
        // m_NumOfDigits correct presses in a row.
        if(index >= m_CorrectSeuquense.Count)
        {
            wasFinished = true;
            m_reactionCollection.React();
        }
    } 

     
    #endregion


}
