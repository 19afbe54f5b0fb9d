/*
 * Clears the assigned trail each time the object is enabled, removing segments left from before.
 */
using UnityEngine;

public class TrailRendererCleaner : MonoBehaviour
{
    [SerializeField]
    private TrailRenderer trail;

    private void OnEnable()
    {
        trail.Clear();
    }
}
