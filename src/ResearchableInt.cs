/*
 * Inspector-configured int whose value depends on unlocked researches. It converts implicitly to
 * int by checking each entry against the game's research manager.
 */
using UnityEngine;

[System.Serializable]
public struct ResearchableInt
{
    [SerializeField]
    private int baseValue;

    [SerializeField]
    [ArrayElementTitle("value")]
    private ResearchIntPair[] values;

    private float multipliedValue;

    public static implicit operator int(ResearchableInt rf)
    {
        return rf.GetValue();
    }   

    private int GetValue()
    {
        // The last unlocked entry in array order wins, not the largest. For example, base 5 with
        // entries 10 and 8, both unlocked, gives 8.
        int maxValue = baseValue;
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (MonoSingletone<Game>.Instance.researches.IsUnlocked(values[i].research))
                    maxValue = values[i].value;
            }
        }

        return maxValue;
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }

    [System.Serializable]
    private struct ResearchIntPair
    {
        public int value;
        public ResearchType research;
    }
}
