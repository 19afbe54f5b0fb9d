/*
 * A serializable triple of floats, one per difficulty. It converts implicitly to the value for the
 * current Difficulty level, which is read again on every conversion, so a stored DifficultyFloat
 * follows later level changes.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyFloat
{
    [SerializeField]
    private float easyValue;
    [SerializeField]
    private float normalValue;
    [SerializeField]
    private float hardValue;

    public DifficultyFloat(float easy, float normal, float hard)
    {
        easyValue = easy;
        normalValue = normal;
        hardValue = hard;
    }

    /// <summary>
    /// With one value in all three slots, the result no longer depends on the level.
    /// </summary>
    public DifficultyFloat(float val)
    {
        easyValue = val;
        normalValue = val;
        hardValue = val;
    }

    /// <summary>
    /// Any level other than EASY or NORMAL yields hardValue.
    /// </summary>
    public static implicit operator float(DifficultyFloat df)
    {
        return Difficulty.DifficultyValue == DifficultyValue.EASY ? df.easyValue
            : Difficulty.DifficultyValue == DifficultyValue.NORMAL ? df.normalValue : df.hardValue;
    }
}
