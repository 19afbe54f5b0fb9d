/*
 * Lets other code or UI fire an inspector-configured event through Run.
 */
using UnityEngine;
using UnityEngine.Events;

public class Trigger : MonoBehaviour {
    public UnityEvent run;

    public void Run() { run.Invoke(); }
}
