/*
 * Tests play the game through text commands given to Program.Run (click, touch, type, release,
 * send, wait) and then check the GUI calls of the last frame, objects found by name or tag,
 * playing animation states and GameState figures. They all share static engine state such as
 * Engine.objects and Application.persistentDataPath, so parallel runs are turned off and every
 * test starts with Load. GUI positions in the commands are fixed screen points of buttons, sticks
 * and menu items.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Counts the GameOver posts that reach it.</summary>
public class GameOverCounter : MonoBehaviour
{
	public int count;

	public virtual void GameOver()
	{
		this.count++;
	}
}

public class GameTests
{
	/// <summary>
	/// A static constructor runs once before the class is first used, so Levels.Register is called
	/// a single time for the whole run.
	/// </summary>
	static GameTests()
	{
		Levels.Register();
	}

	/// <summary>Loads a level afresh, with PlayerPrefs in a folder of its own, and runs its first frame.</summary>
	private static void Load(string level)
	{
		// A fresh temporary folder per load keeps the PlayerPrefs.json written by one test from
		// being read by the next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// Destroy only queues objects in Engine.destroying, so Engine.objects is not changed while
		// ForEach walks it; the following frame carries the removal out and "release" lets go of
		// any touch still held.
		Engine.objects.ForEach(o => Object.Destroy(o));
		Run("release", "wait 0.07");
		Application.LoadLevel(level);
		Run("wait 0.07");
	}

	private static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Program.Run(command));
	}

	/// <summary>The last frame's GUI call that shows this texture or text.</summary>
	private static string Drawn(string content)
	{
		// Requiring a space before the content and " alpha" after it stops "health3" from matching
		// a longer name such as "health30"; null means nothing drew it.
		return Engine.drawn.FirstOrDefault(d => d.Contains(" " + content + " alpha"));
	}

	private static T Find<T>(string name) where T : Component
	{
		// Throws if no active object has that name, because Find gives null.
		return GameObject.Find(name).GetComponent<T>();
	}

	private static GameState State => Find<GameState>("GameController");

	private static void Post(string name, object data = null)
	{
		NotificationCenter.DefaultCenter().PostNotification(State, name, data);
	}

	private static string[] Playing(string name)
	{
		// A state counts as playing only while enabled and with weight above zero, listed in the
		// Animation's own order.
		return Find<Animation>(name).Cast<AnimationState>().Where(s => s.enabled && s.weight > 0f).Select(s => s.name).ToArray();
	}

	[Fact]
	public void StartMenuKeepsTheNameAndLoadsTheLevels()
	{
		Load("game");
		GameObject oldGame = GameObject.FindWithTag("GameController");
		Application.LoadLevel("main menu");
		// The typed name is 53 characters; the check expects it cut to its first 35, "A name much
		// longer than thirty-five", which the saved prefs also end with, as the closing quote in
		// the last assert shows.
		Run("wait 0.07", "type A name much longer than thirty-five characters", "wait 0.07");
		Assert.NotNull(Drawn("A name much longer than thirty-five"));
		// Starting a game replaces the old GameController: the earlier one must be destroyed and a
		// new one found by tag.
		Run("click 740 410", "wait 0.07");
		Assert.NotNull(GameObject.Find("Player"));
		Assert.False(oldGame);
		Assert.True(GameObject.FindWithTag("GameController"));
		Application.LoadLevel("main menu");
		Run("wait 0.07", "click 740 510", "wait 0.07");
		Assert.NotNull(Drawn("Ace Runner"));
		Assert.Contains("A name much longer than thirty-five\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
	}

	[Fact]
	public void HudPausesAndShowsHealthTimerKillsAndWeapon()
	{
		Load("game");
		Run("click 52 52", "wait 0.07");
		Assert.EndsWith("alpha 0.3", Drawn("kills"));
		Assert.NotNull(Drawn("resume"));
		Run("click 52 52", "wait 0.07");
		Assert.EndsWith("alpha 1", Drawn("kills"));
		Assert.Null(Drawn("resume"));
		Post("PlayerHit", 2);
		Run("wait 1", "send Enemy1 ApplyDamage 1", "wait 1");
		Assert.NotNull(Drawn("health3"));
		// A draw line reads "Box x,y WxH ...", so the third space-separated part is "WxH" and the
		// text before 'x' is the bar's width.
		Assert.InRange(float.Parse(Drawn("timerBar").Split(' ')[2].Split('x')[0]), 380f, 399f);
		Assert.NotNull(Drawn("0001"));
		Run("click 1178 62", "wait 0.07");
		Assert.NotNull(Drawn("weapon2"));
		Assert.NotNull(Drawn("swap2"));
	}

	[Fact]
	public void PauseMenuResumesStartsOverAndLeaves()
	{
		Load("game");
		Run("click 52 52", "wait 0.07", "click 1080 490", "wait 0.07");
		Assert.Null(Drawn("resume"));
		Assert.False(GameObject.Find("Enemy1").GetComponent<Enemy>().isGameOver);
		Post("PlayerHit", 1);
		// On the confirm screen 710 returns to the start over menu, then 600 and 490 confirm it;
		// after that Enemy2 must be gone, health back at 5 and the timer full.
		Run("send Enemy1 ApplyDamage 1", "wait 1", "click 52 52", "wait 0.07", "click 1080 600", "wait 0.07");
		Assert.NotNull(Drawn("confirm"));
		Run("click 1080 710", "wait 0.07");
		Assert.NotNull(Drawn("startOver"));
		Run("click 1080 600", "wait 0.07", "click 1080 490", "wait 0.07");
		Assert.Null(GameObject.Find("Enemy2"));
		Assert.Equal(5, Find<Health>("Player").currentHealth());
		Assert.Equal(1f, State.GetTimerPercent(), 2);
		Post("EnemyKilled");
		Run("click 52 52", "wait 0.07", "click 1080 710", "wait 0.07", "click 1080 490", "wait 0.07");
		Assert.NotNull(GameObject.Find("StartMenu"));
		Assert.Equal(1, State.GetEnemyScoreTotal());
	}

	[Fact]
	public void HighscoreTablePlacesAFinishedGame()
	{
		Load("highscores");
		// The first row of the highscore table is drawn at 436,235 in a 220x40 box.
		Assert.Equal("Box 436,235 220x40 Ace Runner alpha 1", Drawn("Ace Runner"));
		Load("game");
		Run("send Enemy1 ApplyDamage 1", "wait 1", "click 52 52", "wait 0.07", "click 1080 710", "wait 0.07", "click 1080 490", "wait 0.07");
		Run("click 740 510", "wait 0.07", "type Grace", "wait 0.07");
		// The finished game with one kill is placed at y 340 and pushes the "Alex Rowe" row 35
		// pixels down to 375.
		Assert.StartsWith("Box 436,340 ", Drawn("Grace"));
		Assert.Contains("Box 776,340 100x40 1 alpha 1", Engine.drawn);
		Assert.StartsWith("Box 436,375 ", Drawn("Alex Rowe"));
		Assert.False(GameObject.FindWithTag("GameController"));
	}

	[Fact]
	public void EnemiesFollowTheWaypointsHurtThePlayerAndExplode()
	{
		Load("game");
		Run("wait 2");
		Enemy enemy = Find<Enemy>("Enemy2");
		Assert.Equal(0.1f, enemy.transform.position.y, 1);
		Assert.Equal(enemyState.run, enemy.curState);
		Assert.Equal("Waypoint3", enemy.curWaypoint.name);
		Run("click 52 52", "wait 0.07");
		Vector3 paused = enemy.transform.position;
		Run("wait 2");
		// While paused the enemy must not move at all.
		Assert.Equal(paused, enemy.transform.position);
		Run("click 52 52", "wait 25");
		Assert.Equal(enemyState.attack, enemy.curState);
		Vector3 attacking = enemy.transform.position;
		GameObject.Find("Player").transform.position = attacking + new Vector3(5f, 0f, 0f);
		Run("wait 2");
		// Moving the player 5 units from an attacking enemy must make it move again by more than
		// 0.5.
		Assert.True(Vector3.Distance(attacking, enemy.transform.position) > 0.5f);
		Run("wait 25");
		Assert.Equal(enemyState.attack, enemy.curState);
		Assert.Equal(new[] { "attack" }, Playing("Enemy2"));
		Assert.Equal(0, Find<Health>("Player").currentHealth());
		Assert.EndsWith(" game over alpha 1", Drawn("Round 1 game over"));
		// The dead enemy must still exist 0.4 seconds after its damage and be gone by 0.6, with an
		// instantiated "Explosion(Clone)" in its place.
		Run("send Enemy1 ApplyDamage 1", "wait 0.4");
		Assert.NotNull(GameObject.Find("Enemy1"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("Enemy1"));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Post("WonRound");
		Run("wait 0.07");
		Assert.Null(GameObject.Find("Enemy2"));
	}

	[Fact]
	public void SticksAndMessagesDriveThePlayerAnimation()
	{
		Load("game");
		// The first touch is taken by the left stick and the second by the right one, giving a run
		// animation plus an aim.
		Run("touch 100 650", "touch 740 650", "wait 0.5");
		Assert.Equal(new[] { "runFwd", "aimUp" }, Playing("Player"));
		Run("release", "touch 30 720", "send Player Fire", "wait 0.07");
		Assert.Equal(new[] { "strafeLeft", "aimUp", "fire" }, Playing("Player"));
		Run("send Player Reload");
		Assert.Contains("reload", Playing("Player"));
		Post("PlayerHit", 1);
		Assert.Contains("hit", Playing("Player"));
		Run("click 52 52", "wait 0.07");
		// Pausing must stop every animation state by setting its speed to zero, not by disabling
		// it.
		Assert.All(Find<Animation>("Player").Cast<AnimationState>(), s => Assert.Equal(0f, s.speed));
		Post("GameOver");
		Assert.Equal(new[] { "death" }, Playing("Player"));
	}

	[Fact]
	public void EachSwapShowsTheOtherHolsteredGun()
	{
		Load("game");
		HolsteredWeaponSwap holster = Find<HolsteredWeaponSwap>("Player");
		Assert.True(holster.gun1.active && !holster.gun2.active);
		Run("click 1178 62", "wait 0.07");
		Assert.True(!holster.gun1.active && holster.gun2.active);
		// A held stick touch must not stop the swap button from working.
		Run("touch 100 650", "click 1178 62", "wait 0.07");
		Assert.True(holster.gun1.active && !holster.gun2.active);
	}

	[Fact]
	public void JoystickBackgroundPressesAndDims()
	{
		Load("game");
		Run("touch 740 700", "wait 0.07");
		Assert.Equal("Box 640,620 200x200 joystickPressed alpha 1", Drawn("joystickPressed"));
		Run("release", "click 52 52", "wait 0.07");
		// Both joystick backgrounds are dimmed to 0.3 while paused and after game over.
		Assert.Equal(2, Engine.drawn.Count(d => d.EndsWith(" joystick alpha 0.3")));
		Run("click 52 52", "wait 0.07");
		Assert.Equal(2, Engine.drawn.Count(d => d.EndsWith(" joystick alpha 1")));
		Post("GameOver");
		Run("wait 0.07");
		Assert.Equal(2, Engine.drawn.Count(d => d.EndsWith(" joystick alpha 0.3")));
	}

	[Fact]
	public void TheRoundIsWonWhenTheTimerRunsOut()
	{
		Load("game");
		// With both enemies dead the round must still be running after 89 seconds and won by 90,
		// banking two kills.
		Run("send Enemy1 ApplyDamage 1", "send Enemy2 ApplyDamage 1", "wait 89");
		Assert.Equal(0, State.GetRoundsWon());
		Run("wait 1");
		Assert.Equal(1, State.GetRoundsWon());
		Assert.Equal(2, State.GetEnemyScoreTotal());
		Assert.NotNull(Drawn("Round 1 won"));
		Assert.Equal(0f, State.GetTimerPercent());
		Run("click 52 52", "wait 0.07", "click 1080 490", "wait 0.07");
		Assert.NotNull(Drawn("Round 2"));
		Assert.True(State.GetTimerPercent() > 0.99f);
	}

	[Fact]
	public void NotificationsReachBothHandlerFormsAndSkipTheDestroyed()
	{
		Load("game");
		// Enemy1 is destroyed before GameOver is posted, so the post must skip it yet still reach
		// Enemy2 and the Player.
		Run("send Enemy1 ApplyDamage 1", "wait 1");
		Post("GameOver");
		Assert.True(Find<Enemy>("Enemy2").isGameOver);
		Assert.Equal(new[] { "death" }, Playing("Player"));
	}

	[Fact]
	public void WaypointChainRunsByLinksToTheWaypointNearestThePlayer()
	{
		Load("game");
		// From Waypoint1 the chain follows links up to Waypoint3, the one nearest the player;
		// starting at that waypoint the chain is just itself.
		Assert.Equal(new[] { "Waypoint1", "Waypoint2", "Waypoint3" }, Find<Waypoint>("Waypoint1").getPlayerLocation().Select(t => t.name));
		Assert.Equal(new[] { "Waypoint3" }, Find<Waypoint>("Waypoint3").getPlayerLocation().Select(t => t.name));
		GameObject.Find("Player").transform.position = new Vector3(15f, 0f, 15f);
		// With the player at (15,0,15) Waypoint1 is nearest, so the chain from Waypoint3 runs back
		// through Waypoint2.
		Assert.Equal(new[] { "Waypoint3", "Waypoint2", "Waypoint1" }, Find<Waypoint>("Waypoint3").getPlayerLocation().Select(t => t.name));
		Assert.Equal("Waypoint1", Find<WaypointController>("CTRL_Waypoint").FindClosestWaypoint(GameObject.Find("Player").transform).name);
	}

	[Fact]
	public void TimerStopsWhilePausedAndAfterGameOverAndBanksOnce()
	{
		Load("game");
		Run("send Enemy1 ApplyDamage 1", "wait 1", "click 52 52", "wait 0.07");
		float paused = State.GetTimerPercent();
		Run("wait 1");
		Assert.Equal(paused, State.GetTimerPercent());
		// Saving twice must bank the one kill only once.
		State.SaveStats();
		State.SaveStats();
		Assert.Equal(1, State.GetEnemyScoreTotal());
		Run("click 52 52", "wait 0.07");
		Post("GameOver");
		float over = State.GetTimerPercent();
		// After game over, pausing and resuming must not start the timer again.
		Run("click 52 52", "wait 0.07", "click 52 52", "wait 1");
		Assert.Equal(over, State.GetTimerPercent());
	}

	[Fact]
	public void HealthPostsGameOverOnce()
	{
		Load("game");
		GameOverCounter counter = new GameObject("Counter").AddComponent<GameOverCounter>();
		NotificationCenter.DefaultCenter().AddObserver(counter, "GameOver");
		// Four hits of 2 would take 5 health below zero; health must stop at 0 and GameOver reach
		// the counter only once, and Reset must bring health back to 5.
		for (int i = 0; i < 4; i++)
			Post("PlayerHit", 2);
		Assert.Equal(0, Find<Health>("Player").currentHealth());
		Assert.Equal(1, counter.count);
		Post("Reset");
		Assert.Equal(5, Find<Health>("Player").currentHealth());
	}
}
