/*
 * Serializable map layout: start positions, plus each resource object's prefab ID, local position
 * and Z rotation. The constructor captures this data from placed ResourceObjects, and MapGenerator
 * rebuilds the objects from it.
 */
using System;
using UnityEngine;

[Serializable]
public struct ObjectLocationData
{
	public int prefabID;
	public Vector2 position;
	public float rotationZ;

	public ObjectLocationData(int id, Vector2 pos, float rot)
	{
		prefabID = id;
		position = pos;
		rotationZ = rot;
	}
}

[CreateAssetMenu(menuName = "Missions/MapData")]
public class MapData : ScriptableObject
{
    public Vector2[] startPositions;
    public ObjectLocationData[] resourcesLocation;	

    public MapData()
    {
    }

    public MapData(Vector2[] positions, ResourceObject[] resources)
    {
        // The positions array is stored by reference, not copied.
        startPositions = positions;
        resourcesLocation = new ObjectLocationData[resources.Length];
        for (int j = 0; j < resources.Length; j++)
        {
            // Local transform values are saved, so the layout is relative to the resources'
            // parent.
            resourcesLocation[j] = new ObjectLocationData(resources[j].PrefabID, resources[j].transform.localPosition, resources[j].transform.localEulerAngles.z);
        }
    }
}
