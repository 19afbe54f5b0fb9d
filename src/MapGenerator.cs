/*
 * Rebuilds a map's resource objects from MapData by matching each saved prefab ID against
 * asteroidsPrefabs.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public string mapDataName;
    public Vector2[] startPositions;

    private const string SAVE_PATH = "Assets/Data/Maps/{0}.asset";

    [SerializeField] private ResourceObject[] asteroidsPrefabs;

    public void LoadMapData(MapData map)
    {
        GameObject asteroidClone = null;
        for (int i = 0; i < map.resourcesLocation.Length; i++)
        {
            for (int j = 0; j < asteroidsPrefabs.Length; j++)
            {
                // The first prefab with a matching ID is used; a location whose ID matches no
                // prefab is skipped without notice.
                if(map.resourcesLocation[i].prefabID == asteroidsPrefabs[j].PrefabID)
                {
                    asteroidClone = Instantiate(asteroidsPrefabs[j].gameObject);
                    // Parenting first and then setting the local position and rotation places the
                    // clone relative to this transform, matching the local values that MapData
                    // recorded.
                    asteroidClone.transform.SetParent(transform);
                    asteroidClone.transform.localPosition = map.resourcesLocation[i].position;
                    asteroidClone.transform.localEulerAngles = new Vector3(0, 0, map.resourcesLocation[i].rotationZ);
                    break;
                }
            }
        }
    }
}
