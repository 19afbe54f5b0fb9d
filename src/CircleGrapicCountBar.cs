/*
 * A count bar that lays its spawned objects along an arc of a circle after each SetCount and can
 * tint a circle image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleGrapicCountBar : FixedObjectsCountBar
{
    [SerializeField]
    private Image circle;
    public float radius;
    public float spacing;

    public override void SetCount(int count)
    {
        base.SetCount(count);
        Reposition();
    }

    private void Reposition()
    {
        if (spawnedObjects == null || spawnedObjects.Count == 0)
            return;

        // This is the step between neighbours; with radius 100 and spacing 50 it is PI * 50 / 100
        // = PI/2.
        float angle = Mathf.PI * spacing / radius;
        // The arc is centred on PI, where the position is (0, -radius), straight below the centre;
        // for example, three objects with step PI/2 start at PI/2.
        float angleOffset = Mathf.PI - ((spawnedObjects.Count - 1) * angle / 2);
        for (int i = 0; i < spawnedObjects.Count; i++)
        {
            //Revers ordering
            int id = spawnedObjects.Count - i - 1;
            // Objects are placed from last to first, so the last spawned object takes the first
            // angle.
            spawnedObjects[id].transform.localPosition = new Vector3(radius * Mathf.Sin(i * angle + angleOffset), radius * Mathf.Cos(i * angle + angleOffset));
        }
    }

    public void SetColor(Color color)
    {
        if (circle != null)
            circle.color = color;
    }
}
