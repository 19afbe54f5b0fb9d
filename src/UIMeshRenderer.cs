using UnityEngine.UI;

/// <summary>
/// UI graphic that draws a mesh, such as the rotating planet, with its own material.
/// </summary>
public class UIMeshRenderer : MaskableGraphic
{
}
