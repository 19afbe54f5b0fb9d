/*
 * Empty component used as the type of MissionBase.map.
 */
using UnityEngine;

public class MissionMap : MonoBehaviour
{
}
