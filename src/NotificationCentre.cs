using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dispatches by name: posting a name sends that message to every observer registered under it.
/// </summary>
public class NotificationCentre
{
    static List<KeyValuePair<string, Component>> observers = new List<KeyValuePair<string, Component>>();

    public static void AddObserver(Component observer, string name)
    {
        observers.Add(new KeyValuePair<string, Component>(name, observer));
    }

    /// <summary>
    /// SendMessage runs a handler that returns IEnumerator as a coroutine. Observers whose object
    /// was destroyed are skipped.
    /// </summary>
    public static void PostNotification(string name)
    {
        foreach (KeyValuePair<string, Component> entry in observers.ToArray())
        {
            if (entry.Key == name && entry.Value != null)
                entry.Value.gameObject.SendMessage(name);
        }
    }
}
