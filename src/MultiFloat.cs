/*
 * Float with a list of multipliers. The product of baseValue and the multipliers is cached and
 * returned by the implicit conversion.
 */
using System;

[Serializable]
public struct MultiFloat
{
    public float baseValue;
    private System.Collections.Generic.List<float> multipliers;

    private float multipliedValue;

    /// <summary>
    /// Only this constructor creates the list that the multiplier methods use.
    /// </summary>
    public MultiFloat(float initValue)
    {
        multipliedValue = baseValue = initValue;
        multipliers = new System.Collections.Generic.List<float>();
    }

    public static implicit operator float (MultiFloat mf)
    {
        return mf.multipliedValue;
    }

    public void AddMultiplier(float multiplier)
    {
        multipliers.Add(multiplier);
        multipliedValue *= multiplier;
    }

    /// <summary>
    /// Removes the first equal entry and then rebuilds the product from baseValue. Example: base 10
    /// with 2 and 0.5 gives 10; removing 2 leaves 5.
    /// </summary>
    public void RemoveMultiplier(float multiplier)
    {
        multipliers.Remove(multiplier);
        multipliedValue = baseValue;

        for (int i = 0; i < multipliers.Count; i++)
        {
            multipliedValue *= multipliers[i];
        }
    }
}
