using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named-event observer list: a component registers a callback under an event name and removes it
/// by name when it goes away.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    readonly Dictionary<string, List<KeyValuePair<Component, Delegate>>> observers = new Dictionary<string, List<KeyValuePair<Component, Delegate>>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name, Action callback)
    {
        Add(observer, name, callback);
    }

    public void AddObserver(Component observer, string name, Action<object[]> callback)
    {
        Add(observer, name, callback);
    }

    /// <summary>
    /// Removes every callback the observer registered under name; removing one never added is
    /// harmless.
    /// </summary>
    public void RemoveObserver(Component observer, string name)
    {
        List<KeyValuePair<Component, Delegate>> list;
        if (observers.TryGetValue(name, out list))
        {
            list.RemoveAll(entry => ReferenceEquals(entry.Key, observer));
        }
    }

    void Add(Component observer, string name, Delegate callback)
    {
        List<KeyValuePair<Component, Delegate>> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<KeyValuePair<Component, Delegate>>();
            observers[name] = list;
        }
        list.Add(new KeyValuePair<Component, Delegate>(observer, callback));
    }
}
