/*
 * Spawn point whose ships emerge from warp. Each ship is placed FLY_LENGTH behind one of the
 * warpPoints, taken in turn. A container then carries it forward to that point while stretching
 * from a thin, tall shape to normal scale.
 */
using UnityEngine;

/// <summary>
/// Модифицированный спаун поинт, использующий варп-порталы для появления кораблей
/// </summary>
public class WarpSpawnPoint : SpawnPoint
{
    [SerializeField] RandPlayableClip sound;
	[SerializeField] WarpContainer warpContainerPrefab;
	const float FLY_LENGTH = 15;
	const float FLY_SPEED = 15;
    static readonly Vector3 WARP_SCALE = new Vector3(0.1f, 4, 1);

    int lastWarpPointIndex;

    public Vector3[] warpPoints;

    protected override Vector2 GetNewSpawnPosition()
    {
        int nextIndex = lastWarpPointIndex + 1;
        // The index wraps to 0, and the first spawn uses index 1 when there are two or more
        // points.
        nextIndex = nextIndex < warpPoints.Length ? nextIndex : 0;
        lastWarpPointIndex = nextIndex;
        return transform.position + warpPoints[nextIndex] - transform.up * FLY_LENGTH;
    }

	protected override BaseSpaceshipBehaviour SpawnShip(BaseSpaceshipBehaviour shipPrefab, SpaceObjectBehaviour target = null)
	{
		BaseSpaceshipBehaviour baseShip = base.SpawnShip(shipPrefab, target);

        StartCoroutine(WarpSpawnAnimationRoutine(baseShip));

        return baseShip;
	}

    System.Collections.IEnumerator WarpSpawnAnimationRoutine(BaseSpaceshipBehaviour spawnedShip)
	{
        WarpContainer warp = PoolManager.GetFromPool<WarpContainer>(warpContainerPrefab, Game.Instance.map);
        float progress = 0;
        warp.StartWarp(spawnedShip);
        sound.Play();

        Vector3 initPos = spawnedShip.transform.position;
		Vector3 endPos = initPos + transform.up * FLY_LENGTH;

        while(progress <= 1)
		{
			warp.transform.position = Vector3.Lerp(initPos, endPos, progress);
            warp.transform.localScale = Vector3.Lerp(WARP_SCALE, Vector3.one, progress);

            // Progress advances by unscaled time, so the game's time scale has no effect. At 60
            // frames per second each step adds 0.25, so the flight finishes in five frames.
            progress += Time.unscaledDeltaTime * FLY_SPEED;
            yield return null;
		}

        warp.EndWarp();
	}
}
