/*
 * Keeps one lazily created registry that maps event names to UnityEvents, so code can subscribe,
 * unsubscribe and fire parameterless events by string through static calls that all share the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager {
    private readonly Dictionary<string, UnityEvent> eventDictionary;
    public static EventManager instance;

    private EventManager() {
        eventDictionary = new Dictionary<String, UnityEvent>();
    }

    public static EventManager Instance {
        get {
            // The first read creates the manager, and later reads return that same object.
            return instance ?? (instance = new EventManager());
        }
    }

    /// <summary>
    /// A name seen for the first time gets a new UnityEvent stored under it, so several listeners
    /// can collect on one name.
    /// </summary>
    public static void AddEventListener(string eventName, UnityAction listener) {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.AddListener(listener);
        } else {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveEventListener(string eventName, UnityAction listener) {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Names with no stored event are ignored, so triggering before any listener was added does
    /// nothing.
    /// </summary>
    public static void TriggerEvent(string eventName) {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.Invoke();
        }
    }
}
