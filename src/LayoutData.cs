/*
 * Serializable record of a RectTransform root, an enabled flag and a position.
 */
using UnityEngine;

[System.Serializable]
public struct LayoutData
{
	public RectTransform root;
	public bool enabled;
	public Vector3 position;
}
