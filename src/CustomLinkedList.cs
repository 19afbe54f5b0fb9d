using System.Collections.Generic;

/// <summary>
/// Linked list with a set beside it, so Contains does not walk the list. Each value is expected
/// at most once.
/// </summary>
public class CustomLinkedList<T> : LinkedList<T>
{
    private readonly HashSet<T> values = new HashSet<T>();

    public new bool Contains(T value)
    {
        return values.Contains(value);
    }

    public new LinkedListNode<T> AddLast(T value)
    {
        values.Add(value);
        return base.AddLast(value);
    }

    public new bool Remove(T value)
    {
        values.Remove(value);
        return base.Remove(value);
    }

    public new void Clear()
    {
        values.Clear();
        base.Clear();
    }
}
