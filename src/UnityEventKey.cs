/*
 * On its key, invokes the serialized onKeyDown event unless the key is blocked.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventKey : ActionKeyBase {

    public UnityEvent onKeyDown;

    protected override void MakeAction()
    {
        onKeyDown.Invoke();
    }
}
