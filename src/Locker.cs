/*
 * Tracks which objects hold a lock, and counts as locked while any remain. List.Remove drops one
 * entry, so an object that locked twice must unlock twice.
 */
using System.Collections.Generic;

public class Locker
{
    #region PROPERTIES
    public bool IsLocked => lockers.Count > 0;

    private List<object> lockers = new List<object>();
    #endregion

    #region PUBLIC METHODS
    public void Lock(object locker)
    {
        lockers.Add(locker);
    }
    public void Unlock(object locker)
    {
        lockers.Remove(locker);
    }
    public void Reset()
    {
        lockers.Clear();
    }
    #endregion
}
