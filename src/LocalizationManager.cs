/*
 * Loads the string table for the chosen language and answers lookups. Setting CurrentLanguage
 * finds the matching entry in languages, replaces the dictionary from its file and raises
 * onLocaleChanged. Save and Load persist only the language, and loading goes through the same
 * setter, so it also reloads the table and raises the event. Get falls back to the key itself.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : MonoSingletone<LocalizationManager>, ISavable
{
    #region Events
    public event Action onLocaleChanged;
    #endregion

    #region Fields
    public LocalisationData[] languages;

    private LocalizationLanguageKey m_currentLanguage;
    private Dictionary<string, string> dictionary = new Dictionary<string, string>();
    #endregion

    #region Publics
    public void SetSystemLanguage()
    {
        CurrentLanguage = GetDefaultUserLanguage();
    }
    #endregion

    #region Privates
    /// <summary>
    /// Only Russian, German and French system languages map to their own keys; every other language
    /// falls back to EN.
    /// </summary>
    private LocalizationLanguageKey GetDefaultUserLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian:
                return LocalizationLanguageKey.RU;
            case SystemLanguage.German:
                return LocalizationLanguageKey.DE;
            case SystemLanguage.French:
                return LocalizationLanguageKey.FR;
            default:
                return LocalizationLanguageKey.EN;
        }
    }
    /// <summary>
    /// The reader's dictionary replaces the field, so no keys from the previous language remain.
    /// </summary>
    private void Load(TextAsset asset)
    {
        dictionary.Clear();
        ByteReader reader = new ByteReader(asset);
        dictionary = reader.ReadDictionary();
    }
    #endregion

    #region PROPERTIES
    public LocalizationLanguageKey CurrentLanguage
    {
        get
        {
            return m_currentLanguage;
        }
        set
        {
            // The empty-dictionary check forces a first load even when the value equals the
            // field's default enum value; a language missing from languages changes nothing and
            // raises no event.
            if (!m_currentLanguage.Equals(value) || dictionary.Count == 0)
            {
                for (int i = 0; i < languages.Length; i++)
                {
                    if (languages[i].language == value)
                    {
                        Load(languages[i].file);
                        m_currentLanguage = value;
                        onLocaleChanged?.Invoke();
                        break;
                    }
                }
            }
        }
    }
    #endregion

    #region PUBLIC METHODS
    /// <summary>
    /// A missing or null key returns the key unchanged, so Get("x") with no entry gives "x" and
    /// Get(null) gives null.
    /// </summary>
    public string Get(string key)
    {
        string result;
        if (key != null && dictionary.TryGetValue(key, out result))
        {
            return result;
        }
        else
        {
            return key;
        }
    }
    public string Save()
    {
        // Newtonsoft writes the enum as its number by default.
        return JsonConvert.SerializeObject(CurrentLanguage);   
    }
    public void Load(string serializedData)
    {
        CurrentLanguage = JsonConvert.DeserializeObject<LocalizationLanguageKey>(serializedData);
    }
    #endregion
}
