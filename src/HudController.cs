/*
 * Draws the in-game HUD in a 1280x820 virtual space scaled to the screen. It shows a pause button,
 * health, a stretching timer bar, a kill counter, and weapon and swap icons anchored to a
 * top-right location. Update reads health from the Player's Health component and the timer percent
 * from the GameController's GameState. The kill count rises with each EnemyKilled notification.
 * Its buttons post Pause, Unpause, SwapWeapon and SwapHolsteredWeapon for other components to act
 * on.
 */
using System;
using UnityEngine;

[Serializable]
public class HudController : MonoBehaviour
{
	public TextureGUI pauseBtn = new TextureGUI();

	public SwitchGUI weapon = new SwitchGUI();

	public Vector2 weapon1Offset = new Vector2(-378f, 30f);

	public Vector2 weapon2Offset = new Vector2(-322f, 27f);

	public SwitchGUI swap = new SwitchGUI();

	public TimerGUI timer = new TimerGUI();

	public TextureGUI kill = new TextureGUI();

	public SwitchGUI health = new SwitchGUI();

	public int touchCount;

	public GUIStyle noGuiStyle;

	public Vector2 killTextOffset = new Vector2(47f, 26f);

	public Location topRight = new Location();

	public Health healthObj;

	public GameState gameState;

	public float native_width = 1280f;

	public float native_height = 820f;

	private float GUIalpha = 1f;

	public bool isPaused;

	private int enemyKilled;

	public virtual void Start()
	{
		this.useGUILayout = false;
		if (!gameState)
		{
			this.gameState = (GameState)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameState));
		}
		if (!healthObj)
		{
			this.healthObj = (Health)GameObject.Find("Player").GetComponent(typeof(Health));
		}
		if (!healthObj)
		{
			this.healthObj = (Health)GameObject.Find("Player").GetComponent(typeof(Health));
		}
		// Only Unpause and EnemyKilled are observed, so pausing is applied locally when the pause
		// button is pressed.
		NotificationCenter.DefaultCenter().AddObserver(this, "Unpause");
		NotificationCenter.DefaultCenter().AddObserver(this, "EnemyKilled");
	}

	public virtual void pause()
	{
		this.GUIalpha = 0.3f;
	}

	public virtual void Unpause()
	{
		this.GUIalpha = 1f;
		// Clearing isPaused here keeps the pause button in step when another component posts
		// Unpause.
		this.isPaused = false;
	}

	public virtual void EnemyKilled()
	{
		this.enemyKilled++;
	}

	public virtual void Update()
	{
		this.topRight.updateLocation();
		this.health.changeTexture(this.healthObj.currentHealth());
		this.timer.setTime(this.gameState.GetTimerPercent());
	}

	public virtual void OnGUI()
	{
		float scaleX = Screen.width / this.native_width;
		float scaleY = Screen.height / this.native_height;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, this.GUIalpha);
		if (GUI.Button(new Rect(this.pauseBtn.offset.x, this.pauseBtn.offset.y, this.pauseBtn.texture.width, this.pauseBtn.texture.height), this.pauseBtn.texture, this.noGuiStyle))
		{
			if (!this.isPaused)
			{
				this.isPaused = true;
				NotificationCenter.DefaultCenter().PostNotification(this, "Pause");
				// This component does not observe Pause, so this direct call is what dims the HUD.
				this.pause();
			}
			else
			{
				this.isPaused = false;
				// This Unpause notification also reaches this component's own Unpause, which
				// restores full opacity.
				NotificationCenter.DefaultCenter().PostNotification(this, "Unpause");
			}
		}
		GUI.Box(new Rect(this.health.offset.x, this.health.offset.y, this.health.texture.width, this.health.texture.height), this.health.texture, this.noGuiStyle);
		GUI.Box(new Rect(this.timer.offset.x, this.timer.offset.y, this.timer.texture.width, this.timer.texture.height), this.timer.texture, this.noGuiStyle);
		GUI.Box(new Rect(this.timer.offsetLEnd.x, this.timer.offsetLEnd.y, this.timer.textureLEnd.width, this.timer.textureLEnd.height), this.timer.textureLEnd, this.noGuiStyle);
		// The centre bar is timerPerct times desiredWidth, clamped to 0..Screen.width. With
		// desiredWidth 400 and timerPerct 0.5 it is 200 wide, and the right end cap below moves
		// 200 units right to stay at its tip.
		GUI.DrawTexture(new Rect(this.timer.offsetCenter.x, this.timer.offsetCenter.y, Mathf.Clamp(this.timer.timerPerct * this.timer.desiredWidth, 0f, Screen.width), this.timer.textureCenter.height), this.timer.textureCenter, ScaleMode.StretchToFill, true);
		GUI.Box(new Rect(this.timer.offsetREnd.x + this.timer.timerPerct * this.timer.desiredWidth, this.timer.offsetREnd.y, this.timer.textureREnd.width, this.timer.textureREnd.height), this.timer.textureREnd, this.noGuiStyle);
		GUI.Box(new Rect(this.kill.offset.x, this.kill.offset.y, this.kill.texture.width, this.kill.texture.height), this.kill.texture, this.noGuiStyle);
		// "D4" pads the count to four digits, so 7 shows as 0007.
		GUI.Label(new Rect(this.kill.offset.x + this.killTextOffset.x, this.kill.offset.y + this.killTextOffset.y, 100f, 20f), this.enemyKilled.ToString("D4"), this.noGuiStyle);
		GUI.Box(new Rect(this.topRight.offset.x + this.weapon.offset.x, this.topRight.offset.y + this.weapon.offset.y, this.weapon.texture.width, this.weapon.texture.height), this.weapon.texture, this.noGuiStyle);
		if (GUI.Button(new Rect(this.topRight.offset.x + this.swap.offset.x, this.topRight.offset.y + this.swap.offset.y, this.swap.texture.width, this.swap.texture.height), this.swap.texture, this.noGuiStyle))
		{
			// Swaps are ignored while the HUD considers the game paused.
			if (!this.isPaused)
			{
				// Toggles between the two icon positions; an offset matching neither moves to
				// weapon1Offset.
				this.weapon.offset = (this.weapon.offset == this.weapon1Offset) ? this.weapon2Offset : this.weapon1Offset;
				this.swap.nextTexture();
				this.weapon.nextTexture();
				NotificationCenter.DefaultCenter().PostNotification(this, "SwapWeapon");
				NotificationCenter.DefaultCenter().PostNotification(this, "SwapHolsteredWeapon");
			}
		}
	}
}
