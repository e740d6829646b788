using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the attached Text from the current language at Start, and again each time
/// PersistentPreferences.ChangeLanguaje calls Start.
/// </summary>
public class DianmicText : MonoBehaviour
{
    [SerializeField, TextArea]
    private string m_EnText;
    [SerializeField, TextArea]
    private string m_SpText;
    
    public void Start()
    {
        // A language other than English or Spanish leaves the text as authored.
        if(PersistentPreferences.Instance.CurrentLanguaje == Languaje.English)
        {
            GetComponent<Text>().text = m_EnText;
        }

        if (PersistentPreferences.Instance.CurrentLanguaje == Languaje.Spanish)
        {
            GetComponent<Text>().text = m_SpText;
        }
    }


    private void Update()
    {

    }
}
