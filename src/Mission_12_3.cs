/*
 * Mission with no behaviour of its own beyond what MissionBase provides.
 */
using UnityEngine;

public class Mission_12_3 : MissionBase
{
}
