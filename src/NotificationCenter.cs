/*
 * One center is created on first access to DefaultCenter and keeps, for each notification name, a
 * list of component observers without duplicates. Posting looks up that name's list and drops
 * destroyed observers. It then calls, by reflection, an instance method of the same name, public
 * or not, on each observer. When that method takes one parameter, it receives a Notification
 * carrying the sender.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

// Posting a name calls the method of that name on each live observer registered for it.
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;
    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            // A name gets its list on its first registration; registering the same component again
            // keeps a single entry.
            observers[name] = list = new List<Component>();
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Unity's == null is true for destroyed components, so this removes observers whose
        // objects are gone.
        list.RemoveAll(o => o == null);
        // A copy: observers may add observers or destroy others while being called.
        foreach (Component o in list.ToArray())
        {
            // Observers with no method of that name are skipped.
            MethodInfo m = o == null ? null : o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                // DoNotWrapExceptions lets an observer's exception surface as itself rather than
                // wrapped in TargetInvocationException, and that exception also ends the post for
                // the remaining observers.
                m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { new Notification(sender) } : null, null);
            }
        }
    }

    public class Notification
    {
        public Component sender;

        public Notification(Component sender)
        {
            this.sender = sender;
        }
    }
}
