/*
 * Loads the background prefab named by the generated mission from Resources and places the new
 * instance under root when this object awakes.
 */
using UnityEngine;

public class BackgroundLoader : MonoBehaviour
{
    private const string BACKGROUND_PATH = "GeneratedMissions/Backgrounds/";

    [SerializeField] private Transform root;
    [SerializeField] private MissionGenerator generator;

    public void Awake()
    {
        // Reading MissionData generates the mission on first access; if no prefab has that name,
        // Resources.Load returns null and Instantiate throws.
        var background = Instantiate(Resources.Load<GameObject>(BACKGROUND_PATH + generator.MissionData.backgroundName));
        background.transform.SetParent(root);
    }
}
