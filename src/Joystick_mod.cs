using System;
using UnityEngine;

/// <summary>
/// A touch zone in screen pixels from the bottom-left. A finger inside it makes position its offset
/// from the zone's centre, -1..1 on each axis.
/// </summary>
[Serializable]
public class Joystick_mod : MonoBehaviour
{
	public Rect touchZone;

	public Vector2 position;

	private bool fingerDown;

	public virtual bool IsFingerDown()
	{
		return this.fingerDown;
	}

	public virtual void Update()
	{
		this.position = Vector2.zero;
		this.fingerDown = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 touch = Input.GetTouch(i).position;
			if (this.touchZone.Contains(touch))
			{
				this.fingerDown = true;
				this.position = new Vector2((touch.x - this.touchZone.center.x) / (this.touchZone.width / 2f), (touch.y - this.touchZone.center.y) / (this.touchZone.height / 2f));
			}
		}
	}
}
