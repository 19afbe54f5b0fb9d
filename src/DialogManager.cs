using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows dialogs on the dialog screen one after another. A dialog started while another is shown
/// waits in the queue; a dialog already shown, queued or finished is not started again.
/// </summary>
public class DialogManager : MonoBehaviour
{
    private readonly Queue<DialogData> queue = new Queue<DialogData>();
    private DialogData currentDialog;

    public void StartDialog(DialogData dialog)
    {
        if (dialog == null || dialog.IsFinished || dialog == currentDialog || queue.Contains(dialog))
            return;

        var screen = MonoSingletone<UIController>.Instance.dialogScreen;
        if (screen.gameObject.activeSelf)
        {
            queue.Enqueue(dialog);
        }
        else
        {
            currentDialog = dialog;
            screen.Show(dialog);
        }
    }

    /// <summary>
    /// The next queued dialog, or null when none is left.
    /// </summary>
    public DialogData NextDialog()
    {
        currentDialog = queue.Count > 0 ? queue.Dequeue() : null;
        return currentDialog;
    }

    /// <summary>
    /// Drops the queue and closes the dialog on screen.
    /// </summary>
    public void Reset()
    {
        queue.Clear();
        currentDialog = null;

        var screen = MonoSingletone<UIController>.Instance.dialogScreen;
        if (screen.gameObject.activeSelf)
            screen.Hide();
    }
}
