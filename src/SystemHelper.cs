using System;
using UnityEngine;

public static class SystemHelper {
    /// <summary>
    /// Reads only the first character after the prefix, so version 17 reads as 1. If parsing fails,
    /// TryParse sets the value to 0.
    /// </summary>
    public static float IOSVersion {
        get {
            float f = -1.0F;
            var systemStr = SystemInfo.operatingSystem.Replace("iPhone OS ", String.Empty);
            float.TryParse(systemStr.Substring(0, 1), out f);
            Debug.Log("[SystemHelper] IOS version: " + f);
            return f;
        }
    }
}
