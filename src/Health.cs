using System;
using UnityEngine;

/// <summary>
/// The player's hit points, full at the start and on Reset. PlayerHit takes the notification's
/// data off; reaching zero posts GameOver once.
/// </summary>
[Serializable]
public class Health : MonoBehaviour
{
	public int maxHealth = 5;

	private int hitPoints;

	public virtual void Start()
	{
		this.Reset();
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayerHit");
		NotificationCenter.DefaultCenter().AddObserver(this, "Reset");
	}

	public virtual void Reset()
	{
		this.hitPoints = this.maxHealth;
	}

	public virtual void PlayerHit(Notification notification)
	{
		if (this.hitPoints > 0)
		{
			this.hitPoints = Math.Max(this.hitPoints - (int)notification.data, 0);
			if (this.hitPoints == 0)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "GameOver");
			}
		}
	}

	public virtual int currentHealth()
	{
		return this.hitPoints;
	}
}
