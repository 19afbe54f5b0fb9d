/*
 * Tutorial-style mission that reacts to resource progress and to weapon construction. Init
 * subscribes to the resource objective's progress and to the map's node-added event. Each weapon
 * structure that is added gets a one-shot build-finished handler, which counts weapons, opens the
 * upgrade dialog after the first and the end dialog after the third, and starts a short coroutine
 * that sends laser ships at that weapon.
 */
using UnityEngine;
using System.Collections;

public class Mission_2 : MissionBase
{
    public DialogData startDialog;
    public DialogData upgradeDialog;
    public DialogData endDialog;

    public SpawnPoint spawnT;

    public EnemyAttackSpaceshipBehaviour laserShip;

    ResourceObjective resObjective;
    BuildObjective buildObjective;

    bool enemiesSpawned;
    byte weaponsBuilded;

    public override void Init()
    {
        base.Init();
        resObjective = this.GetObjective<ResourceObjective>();
        buildObjective = this.GetObjective<BuildObjective>();
        if (resObjective != null)
        {
            resObjective.onResourceProgressChanged += OnResourceProgressChanged;
        }
        Game.Instance.map.onNodeBehaviourAdded += OnNodeAdded;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (resObjective != null)
        {
            resObjective.onResourceProgressChanged -= OnResourceProgressChanged;
        }
        // Game.Instance is checked because it may already be gone when the mission is disposed.
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= OnNodeAdded;
        }
    }

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        weaponsBuilded = 0;
        enemiesSpawned = false;
    }

    void OnResourceProgressChanged(int resource)
    {
        // Above 700 the first laser ship spawns once. Because of the else-if, the end dialog check
        // only runs on calls that skip the spawn branch: for example, 960 before any spawn only
        // spawns, and a later call at 960 opens the dialog.
        if (resource > 700 && !enemiesSpawned)
        {
            enemiesSpawned = true;
            spawnT.Spawn(1, laserShip);
        }
        else
        if (resource > 950 && !endDialog.IsFinished)
        {
            Game.Instance.dialogs.StartDialog(endDialog);
        }
    }

    void OnNodeAdded(NodeBehaviour node)
    {
        // Nodes that are not weapons fail the as-cast and are ignored.
        WeaponStructure weaponStructure = node as WeaponStructure;
        if (weaponStructure != null)
        {
            weaponStructure.onBuildingFinished += OnWeaponBuilded;
        }
    }

    void OnWeaponBuilded(NodeBehaviour weaponStructure)
    {
        weaponsBuilded++;

        // Only the counts 1 and 3 open dialogs, and each dialog is skipped if it has already
        // finished. Every build still spawns enemies.
        switch (weaponsBuilded)
        {
            //first weapon builded
            case 1:
                if (!upgradeDialog.IsFinished)
                {
                    Game.Instance.dialogs.StartDialog(upgradeDialog);
                }
                break;
            //3 builded
            case 3:
                if (!endDialog.IsFinished)
                {
                    Game.Instance.dialogs.StartDialog(endDialog);
                }
                break;
        }

        // The handler removes itself, so each weapon structure is counted only once.
        weaponStructure.onBuildingFinished -= OnWeaponBuilded;
        StartCoroutine(SpawnEnemiesRoutine(weaponStructure));
    }

    IEnumerator SpawnEnemiesRoutine(SpaceObjectBehaviour target)
    {
        // Setting the flag here also stops the 700-resource spawn from firing later.
        enemiesSpawned = true;
        spawnT.Spawn(1, laserShip, target);

        yield return new WaitForGameSeconds(40f);
        spawnT.Spawn(Difficulty.Int(1, 1, 2), laserShip, target);
    }
}
