using System;
using UnityEngine;

public static class SystemHelper {
    /// <summary>
    /// Reads the major version after the prefix, so version 17.2 reads as 17. If parsing fails,
    /// TryParse sets the value to 0.
    /// </summary>
    public static float IOSVersion {
        get {
            float version = -1.0F;
            var systemStr = SystemInfo.operatingSystem.Replace("iPhone OS ", String.Empty);
            float.TryParse(systemStr.Split('.')[0], out version);
            Debug.Log("[SystemHelper] IOS version: " + version);
            return version;
        }
    }
}
