/*
 * Shows dialog lines one at a time. Show opens the panel and displays the first key of the given
 * dialog, and each click moves to the next key. When a dialog runs out of keys, the screen asks
 * the dialog list for the next dialog and continues with it, and it hides only when none is left.
 * IsBlockControls reports whether the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class DialogScreen : UIPanel, IPointerClickHandler
{
    public Text text;

    public Action onShow;

    private DialogData currentDialog;

    public bool IsBlockControls
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void Show(DialogData dialog)
    {
        Show();
        currentDialog = dialog;
        ShowNextOrHide(currentDialog);

        // onShow fires after the first line is set, and it fires even when no line was found and
        // the screen has already hidden.
        if (onShow != null)
            onShow();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ShowNextOrHide(currentDialog);
    }

    private void ShowNextOrHide(DialogData dialog)
    {
        string dialogKey = dialog.Next();
        if (string.IsNullOrEmpty(dialogKey))
        {
            // A null or empty key ends the current dialog; a following dialog with no keys is
            // skipped through the same recursion.
            DialogData nextDialog = Game.Instance.dialogs.NextDialog();
            if (nextDialog == null)
            {
                Hide();
            }
            else
            {
                currentDialog = nextDialog;
                ShowNextOrHide(nextDialog);
            }
        }
        else
        {
            SetDialogText(dialogKey);
        }
    }

    private void SetDialogText(string dialogKey)
    {
        text.text = LocalizationManager.Instance.Get(dialogKey);
    }
}
