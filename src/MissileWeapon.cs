/*
 * Weapon that runs base tuning, then copies its detonationTimer into each missile shell.
 */
using UnityEngine;

public class MissileWeapon : Weapon
{
    public float detonationTimer;

    protected override void TuneShell(ShellBehaviour shell)
    {
        base.TuneShell(shell);

        var missile = shell as MissleBase;
        missile.detonationTime = detonationTimer;
    }
}
