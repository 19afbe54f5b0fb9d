/*
 * Runs a two-stage mission. Reaching the map center spawns a small ambush and plays a dialog.
 * Completing the position-control objective starts the protection timer, a dialog and a long timed
 * assault. Init looks up both objectives and subscribes to onCompleted, and Begin reads
 * protectObjective to put its protected object on the map, so Init must run before Begin. The
 * MissionRoutine timeline counts from that completion, not from Begin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Mission_8 : MissionBase {
    public SpawnPoint top;
    public SpawnPoint topRight;
    public SpawnPoint right;
    public SpawnPoint left;
    public SpawnPoint topLeft;

    public CircleAreaNodeTrigger2D mapCenterTrigger;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour missleShip;

    public DialogData mapCenterDialog;
    public DialogData retranslatorDialog;

    private ProtectForTimeObjectObjective protectObjective;
    private ControlPositionObjective positionObjective;

    private Coroutine missionRoutine;
    public override void Init() {
        base.Init();
        mapCenterTrigger.onEnter.AddListener(OnMapCenterReached);

        protectObjective = GetObjective<ProtectForTimeObjectObjective>();
        positionObjective = GetObjective<ControlPositionObjective>();
        if (positionObjective != null) {
            positionObjective.onCompleted += StartProtectionObjective;
        }
    }

    public override void Dispose() {
        base.Dispose();
        mapCenterTrigger.onEnter.RemoveAllListeners();

        if (positionObjective != null) {
            positionObjective.onCompleted -= StartProtectionObjective;
        }
    }

    // start protection object after completing control position object
    private void StartProtectionObjective() {
        // The timer and the assault start in the same call, so the assault's offsets count from
        // the moment the timer is started.
        protectObjective.StartTimer();
        missionRoutine = StartCoroutine(MissionRoutine());

        Game.Instance.dialogs.StartDialog(retranslatorDialog);
    }

    private void OnMapCenterReached() {
        left.Spawn(Difficulty.Int(2, 2, 4), laserShip);
        right.Spawn(Difficulty.Int(1, 1, 3), laserShip);

        Game.Instance.dialogs.StartDialog(mapCenterDialog);
    }

    public override void Begin() {
        base.Begin();
        // Relies on protectObjective having been assigned in Init. The protected object joins the
        // map here, before MissionRoutine can pass it to Spawn.
        Game.Instance.map.AddSpaceObject(protectObjective.ProtectedObject);

        // Stops a routine left over from a previous run. Begin does not restart it, because
        // StartProtectionObjective does that.
        if (missionRoutine != null) {
            StopCoroutine(missionRoutine);
        }
    }

    /// <summary>
    /// Spawns at 40, 80, 110, 190, 220, 260 and 300 s. A burst of kamikaze and missile groups
    /// follows one second apart from 400 to 404 s, and the last missile groups come at 444 and 445
    /// s.
    /// </summary>
    private IEnumerator MissionRoutine() {
        yield return new WaitForGameSeconds(40);

        top.Spawn(Difficulty.Int(3, 3, 5), laserShip, protectObjective.ProtectedObject);

        yield return new WaitForGameSeconds(40);

        topRight.Spawn(Difficulty.Int(2, 2, 3), missleShip, protectObjective.ProtectedObject);

        yield return new WaitForGameSeconds(30);

        topLeft.Spawn(Difficulty.Int(4, 4, 6), missleShip, protectObjective.ProtectedObject);
        // This call has no third argument, unlike the missile group spawned beside it, so these
        // laser ships get no protected object.
        left.Spawn(Difficulty.Int(3, 3, 6), laserShip);

        yield return new WaitForGameSeconds(80);

        topLeft.Spawn(Difficulty.Int(4, 4, 6), missleShip, protectObjective.ProtectedObject);
        topRight.Spawn(Difficulty.Int(4, 4, 6), missleShip, protectObjective.ProtectedObject);
        top.Spawn(Difficulty.Int(4, 4, 6), missleShip, protectObjective.ProtectedObject);
        right.Spawn(Difficulty.Int(3, 3, 6), laserShip);

        yield return new WaitForGameSeconds(30);
        left.Spawn(Difficulty.Int(12, 12, 20), kamikazeShip);

        yield return new WaitForGameSeconds(40);
        topLeft.Spawn(Difficulty.Int(6, 6, 10), missleShip, protectObjective.ProtectedObject);
        topRight.Spawn(Difficulty.Int(6, 6, 10), missleShip, protectObjective.ProtectedObject);

        yield return new WaitForGameSeconds(40);
        top.Spawn(Difficulty.Int(4, 4, 6), missleShip, protectObjective.ProtectedObject);
        topLeft.Spawn(Difficulty.Int(4, 4, 6), missleShip);

        yield return new WaitForGameSeconds(100);
        topLeft.Spawn(Difficulty.Int(6, 6, 10), kamikazeShip);
        yield return new WaitForGameSeconds(1);

        top.Spawn(Difficulty.Int(6, 6, 10), kamikazeShip, protectObjective.ProtectedObject);
        yield return new WaitForGameSeconds(1);

        topRight.Spawn(Difficulty.Int(6, 6, 10), kamikazeShip, protectObjective.ProtectedObject);
        yield return new WaitForGameSeconds(1);

        right.Spawn(Difficulty.Int(6, 6, 10), kamikazeShip, protectObjective.ProtectedObject);
        yield return new WaitForGameSeconds(1);

        top.Spawn(Difficulty.Int(9, 9, 15), missleShip, protectObjective.ProtectedObject);

        yield return new WaitForGameSeconds(40);
        topLeft.Spawn(Difficulty.Int(6, 6, 10), missleShip, protectObjective.ProtectedObject);
        yield return new WaitForGameSeconds(1);

        topRight.Spawn(Difficulty.Int(5, 5, 10), missleShip, protectObjective.ProtectedObject);
    }
}
