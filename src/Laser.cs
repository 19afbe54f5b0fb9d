/// <summary>
/// Weapon structure that adds nothing to WeaponStructure's behaviour.
/// </summary>
public class Laser : WeaponStructure
{
}
