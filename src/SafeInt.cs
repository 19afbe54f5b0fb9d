/*
 * Stores an int as a random offset in [-100, 99] plus the remainder, and adds the two back
 * together on read. Each conversion from int draws a new offset.
 */
using UnityEngine;

[System.Serializable]
public class SafeInt
{
    [SerializeField]
    private int value;

    [SerializeField]
    private int randomPart;

    public SafeInt(int int32)
    {
        Encrypt(int32);
    }

    private void Encrypt(int int32)
    {
        randomPart = Random.Range(-100, 100);
        value = int32 - randomPart;
    }

    private int Decrypt()
    {
        return value + randomPart;
    }

    public int ToInt32()
    {
        return Decrypt();
    }

    public static implicit operator SafeInt(int int32)
    {
        return new SafeInt(int32);
    }

    public static explicit operator int(SafeInt safeInt)
    {
        return safeInt.ToInt32();
    }
}
