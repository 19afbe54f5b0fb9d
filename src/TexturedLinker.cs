/*
 * Adds a tiled texture to a linker: SetTexture swaps the texture and sets its repeat scale, which
 * subclasses pass as tile times line length for dotted styles.
 */
using UnityEngine;

public abstract class TexturedLinker<F, S> : LinkerBase<F, S> where F : ILinkable where S : ILinkable
{
    #region Fields
    [SerializeField]
    private TiledRenderer tiledRenderer;
    [SerializeField]
    protected float tile;
    #endregion

    protected void SetTexture(Texture2D texture, float scale = 1f)
    {
        tiledRenderer.SetTexture(texture);
        tiledRenderer.Scale = scale;
    }
}
