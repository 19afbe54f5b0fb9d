/*
 * A MissionBase with no added fields or behaviour.
 */
using UnityEngine;

public class Mission_10 : MissionBase
{

}
