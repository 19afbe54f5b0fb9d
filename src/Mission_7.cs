/*
 * Runs an area-triggered mission. Init wires seven circle triggers to handlers that spawn enemy
 * groups at matching spawn points, and subscribes to resource progress for one extra wave. Dispose
 * removes the trigger listeners and unsubscribes, so Init and Dispose must be paired. Most
 * handlers start SpawnRoutine coroutines that release ships one at a time after a delay, so a
 * single trigger entry can keep spawning for over a minute.
 */
using System.Collections;
using UnityEngine;

public class Mission_7 : MissionBase {
    public SpawnPoint spawnTop;
    public SpawnPoint spawnBottomLeft;
    public SpawnPoint spawnRight;
    public SpawnPoint spawnBottomRight;
    public SpawnPoint spawnLeft;

    public CircleAreaNodeTrigger2D triggerTop_1;
    public CircleAreaNodeTrigger2D triggerTop_2;
    public CircleAreaNodeTrigger2D triggerBottomLeft;
    public CircleAreaNodeTrigger2D triggerRight;
    public CircleAreaNodeTrigger2D triggerBottomRight;
    public CircleAreaNodeTrigger2D triggerLeft_1;
    public CircleAreaNodeTrigger2D triggerLeft_2;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour missleShip;

    private ResourceObjective resObjective;

    private int wave = 0;

    public override void Init() {
        base.Init();

        triggerTop_1.onEnter.AddListener(OnTopAreaEnter_1);
        triggerLeft_1.onEnter.AddListener(OnLeftAreaEnter_1);
        triggerTop_2.onEnter.AddListener(OnTopAreaEnter_2);
        triggerLeft_2.onEnter.AddListener(OnLeftAreaEnter_2);
        triggerRight.onEnter.AddListener(OnRightAreaEnter);
        triggerBottomLeft.onEnter.AddListener(OnBottomLeftAreaEnter);
        triggerBottomRight.onEnter.AddListener(OnBottomRightAreaEnter);

        resObjective = GetObjective<ResourceObjective>();

        if(resObjective != null) {
            resObjective.onResourceProgressChanged += OnResourceProgressChanged;
        }
    }

    public override void Dispose() {
        base.Dispose();

        // RemoveAllListeners clears every non-persistent listener on each trigger, not only the
        // ones added in Init.
        triggerTop_1.onEnter.RemoveAllListeners();
        triggerLeft_1.onEnter.RemoveAllListeners();
        triggerTop_2.onEnter.RemoveAllListeners();
        triggerLeft_2.onEnter.RemoveAllListeners();
        triggerRight.onEnter.RemoveAllListeners();
        triggerBottomLeft.onEnter.RemoveAllListeners();
        triggerBottomRight.onEnter.RemoveAllListeners();

        if(resObjective != null) {
            resObjective.onResourceProgressChanged -= OnResourceProgressChanged;
        }
    }

    private void OnTopAreaEnter_1() {
        spawnTop.Spawn(Difficulty.Int(3, 3, 5), laserShip);
    }

    private void OnLeftAreaEnter_1() {
        // Releases ships one every 2 s, starting 10 s after entry. With six ships, the first
        // arrives at 10 s and the last at 20 s.
        StartCoroutine(SpawnRoutine(spawnLeft, laserShip, Difficulty.Int(6, 6, 10), 2, 10));
    }

    private void OnTopAreaEnter_2() {
        // Starts two overlapping routines: a small group right away, one ship per second, then a
        // larger group from 30 s, two seconds apart.
        StartCoroutine(SpawnRoutine(spawnTop, laserShip, Difficulty.Int(2, 2, 3), 1, 0));
        StartCoroutine(SpawnRoutine(spawnTop, laserShip, Difficulty.Int(3, 3, 5), 2, 30));
    }

    private void OnLeftAreaEnter_2() {
        StartCoroutine(SpawnRoutine(spawnLeft, laserShip, Difficulty.Int(2, 2, 3), 1, 0));
        StartCoroutine(SpawnRoutine(spawnLeft, kamikazeShip, Difficulty.Int(6, 6, 10), 3, 30));
    }

    private void OnRightAreaEnter() {
        StartCoroutine(SpawnRoutine(spawnRight, kamikazeShip, Difficulty.Int(12, 12, 20), 2, 10));
        StartCoroutine(SpawnRoutine(spawnRight, missleShip, Difficulty.Int(2, 2, 3), 2, 70));
    }

    private void OnBottomRightAreaEnter() {
        spawnBottomRight.Spawn(Difficulty.Int(3, 3, 3), laserShip);
    }

    private void OnBottomLeftAreaEnter() {
        StartCoroutine(SpawnRoutine(spawnBottomLeft, kamikazeShip, Difficulty.Int(12, 12, 20), 2, 0));
        // A count of 1 and a delay of 60 make this one missile ship a minute after entry. The zero
        // deltaTime only follows that single spawn.
        StartCoroutine(SpawnRoutine(spawnBottomLeft, missleShip, 1, 0, 60));
    }

    /// <summary>
    /// This mission has only one threshold. Once wave is 1, later progress events do nothing.
    /// </summary>
    private void OnResourceProgressChanged(int resource) {
        if(resource > 4800 && wave == 0) {
            spawnBottomLeft.Spawn(Difficulty.Int(3, 3, 5), laserShip);
            spawnTop.Spawn(Difficulty.Int(4, 4, 6), laserShip);
            spawnRight.Spawn(Difficulty.Int(2, 2, 3), missleShip);
            wave++;
        }
    }

    /// <summary>
    /// Waits delay once, then spawns one ship count times, waiting deltaTime after each. The total
    /// length is delay + count × deltaTime, and a count of 0 spawns nothing after the wait.
    /// </summary>
    private IEnumerator SpawnRoutine(SpawnPoint spawn, BaseSpaceshipBehaviour ship, int count, float deltaTime, float delay) {
        yield return new WaitForGameSeconds(delay);

        for(int i = 0; i < count; i++) {
            spawn.Spawn(1, ship);
            yield return new WaitForGameSeconds(deltaTime);
        }
    }
}
