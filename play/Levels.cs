// The host's levels: the objects that a Unity scene would hold, built from the game's own classes
// with blank placeholder textures, laid out on a 1280 x 820 screen so that every button is apart.
using System.Linq;
using UnityEngine;

/// <summary>
/// Program.Main calls this before the first LoadLevel, and Engine.Step runs the builder stored
/// under a name when a load of that name is pending. These keys must therefore match every name
/// passed to LoadLevel, including those given to StartMenu below.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		Engine.levels["main menu"] = MainMenu;
		Engine.levels["game"] = Game;
		Engine.levels["highscores"] = () => new GameObject("HighscoreTable").AddComponent<HighscoreTable>();
	}

	/// <summary>
	/// Only the name and size are kept. The GUI stub records the name in Engine.drawn, so the name
	/// is what look shows for each drawing.
	/// </summary>
	private static Texture2D Blank(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	private static void Set(TextureGUI gui, string name, int width, int height, float x, float y)
	{
		gui.texture = Blank(name, width, height);
		gui.offset = new Vector2(x, y);
	}

	/// <summary>
	/// Without a parent the object stays at the root of the level.
	/// </summary>
	private static GameObject Place(string name, Vector3 position, GameObject parent = null)
	{
		GameObject placed = new GameObject(name);
		placed.transform.position = position;
		placed.transform.parent = parent?.transform;
		return placed;
	}

	/// <summary>
	/// Each name becomes one disabled state at weight 0. If a script plays a name missing here, the
	/// stub Animation's indexer gives null, so Play throws.
	/// </summary>
	private static Animation Clips(GameObject owner, params string[] names)
	{
		Animation animation = owner.AddComponent<Animation>();
		foreach (string name in names)
			animation.AddClip(new AnimationClip(), name);
		return animation;
	}

	private static void MainMenu()
	{
		StartMenu menu = new GameObject("StartMenu").AddComponent<StartMenu>();
		// Both names are keys that Register puts in Engine.levels.
		menu.startLevel = "game";
		menu.highscoreScene = "highscores";
		menu.startButtonTxt = Blank("start", 200, 100);
		menu.highscoreButtonTxt = Blank("highscores", 200, 100);
	}

	/// <summary>A stick's touch zone, 200 pixels square on the bottom edge, and its background.</summary>
	private static Joystick_mod Joystick(string name, float left)
	{
		BackgroundOverlay overlay = new GameObject(name).AddComponent<BackgroundOverlay>();
		overlay.background.textures = new Texture[] { Blank("joystick", 200, 200), Blank("joystickPressed", 200, 200) };
		overlay.background.offset = new Vector2(left + 200f, 0f);
		overlay.location.relativePosition = new Vector2(0f, 1f);
		// The Joystick_mod is read from the overlay's own object, not added here.
		Joystick_mod stick = (Joystick_mod)overlay.GetComponent(typeof(Joystick_mod));
		// The zone is in pixels from the bottom-left, so it covers the bottom 200 rows. A host
		// touch at 100, 720 from the top-left reads 100, 100 here, the zone's centre, and gives
		// position 0, 0.
		stick.touchZone = new Rect(left, 0f, 200f, 200f);
		return stick;
	}

	private static void Game()
	{
		new GameObject("GameController") { tag = "GameController" }.AddComponent<GameState>();

		// Waypoint.getPlayerLocation finds the player by this tag.
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Health>();
		player.AddComponent<PlayerRelativeControl_mod>();
		Clips(player, "idle", "runFwd", "runBkwd", "strafeLeft", "strafeRight", "aimUp", "aimDown", "fire", "hit", "reload", "death");
		CharAnimBlend blend = player.AddComponent<CharAnimBlend>();
		blend.playerCTRL = player;
		blend.spine = Place("spine", new Vector3(0f, 1.2f, 0f), player).transform;
		blend.LeftJoystick = Joystick("LeftJoystick", 0f);
		// At 640 the right zone spans 640 to 840, well apart from the left one's 0 to 200.
		blend.RightJoystick = Joystick("RightJoystick", 640f);
		HolsteredWeaponSwap holster = player.AddComponent<HolsteredWeaponSwap>();
		holster.gun1 = Place("gun1", new Vector3(0.3f, 1f, -0.2f), player);
		holster.gun2 = Place("gun2", new Vector3(-0.3f, 1f, -0.2f), player);

		HudController hud = new GameObject("HUD").AddComponent<HudController>();
		Set(hud.pauseBtn, "pause", 64, 64, 20f, 20f);
		// Six frames, health0 to health5, one for each value 0 to 5 that Health can hold with its
		// default maxHealth.
		hud.health.textures = Enumerable.Range(0, 6).Select(i => (Texture)Blank("health" + i, 128, 32)).ToArray();
		hud.health.offset = new Vector2(100f, 20f);
		Set(hud.timer, "timerFrame", 420, 40, 260f, 20f);
		hud.timer.textureLEnd = Blank("timerLeft", 10, 32);
		hud.timer.offsetLEnd = new Vector2(265f, 24f);
		hud.timer.textureCenter = Blank("timerBar", 1, 32);
		// The left end is 10 wide, so the centre starts right after it, at 265 + 10 = 275.
		hud.timer.offsetCenter = new Vector2(275f, 24f);
		hud.timer.textureREnd = Blank("timerRight", 10, 32);
		hud.timer.offsetREnd = new Vector2(275f, 24f);
		Set(hud.kill, "kills", 64, 64, 720f, 20f);
		hud.weapon.textures = new Texture[] { Blank("weapon1", 128, 64), Blank("weapon2", 128, 64) };
		// changeTexture sets both the texture shown and the index that nextTexture steps on from.
		hud.weapon.changeTexture(0);
		hud.weapon.offset = hud.weapon1Offset;
		hud.swap.textures = new Texture[] { Blank("swap1", 96, 64), Blank("swap2", 96, 64) };
		hud.swap.changeTexture(0);
		hud.swap.offset = new Vector2(-150f, 30f);
		hud.topRight.relativePosition = new Vector2(1f, 0f);

		// Offsets from the bottom-right corner: Resume, Start Over and Main Menu down the right.
		PauseMenu pauseMenu = new GameObject("PauseMenu").AddComponent<PauseMenu>();
		Set(pauseMenu.darken, "darken", 1, 1, 0f, 0f);
		Set(pauseMenu.menuBG, "menuBackground", 400, 400, 0f, 0f);
		// Against the corner at 1280, 820, Resume spans x 900 to 1260 and y 440 to 540. Each next
		// button starts 110 lower, leaving 10 pixels between them.
		Set(pauseMenu.resume, "resume", 360, 100, -380f, -380f);
		Set(pauseMenu.startOver, "startOver", 360, 100, -380f, -270f);
		Set(pauseMenu.mainMenu, "mainMenu", 360, 100, -380f, -160f);
		Set(pauseMenu.yes, "yes", 360, 100, 0f, 0f);
		Set(pauseMenu.confirm, "confirm", 360, 100, 0f, 0f);
		Set(pauseMenu.no, "no", 360, 100, 0f, 0f);

		Waypoint[] waypoints = new[] { new Vector3(16f, 0f, 16f), new Vector3(8f, 0f, 8f), new Vector3(0f, 0f, 3f) }
			.Select((at, i) => Place("Waypoint" + (i + 1), at).AddComponent<Waypoint>()).ToArray();
		for (int i = 0; i < waypoints.Length; i++)
			waypoints[i].neighbours = waypoints.Where((w, j) => j == i - 1 || j == i + 1).ToArray();
		// FindClosestWaypoint starts from waypoints[0], so this array must not be empty.
		new GameObject("CTRL_Waypoint").AddComponent<WaypointController>().waypoints = waypoints;

		// The explosion is a prefab: inactive, copied where an enemy blows up.
		GameObject explosion = new GameObject("Explosion") { active = false };
		Vector3[] spawns = { new Vector3(18f, 3f, 12f), new Vector3(12f, 3f, 18f) };
		for (int i = 0; i < spawns.Length; i++)
		{
			GameObject body = Place("Enemy" + (i + 1), spawns[i]);
			Clips(body, "run", "idle", "attack", "jump");
			body.AddComponent<AudioSource>();
			// The blood emitter is a child placed at the enemy's own spawn point.
			Place("blood", spawns[i], body).AddComponent<ParticleEmitter>();
			Enemy enemy = body.AddComponent<Enemy>();
			// Both enemies share the one inactive explosion object.
			enemy.explosion = explosion.transform;
			enemy.explosionDelay = 0.5f;
		}
	}
}
