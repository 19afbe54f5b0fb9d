/*
 * Runs a subclass action when its key is pressed, unless a blocker is active. Each instance has
 * its own list of blocker GameObjects, and all instances share a static list of blocker
 * components, which an instance may ignore. Each frame Update checks the key, then IsAllowedToUse,
 * then calls MakeAction.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ActionKeyBase : MonoBehaviour
{
    [SerializeField]
    private KeyCode key;
    [SerializeField]
    protected List<GameObject> blockers;
    [SerializeField]
    private bool ignoreStaticBlockers;

    public void SetKey(KeyCode keyCode)
    {
        key = keyCode;
    }

    protected virtual void MakeAction() { }

    public static void AddStaticBlocker(MonoBehaviour blocker)
    {
        staticBlockers.Add(blocker);
    }

    public static void RemoveStaticBlocker(MonoBehaviour blocker)
    {
        staticBlockers.Remove(blocker);
    }

    void Update()
    {
        if (Input.GetKeyDown(key) && IsAllowedToUse())
        {
            MakeAction();
        }
    }

    protected virtual bool IsAllowedToUse()
    {
        // Fast path: with no blockers of its own, the key is allowed when static blockers are
        // ignored or none are registered.
        if (blockers == null || blockers.Count == 0)
        {
            if (ignoreStaticBlockers || staticBlockers.Count == 0)
            {
                return true;
            }
        }

        for (int i = 0; i < blockers.Count; i++)
        {
            // An own blocker counts when its GameObject is active in the hierarchy; a static
            // blocker counts only when its component is active and enabled.
            if (blockers[i].activeInHierarchy)
                return false;
        }

        if (!ignoreStaticBlockers)
        {
            for (int i = 0; i < staticBlockers.Count; i++)
            {
                if (staticBlockers[i].isActiveAndEnabled)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// This list is shared by every instance, and StaticKeyBlocker adds and removes itself here as
    /// it is enabled and disabled.
    /// </summary>
    private static List<MonoBehaviour> staticBlockers = new List<MonoBehaviour>();
}
