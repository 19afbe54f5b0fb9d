using UnityEngine.UI;

/// <summary>
/// Button that tints several graphics at once.
/// </summary>
public class MultiImageButton : Button
{
}
