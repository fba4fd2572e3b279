// The start: does the engine's host part. It builds the game's scenes and prefabs in code, as the
// engine would load them (no scene files, no art), steps the frames and takes typed commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Top-level statements run first, so the menu is up before the first prompt, and each typed line
// runs to completion before the state is printed again.
Scenes.Start ();
System.Console.WriteLine (Scenes.Show ());
string command;
// The loop ends on end of input or once Application.Quit has set Engine.quit, for example after
// clicking Exit.
while (!Engine.quit && (command = System.Console.ReadLine ()) != null) {
	Scenes.Play (command);
	System.Console.WriteLine (Scenes.Show ());
}

public static class Scenes {

	/// <summary>
	/// Registers the scenes, loads the first and steps until the menu is drawn.
	/// </summary>
	public static void Start () {
		// Each builder runs on Engine.Load after the old scene's objects are destroyed; Register
		// overwrites by name, so calling Start again, as the tests do, replaces the same three
		// entries.
		Engine.Register ("Initialize", () => new GameObject ("Initialize").AddComponent<InitializeGame> ());
		Engine.Register ("MainMenu", () => new GameObject ("MainMenu").AddComponent<GUIText> ().gameObject.AddComponent<MainMenuScript> ());
		Engine.Register ("GameLevel", GameLevel);
		// Reset because Exit sets it and the engine's statics outlive one game, for example from
		// one test to the next.
		Engine.quit = false;
		Engine.Load ("Initialize");
		// Application.LoadLevel only takes effect at the end of a step, so a scene asked for
		// during the first step is built then; the second step runs its Start and OnGUI, which
		// fills Engine.buttons for Show.
		Engine.Step ();
		Engine.Step ();
	}

	/// <summary>
	/// Key names and a frame count hold those keys for that many frames, a count alone waits, and
	/// "click LABEL" clicks that button.
	/// </summary>
	public static void Play (string command) {
		// RemoveEmptyEntries ignores runs of spaces; an empty line yields no words, so nothing is
		// held and no frame runs.
		string[] words = command.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length > 1 && words[0] == "click") {
			// Dropping the first six characters of the trimmed line keeps the label with its inner
			// spaces, e.g. "click Play Game" gives "Play Game"; Click runs one frame, in which
			// GUI.Button returns true for that label.
			Engine.Click (command.Trim ().Substring (6));
			return;
		}
		// Every word but the last is a KeyCode name, matched case-sensitively; e.g. "D W 10" holds
		// D and W for 10 frames, while "55" holds nothing and just waits. An unknown name or a
		// non-numeric last word throws.
		Engine.Hold (words.SkipLast (1).Select (name => System.Enum.Parse<KeyCode> (name)).ToArray ());
		int frames = words.Length > 0 ? int.Parse (words.Last ()) : 0;
		// Stops early when a frame quits, so no frames run after Exit.
		for (int frame = 0; frame < frames && !Engine.quit; frame++) {
			Engine.Step ();
		}
		// Keys are released here, but Engine.before keeps the last frame's keys until the next
		// step, so the same keys sent again straight away do not count as newly pressed unless a
		// wait runs between.
		Engine.Hold ();
	}

	/// <summary>
	/// One line of what the screen would show.
	/// </summary>
	public static string Show () {
		// Time.time is the frame count times 0.02, so t=1.00 follows 50 frames.
		string line = "t=" + Time.time.ToString ("0.00") + " " + Engine.scene;
		// Both lookups see only live objects of the loaded scene, so the menu part and the level
		// part each appear only in their own scene.
		GameObject menu = GameObject.Find ("MainMenu");
		GameObject controller = GameObject.FindWithTag ("GameController");
		if (menu) {
			// Newlines in the highscore text are escaped to keep the report on one line; the
			// buttons are those drawn in the last step's OnGUI.
			line += " | highscore \"" + menu.GetComponent<GUIText> ().text.Replace ("\n", "\\n") + "\" | buttons: " + string.Join (", ", Engine.buttons);
		}
		if (controller) {
			GameControllerScript game = controller.GetComponent<GameControllerScript> ();
			Vector3 ship = game.thePlayer.GetComponent<Transform> ().position;
			line += " | ship " + ship.x.ToString ("0.00") + "," + ship.y.ToString ("0.00")
				+ (game.thePlayer.GetComponent<PlayerMovement> ().invincible ? " invincible" : "")
				+ " anim \"" + game.thePlayer.GetComponent<Animator> ().state + "\" | life " + game.lifeSlider.value
				+ " | kills " + game.killcount + " | companion \"" + game.companionMessage.text + "\" | "
				+ string.Join (", ", Engine.objects.GroupBy (obj => obj.name).Select (group => group.Key + " " + group.Count ()
				+ "@" + group.Min (obj => obj.GetComponent<Transform> ().position.x).ToString ("0.0")));
		}
		return line;
	}

	static void GameLevel () {
		// Prefabs are built with live set to false, so they get no messages and no collisions;
		// Instantiate copies their components into new live objects.
		GameObject missile = new GameObject ("Missile", false);
		TargetProjectile homing = missile.AddComponent<TargetProjectile> ();
		homing.speed = 0.032f;
		homing.damage = 3;
		missile.AddComponent<CrashProjectile> ();
		missile.AddComponent<Collider2D> ().radius = 0.2f;
		// Built before the snipe prefab because its Turret takes it as MissileType. The velocity
		// points left; the tests expect its x to become 1.6 after it meets a rolling ship.
		missile.AddComponent<Rigidbody2D> ().velocity = new Vector2 (-1.6f, 0);

		GameObject controller = new GameObject ("GameController");
		// The tag is how GenericEnemy, Show and the tests find the controller; FindWithTag returns
		// the first live match.
		controller.tag = "GameController";
		GameControllerScript game = controller.AddComponent<GameControllerScript> ();
		controller.AddComponent<GenerateLevel> ().firstEncounter = 2;
		GenerateEnemy enemies = controller.AddComponent<GenerateEnemy> ();
		enemies.enemyPassive = Prefab ("EnemyPassive", 1, 0.5f);
		enemies.enemyStraight = Prefab ("EnemyStraight", 1, 0.5f);
		enemies.enemyBlurry = Prefab ("EnemyBlurry", 2, 0.5f);
		enemies.enemySuicide = Prefab ("EnemySuicide", 2, 0.5f);
		enemies.enemySnipe = Prefab ("EnemySnipe", 3, 0.5f);
		// Only the snipe carries a Turret.
		enemies.enemySnipe.AddComponent<Turret> ().MissileType = missile;
		enemies.enemyBurst = Prefab ("EnemyBurst", 4, 0.5f);
		GenerateBoss bosses = controller.AddComponent<GenerateBoss> ();
		bosses.BossWall = Prefab ("BossWall", 30, 1.5f);
		bosses.BossCircle = Prefab ("BossCircle", 20, 1.2f);
		bosses.BossSquad = Prefab ("BossSquad", 25, 1.2f);
		GenerateAsteroid asteroids = controller.AddComponent<GenerateAsteroid> ();
		// Spin's speed stays 0 on the prefab; the tests expect spawned asteroids to turn, with
		// speeds within -3 to 3.
		asteroids.smallAsteroid = Prefab ("SmallAsteroid", 2, 0.4f).AddComponent<Spin> ().gameObject;
		asteroids.bigAsteroid = Prefab ("BigAsteroid", 6, 1f).AddComponent<Spin> ().gameObject;

		// Live objects get messages each frame in creation order, so the controller's scripts run
		// before the player's.
		game.thePlayer = new GameObject ("Player");
		game.thePlayer.tag = "Player";
		game.thePlayer.GetComponent<Transform> ().position = new Vector3 (3, 5);
		game.thePlayer.AddComponent<PlayerMovement> ();
		Shoot weapons = game.thePlayer.AddComponent<Shoot> ();
		weapons.PrimaryWeapon = Shot ("Laser", 0.2f, 0.15f, 1);
		weapons.SecondaryWeapon = Shot ("Rocket", 0.1f, 0.5f, 3);
		game.thePlayer.AddComponent<Animator> ();
		game.thePlayer.AddComponent<Collider2D> ().radius = 0.4f;

		game.theCamera = new GameObject ("Camera");
		game.theCamera.AddComponent<Follow> ().toFollow = game.thePlayer;
		new GameObject ("Ground").AddComponent<GroundScroll> ();
		GameObject companion = new GameObject ("Companion");
		game.companionMessage = companion.AddComponent<Text> ();
		game.companionMessageBackground = companion.AddComponent<Image> ();
		game.lifeSlider = new GameObject ("LifeSlider").AddComponent<Slider> ();
		GameObject fill = new GameObject ("Fill");
		// Parenting the fill to the slider's Transform makes Object.Destroy of the slider take the
		// fill with it, and lets GetComponentInChildren on the slider find SliderFill.
		fill.GetComponent<Transform> ().parent = game.lifeSlider.GetComponent<Transform> ();
		fill.AddComponent<SliderFill> ();
	}

	/// <summary>
	/// An enemy, boss or asteroid prefab; MoveFixed brings it in from the right.
	/// </summary>
	static GameObject Prefab (string name, int life, float radius) {
		// Apart from the Turret and Spin that callers add, only name, life and radius set these
		// prefabs apart; GenericEnemy.Damage lowers that life and counts the kill at 0.
		GameObject prefab = new GameObject (name, false);
		prefab.AddComponent<GenericEnemy> ();
		prefab.AddComponent<EnemyLife> ().life = life;
		prefab.AddComponent<Collider2D> ().radius = radius;
		prefab.AddComponent<MoveFixed> ();
		return prefab;
	}

	static GameObject Shot (string name, float speed, float fireDelay, int damage) {
		GameObject prefab = new GameObject (name, false);
		// Speed is the distance per frame, as the tests see a laser move 0.2 each step; the tests
		// expect fireDelay to be the shortest gap between shots, 0.15 s for the laser and 0.5 s
		// for the rocket.
		StraightProjectile projectile = prefab.AddComponent<StraightProjectile> ();
		projectile.speed = speed;
		projectile.fireDelay = fireDelay;
		projectile.damage = damage;
		prefab.AddComponent<CrashProjectile> ();
		prefab.AddComponent<Collider2D> ().radius = 0.1f;
		return prefab;
	}
}
