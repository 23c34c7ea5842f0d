/*
 * Shows a darkened pause menu with resume, start over and main menu buttons while activated; a
 * Pause notification sets activated and Unpause clears it. Start over and main menu switch to a
 * confirm mode that draws yes, a confirm label and no in the same three slots. The chosen action
 * is kept in lastMenuChoice until yes passes it to RunCommand. If no GameState is assigned, Start
 * takes the one on the GameController object.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class PauseMenu : MonoBehaviour
{
	public TextureGUI mainMenu = new TextureGUI();

	public TextureGUI resume = new TextureGUI();

	public TextureGUI startOver = new TextureGUI();

	public TextureGUI menuBG = new TextureGUI();

	public TextureGUI darken = new TextureGUI();

	public GUIStyle noGuiStyle;

	public GameState gameState;

	private bool modeConfirm;

	private string lastMenuChoice = string.Empty;

	public TextureGUI yes = new TextureGUI();

	public TextureGUI no = new TextureGUI();

	public TextureGUI confirm = new TextureGUI();

	private Vector2 bottomRight;

	private bool activated;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
		NotificationCenter.DefaultCenter().AddObserver(this, "Unpause");
		if (!gameState)
		{
			this.gameState = (GameState)GameObject.FindWithTag("GameController").GetComponent(typeof(GameState));
		}
	}

	public virtual void Pause()
	{
		this.activated = true;
		// Clearing the choice means a yes pressed before any new choice only logs a message in
		// RunCommand.
		this.lastMenuChoice = string.Empty;
	}

	public virtual void Unpause()
	{
		this.activated = false;
	}

	public virtual void OnGUI()
	{
		if (this.activated)
		{
			// All menu offsets are measured from the bottom-right corner.
			this.bottomRight.x = Screen.width;
			this.bottomRight.y = Screen.height;
			GUI.color = new Color(0.1f, 0.1f, 0.1f, 0.8f);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.darken.texture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			// The background's bottom-right corner sits on the screen corner.
			GUI.Box(new Rect(this.bottomRight.x - this.menuBG.texture.width, this.bottomRight.y - this.menuBG.texture.height, this.menuBG.texture.width, this.menuBG.texture.height), this.menuBG.texture, this.noGuiStyle);
			if (!this.modeConfirm)
			{
				// Button offsets are added to the corner, so an offset of (-300, -200) places a
				// button 300 units left of and 200 above it.
				if (GUI.Button(new Rect(this.bottomRight.x + this.resume.offset.x, this.bottomRight.y + this.resume.offset.y, this.resume.texture.width, this.resume.texture.height), this.resume.texture, this.noGuiStyle))
				{
					// Posting Unpause also reaches this component's own Unpause; the assignment
					// after it keeps the menu closed either way.
					NotificationCenter.DefaultCenter().PostNotification(this, "Unpause");
					this.activated = false;
				}
				if (GUI.Button(new Rect(this.bottomRight.x + this.startOver.offset.x, this.bottomRight.y + this.startOver.offset.y, this.startOver.texture.width, this.startOver.texture.height), this.startOver.texture, this.noGuiStyle))
				{
					this.modeConfirm = true;
					this.lastMenuChoice = "startOver";
				}
				if (GUI.Button(new Rect(this.bottomRight.x + this.mainMenu.offset.x, this.bottomRight.y + this.mainMenu.offset.y, this.mainMenu.texture.width, this.mainMenu.texture.height), this.mainMenu.texture, this.noGuiStyle))
				{
					this.modeConfirm = true;
					this.lastMenuChoice = "mainMenu";
				}
			}
			else
			{
				// Confirm mode reuses the resume, start over and main menu slots, nudged by one or
				// two units.
				if (GUI.Button(new Rect(this.bottomRight.x + this.resume.offset.x + 2f, this.bottomRight.y + this.resume.offset.y + 1f, this.yes.texture.width, this.yes.texture.height), this.yes.texture, this.noGuiStyle))
				{
					this.RunCommand(this.lastMenuChoice);
				}
				GUI.Box(new Rect(this.bottomRight.x + this.startOver.offset.x + 1f, this.bottomRight.y + this.startOver.offset.y + 1f, this.confirm.texture.width, this.confirm.texture.height), this.confirm.texture, this.noGuiStyle);
				if (GUI.Button(new Rect(this.bottomRight.x + this.mainMenu.offset.x + 1f, this.bottomRight.y + this.mainMenu.offset.y + 1f, this.no.texture.width, this.no.texture.height), this.no.texture, this.noGuiStyle))
				{
					// Saying no returns to the menu and leaves lastMenuChoice until the next
					// choice replaces it.
					this.modeConfirm = false;
				}
			}
		}
	}

	public virtual void RunCommand(string menu)
	{
		if (menu == "mainMenu")
		{
			// Stats are saved before the main menu scene is loaded.
			this.gameState.SaveStats();
			Application.LoadLevel("main menu");
			this.activated = false;
			this.modeConfirm = false;
		}
		else if (menu == "startOver")
		{
			// Start over closes the menu and posts Unpause and then Reset, without loading a
			// scene.
			NotificationCenter.DefaultCenter().PostNotification(this, "Unpause");
			NotificationCenter.DefaultCenter().PostNotification(this, "Reset");
			this.activated = false;
			this.modeConfirm = false;
		}
		else
		{
			// Any other string, including the empty one set by Pause, only logs.
			Debug.Log(this.name + ": no valid menu chosen");
		}
	}
}
