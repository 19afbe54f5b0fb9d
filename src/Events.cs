/*
 * A simple publish/subscribe hub. EventsAgregator holds one readonly event object per game
 * notification, and callers reach the field they need to call Subscribe, Unsubscribe or Publish on
 * it. Each event class wraps a private C# event, so outside code can only add or remove handlers
 * through these methods and raise the event through Publish. Publish with no subscribers does
 * nothing, because of the null-conditional invoke. Handlers run synchronously on the publishing
 * thread, in the order they subscribed. AgregatedEventBase has no members and serves only as a
 * common base type.
 */
using System;
using UnityEngine.Events;

#region Events agregator

public class AgregatedEventBase { }

public class AgregatedEvent : AgregatedEventBase
{
    /// <summary>
    /// Handlers combine into a multicast delegate. Subscribing the same callback twice makes it run
    /// twice per Publish, and one Unsubscribe removes only one copy.
    /// </summary>
    private event Action action;

    public void Publish()
    {
        action?.Invoke();
    }

    public void Subscribe(Action callback)
    {
        action += callback;
    }

    /// <summary>
    /// Removing a callback that was never added changes nothing.
    /// </summary>
    public void Unsubscribe(Action callback)
    {
        action -= callback;
    }
}

/// <summary>
/// The same pattern as AgregatedEvent, except that every handler receives one payload of type T.
/// </summary>
public class AgregatedGenericEvent<T> : AgregatedEventBase
{
    private event Action<T> action;

    public void Publish(T obj)
    {
        action?.Invoke(obj);
    }

    public void Subscribe(Action<T> callback)
    {
        action += callback;
    }

    public void Unsubscribe(Action<T> callback)
    {
        action -= callback;
    }
}

public class EventsAgregator
{
    /// <summary>
    /// Because the fields are readonly, each event object stays fixed, and subscriptions made on it
    /// are never lost to a replaced instance.
    /// </summary>
    public readonly SpaceObjectSelectedEvent objectSelected = new SpaceObjectSelectedEvent();
    public readonly SpaceObjectDeselectedEvent objectDeselected = new SpaceObjectDeselectedEvent();

    public readonly WorldDragBeginEvent dragBegin = new WorldDragBeginEvent();
    public readonly WorldDragFinishEvent dragFinish = new WorldDragFinishEvent();

    public readonly AddMapSignalEvent addMapSignal = new AddMapSignalEvent();
    public readonly RemoveMapSignalEvent removeMapSignal = new RemoveMapSignalEvent();

    public readonly AgregatedEvent onWaveStart = new AgregatedEvent();
    public readonly AgregatedEvent onWaveEnd = new AgregatedEvent();
    public readonly AgregatedGenericEvent<float> onWaveTimer = new AgregatedGenericEvent<float>();

    public readonly AgregatedGenericEvent<SpaceObjectBehaviour> onNodeBuilded = new AgregatedGenericEvent<SpaceObjectBehaviour>();
}
#endregion

#region Events classes
/// <summary>
/// This and the typed classes below behave like AgregatedGenericEvent with their argument type, but
/// each is a distinct class.
/// </summary>
public class SpaceObjectSelectedEvent : AgregatedEventBase
{
    private event Action<SpaceObjectBehaviour> onSelect;

    public void Publish(SpaceObjectBehaviour selectableObject)
    {
        onSelect?.Invoke(selectableObject);
    }

    public void Subscribe(Action<SpaceObjectBehaviour> callback)
    {
        onSelect += callback;
    }

    public void Unsubscribe(Action<SpaceObjectBehaviour> callback)
    {
        onSelect -= callback;
    }
}

public class SpaceObjectDeselectedEvent : AgregatedEventBase
{
    private event Action<SpaceObjectBehaviour> onDeselect;

    public void Publish(SpaceObjectBehaviour selectableObject)
    {
        onDeselect?.Invoke(selectableObject);
    }

    public void Subscribe(Action<SpaceObjectBehaviour> callback)
    {
        onDeselect += callback;
    }

    public void Unsubscribe(Action<SpaceObjectBehaviour> callback)
    {
        onDeselect -= callback;
    }
}

/// <summary>
/// The drag events carry a NodeBehaviour rather than a SpaceObjectBehaviour.
/// </summary>
public class WorldDragBeginEvent : AgregatedEventBase
{
    private event Action<NodeBehaviour> onDragBegin;

    public void Publish(NodeBehaviour selectableObject)
    {
        onDragBegin?.Invoke(selectableObject);
    }

    public void Subscribe(Action<NodeBehaviour> callback)
    {
        onDragBegin += callback;
    }

    public void Unsubscribe(Action<NodeBehaviour> callback)
    {
        onDragBegin -= callback;
    }
}

public class WorldDragFinishEvent : AgregatedEventBase
{
    private event Action<NodeBehaviour> onDragFinish;

    public void Publish(NodeBehaviour selectableObject)
    {
        onDragFinish?.Invoke(selectableObject);
    }

    public void Subscribe(Action<NodeBehaviour> callback)
    {
        onDragFinish += callback;
    }

    public void Unsubscribe(Action<NodeBehaviour> callback)
    {
        onDragFinish -= callback;
    }
}

/// <summary>
/// The add and remove pair passes the affected MapSignal to handlers.
/// </summary>
public class AddMapSignalEvent : AgregatedEventBase
{
    private event Action<MapSignal> onAdd;

    public void Publish(MapSignal signal)
    {
        onAdd?.Invoke(signal);
    }

    public void Subscribe(Action<MapSignal> callback)
    {
        onAdd += callback;
    }

    public void Unsubscribe(Action<MapSignal> callback)
    {
        onAdd -= callback;
    }
}

public class RemoveMapSignalEvent : AgregatedEventBase
{
    private event Action<MapSignal> onRemove;

    public void Publish(MapSignal signal)
    {
        onRemove?.Invoke(signal);
    }

    public void Subscribe(Action<MapSignal> callback)
    {
        onRemove += callback;
    }

    public void Unsubscribe(Action<MapSignal> callback)
    {
        onRemove -= callback;
    }
}
#endregion
