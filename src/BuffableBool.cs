/*
 * Non-generic bool Buffable that Unity can attach as a component, with its own value field.
 */
using UnityEngine;

public class BuffableBool : Buffable<bool>
{
    public bool value = false;
}
