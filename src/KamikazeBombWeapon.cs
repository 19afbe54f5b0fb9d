/*
 * Single-use weapon: the first TryToShot fires, and later calls return false until Init resets the
 * flag.
 */
using UnityEngine;

public class KamikazeBombWeapon : Weapon
{
    public override void Init()
    {
        base.Init();
        isUsed = false;
    }

    private bool isUsed;

    public override bool TryToShot(SpaceObjectBehaviour shellShooter,
        SpaceObjectBehaviour shootTarget)
    {
        if (isUsed) {
            return false;
        }
        isUsed = true;
        UseWeapon(shellShooter, shootTarget);
        return true;
    }
}
