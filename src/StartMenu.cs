/*
 * Shows the start menu, where the player edits their name; Awake restores the last name from
 * PreviewLabs PlayerPrefs. One button loads the start level and the other the highscore scene.
 * Each load first stores the name under "curPlayerName".
 */
using PreviewLabs;
using System;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

[Serializable]
public class StartMenu : MonoBehaviour
{
	public string startLevel;

	public string highscoreScene;

	public string playerName = "enter name";

	public Texture startButtonTxt;

	public Texture highscoreButtonTxt;

	public GameObject gameStateObj;

	public virtual void Update()
	{
	}

	public virtual void Awake()
	{
		if (PlayerPrefs.HasKey("curPlayerName"))
		{
			this.playerName = PlayerPrefs.GetString("curPlayerName");
		}
	}

	public virtual void OnGUI()
	{
		// The text field accepts at most 35 characters.
		this.playerName = GUI.TextField(new Rect(Screen.width / 2, Screen.height / 2 - 90, 200f, 20f), this.playerName, 35);
		if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 - 50, 200f, 100f), this.startButtonTxt))
		{
			this.gameStateObj = GameObject.FindWithTag("GameController");
			// Any existing GameController object is destroyed before the start level loads.
			if (this.gameStateObj != null)
			{
				UnityEngine.Object.Destroy(this.gameStateObj);
			}
			this.saveAndLoad(this.startLevel);
		}
		if (GUI.Button(new Rect(Screen.width / 2, Screen.height / 2 + 50, 200f, 100f), this.highscoreButtonTxt))
		{
			this.saveAndLoad(this.highscoreScene);
		}
	}

	public virtual void saveAndLoad(string levelName)
	{
		PlayerPrefs.SetString("curPlayerName", this.playerName);
		Application.LoadLevel(levelName);
	}
}
