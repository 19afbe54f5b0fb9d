/*
 * Scripted attack timeline: Begin starts one coroutine that waits fixed game-second delays and
 * then sends ship types from named spawn points, some all at once and some spread out with
 * SpawnForTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Mission_11 : MissionBase
{
	public SpawnPoint bottomRight;
	public SpawnPoint bottom;
	public SpawnPoint bottomLeft;
	public SpawnPoint left;
	public SpawnPoint topLeft;

	public EnemyAttackSpaceshipBehaviour kamikazeShip;
	public EnemyAttackSpaceshipBehaviour laserShip;
	public EnemyAttackSpaceshipBehaviour missileShip;
	public EnemyAttackSpaceshipBehaviour heavyLaserShip;
	public EnemyAttackSpaceshipBehaviour motherShip;


	Coroutine missionRoutine;
	public override void Begin()
	{
		base.Begin();
		// Stopping the previous routine keeps a second Begin from running two timelines at once.
		if(missionRoutine != null)
        {
			StopCoroutine(missionRoutine);
        }
		missionRoutine = StartCoroutine(MissionRoutine());
	}

	IEnumerator MissionRoutine()
    {
		// The delays add up, so spawns happen 40, 230, 270, 570, 670, 770, 1000 and 1040 game
		// seconds after Begin, ending with a single mothership from the left.
		yield return new WaitForGameSeconds(40);
		bottomLeft.SpawnForTime(Difficulty.Int(18, 18, 30), 150, laserShip);
		yield return new WaitForGameSeconds(190);
		left.Spawn(Difficulty.Int(3, 3, 5), missileShip);
		yield return new WaitForGameSeconds(40);
		bottomLeft.SpawnForTime(Difficulty.Int(9, 9, 15), 100, missileShip);
		yield return new WaitForGameSeconds(300);
		bottomRight.SpawnForTime(Difficulty.Int(18, 18, 30), 20, kamikazeShip);
		yield return new WaitForGameSeconds(100);
		left.SpawnForTime(Difficulty.Int(2, 2, 3), 100, motherShip); 
		left.SpawnForTime(Difficulty.Int(1, 1, 3), 100, motherShip);
		topLeft.SpawnForTime(Difficulty.Int(18, 18, 30), 200, laserShip);
		topLeft.SpawnForTime(Difficulty.Int(3, 3, 4), 100, heavyLaserShip);
		yield return new WaitForGameSeconds(100);
		bottomRight.SpawnForTime(Difficulty.Int(40, 60, 100), 200, kamikazeShip);
		topLeft.SpawnForTime(Difficulty.Int(18, 18, 30), 200, laserShip);
		yield return new WaitForGameSeconds(230);
		bottomLeft.SpawnForTime(Difficulty.Int(12, 12, 20), 200, laserShip);
		bottomRight.SpawnForTime(Difficulty.Int(1, 1, 3), 20, heavyLaserShip);
		yield return new WaitForGameSeconds(40);
		left.Spawn(1, motherShip);
	}
}
