/*
 * A confirmation panel that also sets the localization keys of its two button labels.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CautionPanel : ConfirmationPanel
{
    [SerializeField]
    private LocalizedText okButtonText;
    [SerializeField]
    private LocalizedText cancelButtonText;

    public void Show(Action confirm, Action cancel, string textKey, string okTextKey, string cancelTextKey)
    {
        Show(confirm, cancel, textKey);
        okButtonText.Key = okTextKey;
        cancelButtonText.Key = cancelTextKey;
    }

    public void Show(Action confirm, Action cancel, string textKey, string okTextKey, string cancelTextKey, params string[] formatArgs)
    {
        Show(confirm, cancel, textKey, okTextKey, cancelTextKey);
        // The format arguments are set after the key, then Localize rebuilds the text with them.
        text.SetFormatArgs(formatArgs);
        text.Localize();
    }
}
