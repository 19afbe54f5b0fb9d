/*
 * On Awake, passes a reflection texture and strength to this object's SpriteRenderer through a
 * MaterialPropertyBlock, so the shader gets per-renderer values without a separate material. The
 * values are applied once, so later changes to reflectionSprite or reflectionPower have no effect
 * until Init runs again.
 */
using UnityEngine;

public class SpriteReflection : MonoBehaviour
{
    const string MAIN_TEX_SHADER_NAME = "_MainTex";
    const string REFLECTION_MAP_SHADER_NAME = "_ReflectionMap";
    const string REFLECTION_POWER_SHADER_VALUE = "_ReflectionPower";

    static readonly int MAIN_TEX_SHADER_ID = Shader.PropertyToID(MAIN_TEX_SHADER_NAME);
    static readonly int REFLECTION_MAP_SHADER_ID = Shader.PropertyToID(REFLECTION_MAP_SHADER_NAME);
    static readonly int REFLECTION_POWER_SHADER_ID = Shader.PropertyToID(REFLECTION_POWER_SHADER_VALUE);

    public Sprite reflectionSprite;
    [Range(0, 1)]
    public float reflectionPower;
    MaterialPropertyBlock mpb;

    /// <summary>
    /// Serialized but hidden, so a reference stored in the scene is used; when it is empty, Init
    /// fetches the component.
    /// </summary>
    [SerializeField][HideInInspector]
    SpriteRenderer renderer;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (renderer == null)
        {
            renderer = GetComponent<SpriteRenderer>();
        }
        mpb = new MaterialPropertyBlock();
        // Reading the current block first keeps properties already set on the renderer; only these
        // two get overwritten.
        renderer.GetPropertyBlock(mpb);
        mpb.SetFloat(REFLECTION_POWER_SHADER_ID, reflectionPower);
        mpb.SetTexture(REFLECTION_MAP_SHADER_ID, reflectionSprite.texture);
        renderer.SetPropertyBlock(mpb);
    }
}
