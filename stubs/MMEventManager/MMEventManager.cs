// Stand-in for the MoreMountains MMTools event bus (global namespace): MMEventManager.TriggerEvent,
// the MMEventListener<T> interface and the EventRegister start/stop-listening helpers.
// Events are structs, delivered synchronously to the listeners of that exact type.
using System;
using System.Collections.Generic;

public interface MMEventListener<T>
{
    void OnMMEvent(T eventType);
}

public static class MMEventManager
{
    // Listeners per event type, in the order they started listening.
    static readonly Dictionary<Type, List<object>> listeners = new Dictionary<Type, List<object>>();

    /// <summary>Adds the listener unless it is already listening to <typeparamref name="T"/>.</summary>
    internal static void AddListener<T>(MMEventListener<T> listener) where T : struct
    {
        if (!listeners.TryGetValue(typeof(T), out var list))
        {
            list = new List<object>();
            listeners[typeof(T)] = list;
        }
        if (IndexOf(list, listener) < 0) list.Add(listener);
    }

    internal static void RemoveListener<T>(MMEventListener<T> listener) where T : struct
    {
        if (!listeners.TryGetValue(typeof(T), out var list)) return;
        int index = IndexOf(list, listener);
        if (index >= 0) list.RemoveAt(index);
    }

    /// <summary>
    /// Calls OnMMEvent on every listener of <typeparamref name="T"/>. Delivery goes over the list as
    /// it was when the event was triggered, so listeners may start or stop listening meanwhile.
    /// </summary>
    public static void TriggerEvent<T>(T newEvent) where T : struct
    {
        if (!listeners.TryGetValue(typeof(T), out var list)) return;
        foreach (var listener in list.ToArray()) ((MMEventListener<T>)listener).OnMMEvent(newEvent);
    }

    /// <summary>Drops every listener (the host calls it between worlds).</summary>
    internal static void Clear() => listeners.Clear();

    static int IndexOf(List<object> list, object listener)
    {
        for (int i = 0; i < list.Count; i++)
            if (ReferenceEquals(list[i], listener)) return i;
        return -1;
    }
}

public static class EventRegister
{
    public static void MMEventStartListening<T>(this MMEventListener<T> caller) where T : struct
    {
        MMEventManager.AddListener<T>(caller);
    }

    public static void MMEventStopListening<T>(this MMEventListener<T> caller) where T : struct
    {
        MMEventManager.RemoveListener<T>(caller);
    }
}
