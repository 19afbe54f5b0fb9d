/*
 * Writes Time.unscaledTime into the image material's _UnscaledTime property every frame, so its
 * shader keeps animating when Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageUnscaledTimeShader : MonoBehaviour
{
    [SerializeField] private Image image;
    static readonly int UNSCALED_TIME_SHADER_ID = Shader.PropertyToID(UNSCALED_TIME_SHADER_VALUE);
    const string UNSCALED_TIME_SHADER_VALUE = "_UnscaledTime";

    void Update()
    {
        image.material.SetFloat(UNSCALED_TIME_SHADER_ID, Time.unscaledTime);
    }
}
