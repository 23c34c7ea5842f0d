using System;
using UnityEngine;

/// <summary>
/// A point given as a fraction of the screen: (0, 0) is the top-left, (1, 0) the top-right.
/// </summary>
[Serializable]
public class Location
{
	public Vector2 relativePosition;

	public Vector2 offset;

	public virtual void updateLocation()
	{
		this.offset = new Vector2(this.relativePosition.x * Screen.width, this.relativePosition.y * Screen.height);
	}
}
