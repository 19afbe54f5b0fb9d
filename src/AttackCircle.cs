/*
 * A Circle with no added members; its own type can serve as the type argument to CreateCircle<T>.
 */
using UnityEngine;

public class AttackCircle : Circle
{
    #region Constructors
    #endregion

    #region Privates
    #endregion
}
