using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One centre for the whole game. A posted notification reaches every live observer of its name
/// through SendMessage, so handlers may take the Notification or nothing.
/// </summary>
[Serializable]
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
		{
			defaultCenter = new NotificationCenter();
		}
		return defaultCenter;
	}

	public virtual void AddObserver(Component observer, string name)
	{
		if (!this.observers.ContainsKey(name))
		{
			this.observers[name] = new List<Component>();
		}
		if (!this.observers[name].Contains(observer))
		{
			this.observers[name].Add(observer);
		}
	}

	public virtual void PostNotification(Component aSender, string aName)
	{
		this.PostNotification(aSender, aName, null);
	}

	public virtual void PostNotification(Component aSender, string aName, object aData)
	{
		if (this.observers.ContainsKey(aName))
		{
			// Destroyed observers are dropped. SendMessage reaches every script on an object, so each
			// object gets the message once; the copy lets handlers add observers while it runs.
			this.observers[aName].RemoveAll(observer => !observer);
			foreach (GameObject target in this.observers[aName].Select(observer => observer.gameObject).Distinct().ToArray())
			{
				target.SendMessage(aName, new Notification(aSender, aName, aData));
			}
		}
	}
}
