/*
 * Timed area that applies a set of buffs to each space object on entry and removes them again on
 * exit. The base hook runs before the buffs change in both directions.
 */
using UnityEngine;

public class BuffEffect : DurableAreaOfEffect
{
    [SerializeField]
    private NonGenericBuff[] m_buffs;

    /// <summary>
    /// When the serialized array is null or empty, this falls back to every NonGenericBuff on this
    /// GameObject and caches that result in m_buffs.
    /// </summary>
    public NonGenericBuff[] Buffs
    {
        get
        {
            if (m_buffs == null || m_buffs.Length == 0)
            {
                m_buffs = GetComponents<NonGenericBuff>();
            }

            return m_buffs;
        }
    }

    protected override void StartEffect(SpaceObjectBehaviour spaceObject)
    {
        base.StartEffect(spaceObject);
        ApplyBuffs(spaceObject, true);
    }

    protected override void EndEffect(SpaceObjectBehaviour spaceObject)
    {
        base.EndEffect(spaceObject);
        ApplyBuffs(spaceObject, false);
    }

    /// <summary>
    /// Walks the buffs in array order: apply true calls Apply on each one, false calls Unapply.
    /// </summary>
    protected void ApplyBuffs(SpaceObjectBehaviour spaceObject, bool apply)
    {
        for (int i = 0; i < Buffs.Length; i++)
        {
            if (apply)
            {
                Buffs[i].Apply(spaceObject);
            }
            else
            {
                Buffs[i].Unapply(spaceObject);
            }
        }
    }
}
