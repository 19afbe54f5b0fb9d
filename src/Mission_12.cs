/*
 * Escort mission where the target ship sits still under laser attack until it is first damaged,
 * then follows its path while timed waves arrive. Begin places the ship on the map and spawns
 * laser ships aimed at it. Init subscribes CheckTargetHP to the ship's health changes, which moves
 * the wave counter through two health thresholds, and Dispose removes that subscription.
 */
using UnityEngine;
using System.Collections;

public class Mission_12 : MissionBase
{
    public EscortedShip targetShip;
    public ShipPath shipPath;
    public SpawnPoint shipSpawner;
    public SpawnPoint left;
    public SpawnPoint topLeft;
    public SpawnPoint top;
    public SpawnPoint topRight;
    public SpawnPoint right;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour missileShip;

    /// <summary>
    /// Stage counter for CheckTargetHP: 0 = not yet hit, 1 = moving, 2 = final wave sent. Each
    /// stage fires once.
    /// </summary>
    uint wave;

    public override void Init()
    {
        base.Init();
        wave = 0;
        targetShip.onHealthChanged += CheckTargetHP;
    }

    public override void Dispose()
    {
        base.Dispose();
        // The null check covers the case where the ship reference is already gone when the mission
        // is disposed.
        if (targetShip != null)
        {
            targetShip.onHealthChanged -= CheckTargetHP;
        }
    }

    public override void Begin()
    {
        base.Begin();

        Game.Instance.map.AddSpaceObject(targetShip);
        targetShip.InitShip(shipPath);
        shipSpawner.Spawn(Difficulty.Int(12, 12, 20), laserShip, targetShip);
    }

    void CheckTargetHP(SpaceObjectBehaviour obj)
    {
        float healthRatio = targetShip.Health / targetShip.MaxHealth;
        // Only one branch runs per health change: a ship still at stage 0 never reaches the
        // else-if, so a single hit advances the counter by at most one stage, even one that drops
        // health below 0.3.
        if (wave == 0 && healthRatio < 0.95f)
        {
            wave++;
            targetShip.StartMoving();
            StartCoroutine(DelayedAttack());
        }
        else if (wave == 1 && healthRatio < 0.3f)
        {
            wave++;
            // The final wave's count is fixed at 20 and is not scaled by Difficulty, unlike the
            // other waves here.
            topLeft.SpawnForTime(20, 30f, laserShip);
        }

    }

    IEnumerator DelayedAttack()
    {
        // Kamikazes come 100 game seconds after movement starts, and lasers 300 seconds after it.
        yield return new WaitForGameSeconds(100f);
        right.SpawnForTime(Difficulty.Int(25, 25, 40), 30f, kamikazeShip);
        yield return new WaitForGameSeconds(200f);
        top.SpawnForTime(Difficulty.Int(18, 18, 30), 60f, laserShip);
    }
}
