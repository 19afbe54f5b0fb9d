/*
 * While enabled, it registers as a static blocker, so every ActionKeyBase that does not ignore
 * static blockers stops responding.
 */
using UnityEngine;

public class StaticKeyBlocker : MonoBehaviour
{
    private void OnEnable()
    {
        ActionKeyBase.AddStaticBlocker(this);
    }

    private void OnDisable()
    {
        ActionKeyBase.RemoveStaticBlocker(this);
    }
}
