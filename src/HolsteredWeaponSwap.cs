/*
 * Shows one of two holstered gun objects at a time, starting with gun1. It flips them on each
 * SwapHolsteredWeapon notification and posts ActiveWeapon after every flip.
 */
using UnityEngine;

[System.Serializable]
public class HolsteredWeaponSwap : MonoBehaviour
{
	public GameObject gun1;

	public GameObject gun2;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "SwapHolsteredWeapon");
		this.gun1.SetActiveRecursively(true);
		this.gun2.SetActiveRecursively(false);
	}

	public virtual void SwapHolsteredWeapon(Notification notification)
	{
		// The next gun depends only on whether gun1 is active, so any other state ends with gun1
		// shown.
		if (this.gun1.active)
		{
			this.gun1.SetActiveRecursively(false);
			this.gun2.SetActiveRecursively(true);
			NotificationCenter.DefaultCenter().PostNotification(this, "ActiveWeapon");
		}
		else
		{
			this.gun1.SetActiveRecursively(true);
			this.gun2.SetActiveRecursively(false);
			NotificationCenter.DefaultCenter().PostNotification(this, "ActiveWeapon");
		}
	}
}
