/*
 * A panel holding a message key and two optional callbacks. Confirm and Cancel hide the panel
 * first and then run their callback, if one is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationPanel : UIPanel
{
    [SerializeField]
    protected UITextLocalization text;

    private Action confirmationCallback;
    private Action cancelCallback;

    public override void Show()
    {
        base.Show();
        // Plain Show clears callbacks left from an earlier use, so the three-argument Show sets
        // its callbacks after calling it.
        confirmationCallback = cancelCallback = null;
    }

    public void Show(Action confirm, Action cancel, string textKey)
    {
        Show();
        confirmationCallback = confirm;
        cancelCallback = cancel;
        text.Key = textKey;
    }

    public void Confirm()
    {
        // Hiding before the callback lets that callback open this panel again with new content.
        Hide();
        if (confirmationCallback == null)
            return;
        
        confirmationCallback();
    }

    public void Cancel()
    {
        Hide();
        if (cancelCallback == null)
            return;

        cancelCallback();
    }
}
