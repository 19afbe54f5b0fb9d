/*
 * Salvo weapon that fires missilesPerLaunch shells one after another, spaced by
 * singleLaunchCooldown game seconds. Each shell starts from a random point near the weapon.
 */
using System.Collections;
using UnityEngine;

public class MLRSWeapon : Weapon
{
    [SerializeField]
    uint missilesPerLaunch;
    [SerializeField]
    float singleLaunchCooldown;

    /// <summary>
    /// Reported damage is per-shell damage times salvo size: 10 per shell with 4 missiles reports
    /// 40.
    /// </summary>
    public override float DamagePower => base.DamagePower * missilesPerLaunch;

    protected override void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        StartCoroutine(UseWeaponRoutine(shellShooter, shootTarget));
    }

    private IEnumerator UseWeaponRoutine(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        for (uint i = 0; i < missilesPerLaunch; i++) {
            base.UseWeapon(shellShooter, shootTarget);
            yield return new WaitForGameSeconds(singleLaunchCooldown);
        }
    }

    protected override Vector2 GetShellPosition()
    {
        // Random offset of up to half a unit on each axis.
        return new Vector2(
            Random.Range(-0.5f, 0.5f) + transform.position.x,
            Random.Range(-0.5f, 0.5f) + transform.position.y
        );
    }
}
