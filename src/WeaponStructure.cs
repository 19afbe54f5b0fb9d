/*
 * Makes a node that links to the nearest energy structure and, once built, runs a loop that finds
 * the nearest valid enemy within range and fires at it while energy allows. The range limits are
 * kept as cached squares, filled in Awake and reset on each upgrade from the level prefab. The
 * loop idles while CurrentProcess is busy, so research pauses firing. Each successful shot takes
 * energyPerShot from EnergyBalance, and ReadyToShot refuses to fire while the balance is negative.
 */
using System.Collections;

using UnityEngine;

public class WeaponStructure : NodeBehaviour {
    [SerializeField] private float targetUpdateTimer = 0.15F;
    [SerializeField] protected float minShotDistance;
    [SerializeField] protected float maxShotDistance;
    
    /// <summary>
    /// Squared limits, so they can be compared with squared distances without a square root; they
    /// are kept in step only through the two properties.
    /// </summary>
    private float minSqrShotDistance;
    private float maxSqrShotDistance;

    private readonly WaitForGameSeconds aiDelay = new WaitForGameSeconds();

    public Weapon weapon;
    public float energyPerShot;

    protected SpaceObjectBehaviour target;

    public float MaxShotDistance {
        get { return maxShotDistance; }
        set {
            maxShotDistance = value;
            maxSqrShotDistance = maxShotDistance * maxShotDistance;
        }
    }

    public float MinShotDistance {
        get { return minShotDistance; }
        set {
            minShotDistance = value;
            minSqrShotDistance = minShotDistance * minShotDistance;
        }
    }

    /// <summary>
    /// Picks a new target when the current one is missing, destroyed or out of range. If none is
    /// found it waits targetUpdateTimer / localTimeScale, for example 0.15 / 2 = 0.075; a new
    /// target is used without delay.
    /// </summary>
    private IEnumerator AIRoutine() {
        while (true) {
            if (CurrentProcess.IsBusy) {
                yield return null;
                continue;
            }

            if (target == null || target.IsDestroyed || !InSqrAttackRange(Extensions.SqrDistance(transform.position, target.transform.position))) {
                target = GetNearestTarget();
                aiDelay.Update(target == null ? targetUpdateTimer / localTimeScale : 0);
                yield return aiDelay;
            } else if (ReadyToShot() && weapon.TryToShot(this, target)) {
                EnergyBalance -= energyPerShot;
            } else {
                // Waits one frame when not ready or when the shot fails.
                yield return null;
            }
        }
    }

    protected virtual bool ReadyToShot() { return EnergyBalance >= 0; }

    /// <summary>
    /// Returns the closest enemy that is not destroyed, is accepted by IsTargetForCurrentWeapon and
    /// lies within range, or null.
    /// </summary>
    protected virtual SpaceObjectBehaviour GetNearestTarget() {
        float minSqrDistance = float.MaxValue; float dist;
        SpaceObjectBehaviour nearestObj = null;
        SpaceObjectBehaviour obj;

        for (int i = 0; i < Game.Instance.map.EnemiesObjects.Count; i++) {
            obj = Game.Instance.map.EnemiesObjects[i];

            if (obj.IsDestroyed || !IsTargetForCurrentWeapon(obj)) { continue; }
            dist = Extensions.SqrDistance(transform.position, obj.transform.position);
            if (InSqrAttackRange(dist) && dist < minSqrDistance) {
                minSqrDistance = dist;
                nearestObj = obj;
            }
        }

        return nearestObj;
    }

    /// <summary>
    /// Both ends are excluded. Example: a minimum of 2 and a maximum of 10 give squares 4 and 100;
    /// distance 3 (square 9) is in range, but distance 10 exactly is not.
    /// </summary>
    protected bool InSqrAttackRange(float distance) { return distance > minSqrShotDistance && distance < maxSqrShotDistance; }

    protected override void Awake() {
        base.Awake();
        // Limits this node to one neighbour, which HaveFreeConnections checks when other nodes
        // consider linking to it.
        maxNeighboursCount = 1;
        // Assigning through the properties fills the cached squares from the inspector values.
        MaxShotDistance = maxShotDistance; MinShotDistance = minShotDistance;
    }

    protected override void UpdateTempLinks() {
        base.UpdateTempLinks();
        // Preview only: the link stays dotted and uncommitted while the node is being placed.
        ConnectWithNearestNode(false, SpaceObjectCategoty.STRUCTURE_ENERGY);
    }

    public override void OnWorldDragFinish() { base.OnWorldDragFinish(); }

    protected override void OnFinishBuildingProcess() {
        base.OnFinishBuildingProcess();
        StartCoroutine(AIRoutine());
    }

    protected override void OnStartBuildingProcess() {
        base.OnStartBuildingProcess();
        // Commits the link to the nearest energy structure when building starts.
        ConnectWithNearestNode(true, SpaceObjectCategoty.STRUCTURE_ENERGY);
    }

    protected override void OnFinishUpgradingProcess() {
        base.OnFinishUpgradingProcess();

        // The level prefabs must be WeaponStructure instances, because their firing stats are
        // copied onto this node and its weapon.
        WeaponStructure weaponStructure = CurrentLevelData.objectPrefab as WeaponStructure;
        energyPerShot = weaponStructure.energyPerShot;
        MaxShotDistance = weaponStructure.MaxShotDistance;
        MinShotDistance = weaponStructure.MinShotDistance;
        weapon.coolDownTimer = weaponStructure.weapon.coolDownTimer;
        weapon.damageMultiplier = weaponStructure.weapon.damageMultiplier;
    }

    protected virtual bool IsTargetForCurrentWeapon(SpaceObjectBehaviour targetObject) { return true; }
}
