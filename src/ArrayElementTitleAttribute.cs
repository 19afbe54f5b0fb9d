using UnityEngine;

/// <summary>
/// Carries the name to use as the title of each array element.
/// </summary>
public class ArrayElementTitleAttribute : PropertyAttribute
{
    public string name;

    public ArrayElementTitleAttribute(string name)
    {
        this.name = name;
    }
}
