/*
 * A Circle with no added members; its own type serves as the type argument to CreateCircle<T>.
 */
using UnityEngine;

public class LinkCircle : Circle
{
    #region Constructors
    #endregion

    #region Privates
    #endregion
}
