using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UITextLocalization : LocalizationComponent
{
    #region Fields
    public bool toUpperCase;
    private Text m_text;

    private object[] args;
    private string sourceText;
    #endregion

    #region PROPERTIES

    /// <summary>
    /// cash for text component
    /// </summary>
    private Text Text
    {
        get
        {
            if (m_text == null)
                m_text = gameObject.GetComponent<Text>();
            return m_text;
        }
    }
    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// With no key the text first shown is used as the key, so a later call looks up that key again
    /// and not its translation.
    /// </summary>
    public override void Localize()
    {
        base.Localize();

        string text;
        if (string.IsNullOrEmpty(Key))
        {
            if (sourceText == null)
                sourceText = Text.text;
            text = LocalizationManager.Instance.Get(sourceText);
        }
        else
        {
            if (args != null)
            {
                // Format args are kept until replaced and apply on every locale change.
                text = string.Format(LocalizationManager.Instance.Get(Key), args);
            }
            else
            {
                text = LocalizationManager.Instance.Get(Key);
            }
        }

        // Both branches replace the component text each time Localize runs.
        Text.text = toUpperCase? text.ToUpper(): text;
    }
    public void SetFormatArgs(params object[] formatArgs)
    {
        args = formatArgs;
    }
    #endregion
}
