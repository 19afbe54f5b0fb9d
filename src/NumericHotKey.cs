using UnityEngine;

public class NumericHotKey : UnityEventKey
{
    /// <summary>
    /// Keys 1 to 9 map to their digits, 10 to 0, then 11 to Minus and 12 to the key after it, Equals;
    /// anything else logs an error and returns None.
    /// </summary>
    public static KeyCode NumToCode(int keyNumber)
    {
        switch (keyNumber)
        {
            case 1:
                return KeyCode.Alpha1;
            case 2:
                return KeyCode.Alpha2;
            case 3:
                return KeyCode.Alpha3;
            case 4:
                return KeyCode.Alpha4;
            case 5:
                return KeyCode.Alpha5;
            case 6:
                return KeyCode.Alpha6;
            case 7:
                return KeyCode.Alpha7;
            case 8:
                return KeyCode.Alpha8;
            case 9:
                return KeyCode.Alpha9;
            case 10:
                return KeyCode.Alpha0;
            case 11:
                return KeyCode.Minus;
            case 12:
                return KeyCode.Equals;

        }
        Debug.LogError("Unsupported key for number: " + keyNumber);
        return KeyCode.None;
    }

}
