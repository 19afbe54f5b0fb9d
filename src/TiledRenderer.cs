/*
 * Sets a tiling scale and an optional texture on a Renderer through a MaterialPropertyBlock.
 * Awake, which can also be run from the context menu as "Update", creates the block, pushes the
 * serialized texture if there is one and reapplies the stored scale. Scale and SetTexture work on
 * that block, which stays null until UpdateScale has created it.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class TiledRenderer : MonoBehaviour
{
    const string SCALE_SHADER_VALUE = "_ScaleX";
    const string TEXTURE_SHADER_VALUE = "_MainTex";

    static readonly int SCALE_SHADER_ID = Shader.PropertyToID(SCALE_SHADER_VALUE);
    static readonly int TEXTURE_SHADER_ID = Shader.PropertyToID(TEXTURE_SHADER_VALUE);

    [SerializeField]
    private Renderer renderer;
    [SerializeField]
    private Texture2D texture;
    [SerializeField]
    private float scale;
    private MaterialPropertyBlock mpb;

    [ContextMenu("Update")]
    void Awake()
    {
        UpdateScale();
    }

    public float Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
            // Getting the block before setting keeps the other property already in it, so scale
            // and texture do not overwrite each other.
            renderer.GetPropertyBlock(mpb);
            mpb.SetFloat(SCALE_SHADER_ID, scale);
            renderer.SetPropertyBlock(mpb);
        }
    }

    public void SetTexture(Texture2D texture)
    {
        this.texture = texture;
        renderer.GetPropertyBlock(mpb);
        mpb.SetTexture(TEXTURE_SHADER_ID, texture);
        renderer.SetPropertyBlock(mpb);
    }

    void UpdateScale()
    {
        if (renderer == null)
        {
            renderer = GetComponent<Renderer>();
        }
        // A fresh block is made on each run; the Get calls in SetTexture and Scale then fill it
        // with what the renderer already holds.
        mpb = new MaterialPropertyBlock();
        if (texture != null)
        {
            SetTexture(texture);
        }
        // Assigning through the property pushes the serialized scale to the renderer.
        Scale = scale;
    }
}
