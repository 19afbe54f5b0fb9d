/*
 * Runs the base weapon use, then also fires a pooled ShellEnemyLaser, made from the factory
 * prefab, at the target.
 */
using UnityEngine;

public sealed class SpaceShipLaser : Weapon
{
    protected override void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        base.UseWeapon(shellShooter, shootTarget);
        PoolManager.GetFromPool<ShellEnemyLaser>(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<ShellEnemyLaser>(),
            MonoSingletone<Game>.Instance.map)
            .Shoot(shellShooter, shootTarget);
    }
}
