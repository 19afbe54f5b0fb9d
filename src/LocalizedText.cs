/*
 * A UI Text whose text setter records a key instead of showing it. The displayed base text holds
 * the translation of that key, refreshed on enable, on each key change and on each locale change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : Text
{
    #region Fields
    private string key;
    #endregion

    #region PROPERTIES
    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
            Localize();
        }
    }
    /// <summary>
    /// Reading text returns the translation, while assigning it sets Key, so reading back after
    /// assigning gives the translated string.
    /// </summary>
    public override string text { get => base.text; set => Key = value; }
    #endregion

    #region MONO METHODS
    protected override void Awake()
    {
        base.Awake();

        // The text set in the Inspector becomes the key; an empty one leaves Key null, and Get
        // then returns null.
        if(!string.IsNullOrEmpty(base.text)) Key = base.text;
    }
    protected override void OnEnable()
    {
        base.OnEnable();

        LocalizationManager.Instance.onLocaleChanged += Localize;
        Localize();
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        if (LocalizationManager.Instance != null)
            LocalizationManager.Instance.onLocaleChanged -= Localize;
    }
    #endregion

    #region Privates
    private void Localize()
    {
        base.text = LocalizationManager.Instance.Get(Key);
    }  
    #endregion
}
