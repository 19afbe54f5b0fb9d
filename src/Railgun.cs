/// <summary>
/// A weapon structure that uses WeaponStructure's targeting and firing unchanged.
/// </summary>
public class Railgun : WeaponStructure {
}
