/*
 * Carries a notification's sender, its name and an optional payload, which the two-argument
 * constructor leaves null.
 */
using System;

[Serializable]
public class Notification
{
	public object sender;

	public string name;

	public object data;

	public Notification(object aSender, string aName)
	{
		this.sender = aSender;
		this.name = aName;
		this.data = null;
	}

	public Notification(object aSender, string aName, object aData)
	{
		this.sender = aSender;
		this.name = aName;
		this.data = aData;
	}
}
