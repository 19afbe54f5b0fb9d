using UnityEngine;

/// <summary>
/// One ability: its type, the research that opens it, button icon, cooldown in game seconds and
/// the phantom that places it.
/// </summary>
[System.Serializable]
public class AbilityData
{
    public AbilityType type;
    public ResearchType researchRequired;
    public Sprite icon;
    public float coolDown;
    public Phantom phantom;
}
