using System;
using UnityEngine;

/// <summary>
/// texture and offset are the frame; the bar is a left end, a centre stretched to
/// timerPerct * desiredWidth, and a right end.
/// </summary>
[Serializable]
public class TimerGUI : TextureGUI
{
	public Texture textureLEnd;

	public Vector2 offsetLEnd;

	public Texture textureCenter;

	public Vector2 offsetCenter;

	public Texture textureREnd;

	public Vector2 offsetREnd;

	public float desiredWidth = 400f;

	public float timerPerct = 1f;

	public virtual void setTime(float percent)
	{
		this.timerPerct = percent;
	}
}
