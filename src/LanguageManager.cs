/*
 * Translates UI strings using a table loaded from Resources, where each row is keyed by its
 * English text. The chosen language is saved in PlayerPrefs and read back in Awake. Extra
 * instances destroy themselves, and the remaining one survives scene loads.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public enum Language
    {
        English,
        Germany,
        Vietnamese
    }
    private Language currentLanguage;
    private static LanguageManager instance;
    Languages languageObject;
    string key = "CurrentLanguage";

    public static LanguageManager Instance//Singleton
    {
        // Finds the scene instance lazily; OnDestroy clears the cache so the next access searches
        // again.
        get { return instance ?? (instance = FindObjectOfType<LanguageManager>()); }
    }

    void Awake()
    {
        // The count includes this object, so any second copy removes itself before loading data.
        if (FindObjectsOfType<LanguageManager>().Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }
        languageObject = Resources.Load<Languages>("LanguageData/Languages");
        // The stored int follows enum order, so English is 0, Germany 1 and Vietnamese 2; the
        // default of 0 gives English.
        currentLanguage = (Language)PlayerPrefs.GetInt(key, 0);

        DontDestroyOnLoad(this.gameObject);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public Language GetCurrentLanguage()
    {
        return currentLanguage;
    }
    public void SetCurrentLanguage(Language lang)
    {
        currentLanguage = lang;
        PlayerPrefs.SetInt(key, (int)currentLanguage);
    }

    public bool IsLanguage(Language lang)
    {
        return currentLanguage == lang;
    }

    public string GetTextByCurrentLanguage(string text)
    {
        string result = text;
        result = GetTextByLanguage(text, currentLanguage);
        return result;
    }

    public string GetTextByLanguage(string text, Language lang)
    {
        string result = text;
        // Loaded here as well, in case a lookup runs before Awake.
        if (languageObject== null) {
            languageObject = Resources.Load<Languages>("LanguageData/Languages");
        }
        for(int i = 0; i < languageObject.Language.Count; i++) {
            var e = languageObject.Language[i];
            // Rows are matched on their English column, so text with no matching row comes back
            // unchanged.
            if(e.English == text) {
                try {
                    // Reflection reads the field named like the enum value; for example,
                    // Language.Germany reads e.Germany. A missing field or a null value throws,
                    // and the catch returns the input.
                    result = e.GetType().GetField(lang.ToString()).GetValue(e).ToString();
                }catch {
                    Debug.Log("No text for "+lang.ToString() + " supported.");
                    result = text;
                }
           
                break;
            }
        }

        return result;
    }

    public string Text(string text)
    {
        return GetTextByLanguage(text, currentLanguage);
    }

    public string TextFormat(string text, params object[] args)
    {
        string result = text;
        result = GetTextByLanguage(text, currentLanguage);
        // Formatting runs after translation, so placeholders such as {0} must also appear in the
        // translated string.
        result = string.Format(result, args);
        return result;
    }
}
