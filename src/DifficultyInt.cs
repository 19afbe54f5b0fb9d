/*
 * The int counterpart of DifficultyFloat: three serialized ints, one of which the implicit
 * conversion picks by the level current at the moment of each conversion.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyInt
{
    [SerializeField]
    private int easyValue;
    [SerializeField]
    private int normalValue;
    [SerializeField]
    private int hardValue;

    public DifficultyInt(int easy, int normal, int hard)
    {
        easyValue = easy;
        normalValue = normal;
        hardValue = hard;
    }

    /// <summary>
    /// Copies the hard value into both other slots, so every later conversion returns it whatever
    /// the level; for example, (3, 5, 8) becomes (8, 8, 8).
    /// </summary>
    public void SetAsHard()
    {
        normalValue = easyValue = hardValue;
    }

    public static implicit operator int(DifficultyInt di)
    {
        return Difficulty.DifficultyValue == DifficultyValue.EASY ? di.easyValue
            : Difficulty.DifficultyValue == DifficultyValue.NORMAL ? di.normalValue : di.hardValue;
    }
}
