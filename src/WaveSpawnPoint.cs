using UnityEngine;

/// <summary>
/// Спаун поинт, корабли которого появляются в прямоугольной области по ширине построек, как бы волной идут в сторону построек
/// Используется для кораблей, которые не могут двигатьяс в обратном направлении
/// </summary>
public class WaveSpawnPoint : SpawnPoint
{
    protected override Vector2 GetNewSpawnPosition()
    {
        // Ships appear on a line along the point's local right axis, within ±radius of its center.
        return transform.position + transform.right * UnityEngine.Random.Range(-radius, radius);
    }
}
