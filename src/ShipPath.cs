/*
 * Holds an array of waypoints and a line renderer reference set in the Inspector.
 */
using UnityEngine;

public class ShipPath : MonoBehaviour
{
    #region Fields
    public Vector3[] wayPoints;

    [SerializeField]
    private LineRenderer line;
    #endregion
}
