/*
 * Invokes the serialized button's onClick listeners when the key is pressed and nothing blocks it.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonInvokeKey : ActionKeyBase {

    [SerializeField]
    private Button button;

    protected override void MakeAction()
    {
        base.MakeAction();
        button.onClick.Invoke();
    }
}
