/*
 * Non-generic float Buffable that Unity can attach as a component, with its own value field.
 */
using UnityEngine;

public class BuffableFloat : Buffable<float> {
	public float value;
}
