/// <summary>
/// Weapon structure that targets only spaceships. On upgrade, it copies the missile detonation
/// timer from the new level's prefab weapon, in addition to whatever the base upgrade copies.
/// </summary>
public class MissleLouncher : WeaponStructure
{

    protected override bool IsTargetForCurrentWeapon(SpaceObjectBehaviour targetObject)
    {
        return targetObject is BaseSpaceshipBehaviour;
    }

    protected override void OnFinishUpgradingProcess()
    {
        base.OnFinishUpgradingProcess();
        WeaponStructure prefab = CurrentLevelData.objectPrefab as WeaponStructure;
        MissileWeapon missileWeapon = weapon as MissileWeapon;
        MissileWeapon prefabMissileWeapon = prefab.weapon as MissileWeapon;
        missileWeapon.detonationTimer = prefabMissileWeapon.detonationTimer;
    }
}
