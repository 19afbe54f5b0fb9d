/*
 * On Start, optionally spawns count ships of its spawn point's default prefab, with this nest as
 * their defence target.
 */
using UnityEngine;

public class SpawnNest : SpaceObjectBehaviour
{
    [SerializeField] DifficultyInt count;
    [SerializeField] bool spawnAtStart;
    [SerializeField] SpawnPoint spawnPoint;

    void Start()
    {
        if (spawnAtStart)
            Spawn();
    }

    public void Spawn()
    {
        spawnPoint.Spawn(count, spawnPoint.ship, this);
    }
}
