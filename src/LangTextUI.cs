/*
 * Sets the attached Text to the langs entry that matches the system language, or to the first
 * entry if none matches. In the editor, entries for debugLang match too.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LangTextUIPrefs 
{
    public SystemLanguage lang;
    public string text;
}

public class LangTextUI : MonoBehaviour {

    SystemLanguage debugLang = SystemLanguage.Russian;

    Text nameTF;
    public LangTextUIPrefs[] langs;

    int langIndex;

    void Awake() 
    {
        nameTF = GetComponent<Text>();
    }

    void Start() 
    {
        nameTF.text = langs[0].text;

        // When several entries match, the last one wins, because each match overwrites the text.
        foreach(LangTextUIPrefs lang in langs)
        {
            if (Application.systemLanguage == lang.lang || (Application.isEditor && debugLang == lang.lang))
            {
                nameTF.text = lang.text;
            }
        }
    }
}
