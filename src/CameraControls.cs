using UnityEngine;

/// <summary>
/// Touch controls of the world camera: a drag pans the view unless panning is locked, and the
/// touch point is kept in world space. The view starts at the loaded mission's camera position.
/// </summary>
public class CameraControls : MonoBehaviour
{
    public Camera mainCamera;

    [HideInInspector]
    public bool lockPaning;

    [SerializeField]
    private float defaultViewSize = 7f;

    /// <summary>
    /// View size against the default one: 2 when the view is twice as wide.
    /// </summary>
    public float Zoom
    {
        get { return mainCamera.orthographicSize / defaultViewSize; }
    }

    /// <summary>
    /// World point under the current touch, or under the last one once it has ended.
    /// </summary>
    public Vector2 CurrentPressWorldPosition { get; private set; }

    public void SetViewSize(float size)
    {
        mainCamera.orthographicSize = size;
    }

    private void OnEnable()
    {
        MonoSingletone<Game>.Instance.missions.onCurrentMissionLoaded += MoveToMissionStart;
    }

    private void OnDisable()
    {
        if (MonoSingletone<Game>.Instance != null)
            MonoSingletone<Game>.Instance.missions.onCurrentMissionLoaded -= MoveToMissionStart;
    }

    private void MoveToMissionStart(MissionBase mission)
    {
        var position = mission.initialCameraPosition;
        mainCamera.transform.position = new Vector3(position.x, position.y, mainCamera.transform.position.z);
    }

    private void Update()
    {
        if (Input.touchCount != 1)
            return;

        var touch = Input.GetTouch(0);
        Vector2 touchWorldPosition = mainCamera.ScreenToWorldPoint(touch.position);

        // Panning keeps the world point that was pressed under the finger.
        if (touch.phase != TouchPhase.Began && !lockPaning)
        {
            mainCamera.transform.position += (Vector3)(CurrentPressWorldPosition - touchWorldPosition);
            touchWorldPosition = mainCamera.ScreenToWorldPoint(touch.position);
        }

        CurrentPressWorldPosition = touchWorldPosition;
    }
}
