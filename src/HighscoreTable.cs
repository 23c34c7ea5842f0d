/*
 * Keeps a top-eight table of name, rounds won and kills in PreviewLabs PlayerPrefs, under keys
 * such as "highscore3kills", and draws it centred on screen. If a GameController object exists at
 * Start, addNewHighscore ranks the finished game against the stored rows and writes the shifted
 * rows back to prefs. InitializeKeys then reloads the arrays so OnGUI shows the new order. While
 * the player's name is pending, OnGUI opens the on-screen keyboard and stores its text in the new
 * row.
 */
using PreviewLabs;
using System;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

[Serializable]
public class HighscoreTable : MonoBehaviour
{
	public int numHighscores = 8;

	public string beginning = "highscore";

	public string[] fields = new string[] { "name", "rounds", "kills" };

	public Vector2 namesOffset = new Vector2(-204f, -135f);

	public Vector2 roundsOffset = new Vector2(28f, -135f);

	public Vector2 killsOffset = new Vector2(136f, -135f);

	public string[] names = new string[10];

	public int[] rounds = new int[10];

	public int[] kills = new int[10];

	public Vector2 center;

	public GameObject gameStateObj;

	public float native_width = 1280f;

	public float native_height = 820f;

	public float heightOffset = 35f;

	public float maximum = 0.5f;

	public float pulseNum;

	public Color colorPulse = new Color(1f, 0.35f, 0f, 1f);

	public GUIStyle textGuiStyle;

	public string inputName = "generic name";

	private iPhoneKeyboard keyboard;

	public bool enteredName;

	public int newScorePosition;

	public HighscoreTable()
	{
		// numHighscores + 1, which is 9 with the default of 8, means no new entry; the later
		// checks compare newScorePosition with it.
		this.newScorePosition = this.numHighscores + 1;
	}

	public virtual void Start()
	{
		this.gameStateObj = GameObject.FindWithTag("GameController");
		this.center = new Vector2(Screen.width / 2, Screen.height / 2);
		// Moves all three columns up by 40 units, once per Start.
		this.namesOffset -= new Vector2(0f, 40f);
		this.roundsOffset -= new Vector2(0f, 40f);
		this.killsOffset -= new Vector2(0f, 40f);
		if (this.gameStateObj != null)
		{
			((GameState)this.gameStateObj.GetComponent(typeof(GameState))).displayRender = false;
			// This must run before the InitializeKeys call below, which reloads the arrays from
			// the prefs that addNewHighscore has just rewritten.
			this.addNewHighscore();
			this.enteredName = false;
		}
		this.InitializeKeys();
	}

	public virtual void Update()
	{
		this.center = new Vector2(Screen.width / 2, Screen.height / 2);
		// PingPong stays in 0..0.5, so pulseNum ends in 0.5..0.75: at Time.time 0.1 it is 0.2 / 2
		// + 0.5 = 0.6, a mid grey.
		this.pulseNum = Mathf.PingPong(Time.time * 2f, this.maximum);
		this.pulseNum /= 2f;
		this.pulseNum += 0.5f;
		this.colorPulse = Color.Lerp(Color.black, Color.white, this.pulseNum);
	}

	public virtual void OnGUI()
	{
		if (!this.enteredName)
		{
			// Only a placed score opens the keyboard; until a name is taken, the keyboard is
			// reopened and the keys reloaded on every GUI call.
			if (this.newScorePosition < this.numHighscores + 1)
			{
				this.keyboard = iPhoneKeyboard.Open(this.inputName, iPhoneKeyboardType.Default);
			}
			this.InitializeKeys();
		}
		if (this.keyboard != null)
		{
			// Once a keyboard exists, its current text is written to the new row and saved on
			// every GUI call.
			this.names[this.newScorePosition] = this.keyboard.text;
			PlayerPrefs.SetString(this.beginning + this.newScorePosition + "name", this.names[this.newScorePosition]);
			this.enteredName = true;
		}
		for (int index = 0; index < this.numHighscores; index++)
		{
			float scaleX = Screen.width / this.native_width;
			float scaleY = Screen.height / this.native_height;
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
			// Row 0 always gets the fixed yellow-green colour, so a new top score is not drawn
			// pulsing.
			if (index == 0)
			{
				GUI.color = new Color(205f / 255f, 1f, 0f, 1f);
			}
			else if (index == this.newScorePosition)
			{
				GUI.color = this.colorPulse;
			}
			else
			{
				GUI.color = Color.white;
			}
			GUI.Box(new Rect(this.center.x + this.namesOffset.x, this.center.y + this.namesOffset.y + index * this.heightOffset, 220f, 40f), this.names[index], this.textGuiStyle);
			GUI.Box(new Rect(this.center.x + this.roundsOffset.x, this.center.y + this.roundsOffset.y + index * this.heightOffset, 100f, 40f), this.rounds[index].ToString(), this.textGuiStyle);
			GUI.Box(new Rect(this.center.x + this.killsOffset.x, this.center.y + this.killsOffset.y + index * this.heightOffset, 100f, 40f), this.kills[index].ToString(), this.textGuiStyle);
		}
	}

	public virtual void InitializeKeys()
	{
		// A missing key is seeded from the array, which holds the defaults from Main. An existing
		// key overwrites the array, so stored scores take precedence over defaults.
		for (int i = 0; i < this.numHighscores; i++)
		{
			if (!PlayerPrefs.HasKey(this.beginning + i + "rounds"))
			{
				PlayerPrefs.SetInt(this.beginning + i + "rounds", this.rounds[i]);
			}
			else
			{
				this.rounds[i] = PlayerPrefs.GetInt(this.beginning + i + "rounds");
			}
			if (!PlayerPrefs.HasKey(this.beginning + i + "kills"))
			{
				PlayerPrefs.SetInt(this.beginning + i + "kills", this.kills[i]);
			}
			else
			{
				this.kills[i] = PlayerPrefs.GetInt(this.beginning + i + "kills");
			}
			if (!PlayerPrefs.HasKey(this.beginning + i + "name"))
			{
				PlayerPrefs.SetString(this.beginning + i + "name", this.names[i]);
			}
			else
			{
				this.names[i] = PlayerPrefs.GetString(this.beginning + i + "name");
			}
		}
	}

	public virtual void addNewHighscore()
	{
		this.newScorePosition = this.numHighscores + 1;
		GameState gameState = (GameState)this.gameStateObj.GetComponent(typeof(GameState));
		if (gameState)
		{
			this.InitializeKeys();
			// Rows are ranked by rounds won, and kills break ties; the first row the game beats is
			// the insertion point. Example: with stored rounds 5, 3, 3 and kills 0, 10, 4, a game
			// of 3 rounds and 7 kills fails rows 0 and 1 and takes row 2.
			for (int i = 0; i < this.numHighscores; i++)
			{
				if (gameState.GetRoundsWon() > this.rounds[i])
				{
					this.newScorePosition = i;
					break;
				}
				if (gameState.GetRoundsWon() == this.rounds[i] && gameState.GetEnemyScoreTotal() > this.kills[i])
				{
					this.newScorePosition = i;
					break;
				}
			}
			if (this.newScorePosition < this.numHighscores + 1)
			{
				// The loop walks from the bottom up, so each row is copied down from the one above
				// before that row is overwritten. Only the prefs change here, not the arrays.
				for (int i = this.numHighscores; i >= this.newScorePosition; i--)
				{
					if (i == this.newScorePosition)
					{
						PlayerPrefs.SetString(this.beginning + i + "name", this.inputName);
						PlayerPrefs.SetInt(this.beginning + i + "rounds", gameState.GetRoundsWon());
						PlayerPrefs.SetInt(this.beginning + i + "kills", gameState.GetEnemyScoreTotal());
					}
					else
					{
						PlayerPrefs.SetString(this.beginning + i + "name", this.names[i - 1]);
						PlayerPrefs.SetInt(this.beginning + i + "rounds", this.rounds[i - 1]);
						PlayerPrefs.SetInt(this.beginning + i + "kills", this.kills[i - 1]);
					}
				}
			}
		}
		// The GameController object is destroyed whether or not a row was placed.
		UnityEngine.Object.Destroy(this.gameStateObj);
	}

	public virtual void Main()
	{
		this.names[0] = "Ace Runner";
		this.names[1] = "Your name here";
		this.names[2] = "Sam Porter";
		this.names[3] = "Alex Rowe";
		this.names[4] = "Sir Chris Lane";
		this.names[5] = "Team Falcon";
		this.names[6] = "Jordan Fox (Neon)";
		this.names[7] = "Kim Avery";
		this.names[8] = "Red Comet";
		this.rounds[0] = 99;
		this.kills[0] = 999999;
		this.rounds[1] = 2;
		this.kills[1] = 2;
		this.rounds[2] = 1;
		this.kills[2] = 1;
	}
}
