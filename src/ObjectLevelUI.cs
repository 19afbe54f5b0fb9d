/*
 * Shows a level icon at the sprite's native size and offers an anchor for placing other UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectLevelUI : ObjectUI
{
	[SerializeField]
	private Image image;
	public AnchorPointBehaviour uiAnchorPoint;

	public void SetLevelIcon(Sprite levelIcon)
	{
		image.sprite = levelIcon;
		image.SetNativeSize();
	}
}
