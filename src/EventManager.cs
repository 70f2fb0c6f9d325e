using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Named events between the level's parts. A listener whose object was destroyed with its scene is
/// dropped instead of called.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, List<UnityAction>> events = new Dictionary<string, List<UnityAction>>();

    public static void StartListening(string eventName, UnityAction listener)
    {
        List<UnityAction> listeners;
        if (!events.TryGetValue(eventName, out listeners))
        {
            listeners = new List<UnityAction>();
            events.Add(eventName, listeners);
        }
        listeners.Add(listener);
    }

    public static void StopListening(string eventName, UnityAction listener)
    {
        List<UnityAction> listeners;
        if (events.TryGetValue(eventName, out listeners))
        {
            listeners.Remove(listener);
        }
    }

    public static void TriggerEvent(string eventName)
    {
        List<UnityAction> listeners;
        if (!events.TryGetValue(eventName, out listeners))
            return;

        // Runs over a copy, so listeners may start or stop listening while the event runs.
        foreach (var listener in listeners.ToArray())
        {
            var owner = listener.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null)
            {
                listeners.Remove(listener);
                continue;
            }
            listener();
        }
    }
}
