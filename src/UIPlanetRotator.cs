/*
 * Animates a UI planet by writing unscaled time times speed into the material's phase value every
 * frame. Because it uses unscaled time, Time.timeScale does not slow it.
 */
using UnityEngine;

public class UIPlanetRotator : MonoBehaviour
{
    public float speed;

    private UIMeshRenderer renderer;
    private MaterialPropertyBlock mpb;

    private const string PHASE_SHADER_VALUE = "_Phase";

    /// <summary>
    /// The property ID is looked up once, so each frame avoids a string lookup.
    /// </summary>
    private static readonly int PHASE_SHADER_ID = Shader.PropertyToID(PHASE_SHADER_VALUE);

    private void Awake()
    {
        if (renderer == null) {
            renderer = GetComponent<UIMeshRenderer>();
        }
    }

    private void UpdateSpeed()
    {
        renderer.materialForRendering.SetFloat(PHASE_SHADER_ID, Time.unscaledTime * speed);
    }

    private void Update()
    {
        UpdateSpeed();
    }
}
