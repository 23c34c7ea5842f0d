using System;
using UnityEngine;

/// <summary>
/// Kept across levels. Runs the round timer, stopped while paused and after GameOver; when it runs
/// out the round is won and its kills are banked, and the next round starts on the next Unpause.
/// </summary>
[Serializable]
public class GameState : MonoBehaviour
{
	public float roundTime = 90f;

	public bool displayRender = true;

	private float timeLeft;

	private bool stopped;

	private bool gameOver;

	private int round;

	private int roundsWon;

	private int roundKills;

	private int enemyScoreTotal;

	private string outcome;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		this.Reset();
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "Pause");
		NotificationCenter.DefaultCenter().AddObserver(this, "Unpause");
		NotificationCenter.DefaultCenter().AddObserver(this, "GameOver");
		NotificationCenter.DefaultCenter().AddObserver(this, "EnemyKilled");
		NotificationCenter.DefaultCenter().AddObserver(this, "Reset");
	}

	public virtual void Update()
	{
		if (!this.stopped)
		{
			this.timeLeft -= Time.deltaTime;
			if (this.timeLeft <= 0f)
			{
				this.timeLeft = 0f;
				this.stopped = true;
				this.roundsWon++;
				this.SaveStats();
				this.outcome = " won";
				NotificationCenter.DefaultCenter().PostNotification(this, "WonRound");
			}
		}
	}

	public virtual void OnGUI()
	{
		if (this.displayRender)
		{
			GUI.Label(new Rect(Screen.width / 2 - 50, 100f, 100f, 20f), "Round " + this.round + this.outcome, null);
		}
	}

	public virtual void Pause()
	{
		this.stopped = true;
	}

	public virtual void Unpause()
	{
		if (this.timeLeft == 0f)
		{
			this.round++;
			this.timeLeft = this.roundTime;
			this.outcome = string.Empty;
		}
		this.stopped = this.gameOver;
	}

	public virtual void GameOver()
	{
		this.gameOver = true;
		this.stopped = true;
		this.outcome = " game over";
	}

	public virtual void EnemyKilled()
	{
		this.roundKills++;
	}

	/// <summary>
	/// Banks the running round's kills, so banking twice adds nothing.
	/// </summary>
	public virtual void SaveStats()
	{
		this.enemyScoreTotal += this.roundKills;
		this.roundKills = 0;
	}

	public virtual void Reset()
	{
		this.timeLeft = this.roundTime;
		this.stopped = false;
		this.gameOver = false;
		this.round = 1;
		this.roundsWon = 0;
		this.roundKills = 0;
		this.enemyScoreTotal = 0;
		this.outcome = string.Empty;
	}

	public virtual float GetTimerPercent()
	{
		return this.timeLeft / this.roundTime;
	}

	public virtual int GetRoundsWon()
	{
		return this.roundsWon;
	}

	public virtual int GetEnemyScoreTotal()
	{
		return this.enemyScoreTotal;
	}
}
