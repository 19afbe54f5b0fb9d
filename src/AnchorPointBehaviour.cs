/*
 * Gives a point offset from its object: Position adds LocalPosition to the world position without
 * rotation or scale, so (1,2,0) at (5,0,0) gives (6,2,0).
 */
using UnityEngine;

public class AnchorPointBehaviour : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_localPosition;
    public Vector3 LocalPosition
    {
        get 
        { 
            return m_localPosition; 
        }
        set
        {
            m_localPosition = value;
        }
    }
    public Vector3 Position
    {
        get
        {
            return LocalPosition + transform.position;
        }
    }   
}
