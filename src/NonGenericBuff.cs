/*
 * Untyped buff base, so buffs of different value types can share one array and be matched by
 * characteristic.
 */
using UnityEngine;

public abstract class NonGenericBuff : MonoBehaviour
{
    public CharacteristicType characteristic;

    public abstract void Apply(SpaceObjectBehaviour obj);
    public abstract void Unapply(SpaceObjectBehaviour obj);
}
