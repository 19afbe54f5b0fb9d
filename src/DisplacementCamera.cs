/*
 * Keeps a second camera's orthographic size equal to the parent camera's after each frame's
 * updates, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DisplacementCamera : MonoBehaviour
{
    [SerializeField]
    private Camera camera;
    [SerializeField]
    private Camera parentCamera;

    public void SetRenderTexture(RenderTexture rt)
    {
    }

    private void LateUpdate()
    {
        camera.orthographicSize = parentCamera.orthographicSize;
    }
}
