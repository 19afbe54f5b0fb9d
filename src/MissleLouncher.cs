public class MissleLouncher : WeaponStructure
{

    protected override bool IsTargetForCurrentWeapon(SpaceObjectBehaviour targetObject)
    {
        // Only spaceships can be targeted by this weapon.
        return targetObject is BaseSpaceshipBehaviour;
    }

    protected override void OnFinishUpgradingProcess()
    {
        base.OnFinishUpgradingProcess();
        WeaponStructure wS = CurrentLevelData.objectPrefab as WeaponStructure;
        MissileWeapon mis = weapon as MissileWeapon;
        MissileWeapon mis2 = wS.weapon as MissileWeapon;
        // Upgrading copies only the detonation timer of the new level's missile weapon.
        mis.detonationTimer = mis2.detonationTimer;
    }
}
