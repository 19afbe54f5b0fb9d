/*
 * Contract for ScriptableObjects that PersistanceManager saves as strings under SaveKey, loads,
 * initializes and resets to defaults.
 */
using UnityEngine;

public abstract class SavableScriptableObject : ScriptableObject
{
    public abstract string SaveKey { get; }

    public abstract void Load(string serializedData);

    public abstract string Save();

    public abstract void Init();

    public abstract void LoadDefault();
}
