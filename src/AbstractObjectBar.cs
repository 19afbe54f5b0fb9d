/*
 * The base for bars shown over world objects; subclasses draw the value passed to UpdateBar.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractObjectBar : ObjectUI
{
    public abstract void UpdateBar(float val);
}
