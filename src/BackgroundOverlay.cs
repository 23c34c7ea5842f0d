/*
 * Draws one background texture that switches state with whether a finger is down on the sibling
 * Joystick_mod. The texture fades to 30% opacity on Pause, GameOver or WonRound and returns to
 * full opacity on Unpause. Update picks the texture and refreshes the anchor location each frame.
 * OnGUI draws the texture in a 1280x820 virtual space scaled to the screen. The joystick reference
 * is set only in Main, so Update depends on Main having run first.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Joystick_mod))]
[ExecuteInEditMode]
public class BackgroundOverlay : MonoBehaviour
{
	public SwitchGUI background = new SwitchGUI();

	public Location location = new Location();

	private float GUIalpha = 1f;

	private Joystick_mod joystick;

	public float native_width = 1280f;

	public float native_height = 820f;

	public GUIStyle noGuiStyle;

	public virtual void Start()
	{
		this.useGUILayout = false;
		NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
		NotificationCenter.DefaultCenter().AddObserver(this, "Unpause");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter().AddObserver(this, "WonRound");
	}

	public virtual void GameOver()
	{
		this.Pause();
	}

	public virtual void WonRound()
	{
		this.Pause();
	}

	public virtual void Pause()
	{
		this.GUIalpha = 0.3f;
	}

	public virtual void Unpause()
	{
		this.GUIalpha = 1f;
	}

	public virtual void Update()
	{
		if (this.joystick.IsFingerDown())
		{
			this.background.up();
		}
		else
		{
			this.background.down();
		}
		if (this.background.texture != null)
		{
			this.location.updateLocation();
		}
	}

	public virtual void OnGUI()
	{
		// Screen.width is an int divided by a float, so the scale keeps its fraction: a 1920-wide
		// screen gives 1920 / 1280 = 1.5.
		float scaleX = Screen.width / this.native_width;
		float scaleY = Screen.height / this.native_height;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, this.GUIalpha);
		// Subtracting the texture size makes the summed offsets mark the texture's bottom-right
		// corner instead of its top-left.
		GUI.Box(new Rect(this.location.offset.x + this.background.offset.x - this.background.texture.width, this.location.offset.y + this.background.offset.y - this.background.texture.height, this.background.texture.width, this.background.texture.height), this.background.texture, this.noGuiStyle);
	}

	public virtual void Main()
	{
		this.joystick = (Joystick_mod)this.GetComponent(typeof(Joystick_mod));
	}
}
