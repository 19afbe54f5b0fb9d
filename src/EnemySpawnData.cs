/*
 * Serializable record pairing an enemy ship with its spawn point, count, delays and target.
 */
using UnityEngine;

[System.Serializable]
public struct EnemySpawnData
{
	public SpawnPoint spawnPoint;
	public EnemyAttackSpaceshipBehaviour enemyShip;
	public DifficultyInt count;
	public float delay;
	public float spawnDelta;
	public SpaceObjectBehaviour target;
}
