/*
 * Scales a float by multiplier: 0.5 halves the incoming value and 2 doubles it.
 */
using UnityEngine;

public class FloatMultiplierBuff : Buff<float>
{
    public float multiplier;

    public override float Buffed(float value)
    {
        return multiplier * value;
    }
}
