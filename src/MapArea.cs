/*
 * Holds a rectangle set in the Inspector and exposes it read-only.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MapArea : MonoBehaviour
{
    [SerializeField]
    private Rect m_rect;
    public Rect Rect { get => m_rect; }
}
