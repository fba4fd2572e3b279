/*
 * Drives the scenes that Scenes builds through Scenes.Play, Engine.Step and direct script calls,
 * then checks the ship, the controller's fields, saved prefs and live objects counted by name.
 * Each test begins with Scenes.Start, which rebuilds the scenes but leaves Time.frameCount and
 * PlayerPrefs running on from earlier tests, so tests set the prefs they read and align the frame
 * count where timing depends on it. The helpers look objects up anew on each use, since every
 * Engine.Load destroys and rebuilds them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of ../shared/jobs.md played through the scenes that play/ builds, then the rules they
/// rest on.
/// </summary>
public class GameTests {

	static GameObject Controller {
		get { return GameObject.FindWithTag ("GameController"); }
	}

	static Transform Ship {
		get { return GameObject.Find ("Player").GetComponent<Transform> (); }
	}

	static bool Invincible {
		get { return Ship.GetComponent<PlayerMovement> ().invincible; }
	}

	/// <summary>
	/// Starts the game, waits in the menu until the frame count modulo 2000 is frameMod (when
	/// given) and enters the level.
	/// </summary>
	static GameControllerScript Level (int frameMod = -1) {
		// The click runs one frame that asks for GameLevel, built at that frame's end; the extra
		// Step then gives the level its first Start, FixedUpdate and Update.
		Scenes.Start ();
		// Waiting until the frame count is frameMod modulo 2000 makes frame-timed events line up;
		// e.g. with Level(80) the turret's first missile appears at frame 100.
		while (frameMod >= 0 && Time.frameCount % 2000 != frameMod) {
			Engine.Step ();
		}
		Scenes.Play ("click Play Game");
		Engine.Step ();
		return Controller.GetComponent<GameControllerScript> ();
	}

	static GenerateEnemy Enemies {
		get { return Controller.GetComponent<GenerateEnemy> (); }
	}

	/// <summary>
	/// Instantiates the prefab that far ahead of the ship.
	/// </summary>
	static GameObject Place (GameObject prefab, float ahead) {
		// A quaternion of (0, 0, 0, 1) is no rotation.
		return (GameObject) Object.Instantiate (prefab, new Vector3 (Ship.position.x + ahead, Ship.position.y), new Quaternion (0, 0, 0, 1));
	}

	static GameObject Missile (float ahead) {
		return Place (Enemies.enemySnipe.GetComponent<Turret> ().MissileType, ahead);
	}

	static int Count (string part) {
		// Matches by substring, so "Asteroid" counts both sizes and "Enemy" counts all six enemy
		// types but no boss.
		return Engine.objects.Count (obj => obj.name.Contains (part));
	}

	static string MenuText () {
		return GameObject.Find ("MainMenu").GetComponent<GUIText> ().text;
	}

	static void At (float x, float y) {
		// Precision 3 compares after rounding to three decimals, which absorbs float drift over
		// many frames.
		Assert.Equal (x, Ship.position.x, 3);
		Assert.Equal (y, Ship.position.y, 3);
	}

	[Fact]
	public void StartResetsScoresAndLoadsMenu () {
		PlayerPrefs.SetInt ("highscore", 5);
		PlayerPrefs.SetInt ("newScore", 5);
		Scenes.Start ();
		Assert.Equal ("MainMenu", Engine.scene);
		// Both prefs start at 5 so that the sum of 0 shows that Start cleared each one.
		Assert.Equal (0, PlayerPrefs.GetInt ("highscore") + PlayerPrefs.GetInt ("newScore"));
	}

	[Fact]
	public void MenuPromotesNewScoreResetsAndQuits () {
		Scenes.Start ();
		PlayerPrefs.SetInt ("newScore", 4);
		// With newScore 4 and highscore 0 from Start, reloading the menu promotes the new score.
		Engine.Load ("MainMenu");
		Engine.Step ();
		Assert.Equal ("HIGHSCORE\n4", MenuText ());
		Scenes.Play ("click Reset");
		Assert.Equal ("", MenuText ());
		Assert.Equal (0, PlayerPrefs.GetInt ("highscore") + PlayerPrefs.GetInt ("newScore"));
		Scenes.Play ("click Exit");
		Assert.True (Engine.quit);
		// Click steps directly, so Play Game still loads the level though quit is set; only the
		// host loop checks quit.
		Scenes.Play ("click Play Game");
		Assert.Equal ("GameLevel", Engine.scene);
	}

	[Fact]
	public void HighscoreStaysWhenNewScoreIsNotGreater () {
		Scenes.Start ();
		PlayerPrefs.SetInt ("highscore", 6);
		PlayerPrefs.SetInt ("newScore", 4);
		Engine.Load ("MainMenu");
		Engine.Step ();
		Assert.Equal ("HIGHSCORE\n6", MenuText ());
	}

	[Fact]
	public void KeysFlyTheShipWithDriftLeft () {
		Level ();
		Vector3 start = Ship.position;
		// D and W for ten frames move +0.7 and +0.8; then A and S move -0.9 and -0.8. Both fit
		// 0.08 a frame each way with x drifting -0.01 a frame.
		Scenes.Play ("D W 10");
		At (start.x + 0.7f, start.y + 0.8f);
		Scenes.Play ("A S 10");
		At (start.x - 0.2f, start.y);
	}

	[Fact]
	public void ShipIsHeldInsideTheField () {
		Level ();
		Ship.position = new Vector3 (0.5f, 0.2f);
		// Starting past an edge, a frame of keys pushing further out still moves the ship 0.01
		// back in on each axis.
		Scenes.Play ("A S 1");
		At (0.51f, 0.21f);
		Ship.position = new Vector3 (15.6f, 9.8f);
		Scenes.Play ("D W 1");
		At (15.59f, 9.79f);
	}

	[Fact]
	public void RollTurnsHostileShotsBackForAWhile () {
		GameControllerScript game = Level ();
		// D and A pressed in the same frame start the roll, seen as the animator state "Rot".
		Scenes.Play ("D A 1");
		Assert.Equal ("Rot", Ship.GetComponent<Animator> ().state);
		Ship.GetComponent<Shoot> ().FireLaser (0, -1, 0);
		GenericProjectile shot = GameObject.Find ("Laser").GetComponent<GenericProjectile> ();
		Engine.Step ();
		Assert.True (Invincible);
		Assert.Equal (1, shot.GetFriendly ());
		float x = shot.GetComponent<Transform> ().position.x;
		Engine.Step ();
		Assert.True (shot.GetComponent<Transform> ().position.x > x);
		Assert.Equal (15, game.lifeSlider.value);
		// 58 frames after the roll began, invincibility is over.
		Scenes.Play ("55");
		Assert.False (Invincible);
	}

	[Fact]
	public void RollComesAtMostOnceInThreeSeconds () {
		Level ();
		Scenes.Play ("D A 1");
		// The second try comes 62 frames (1.24 s) after the roll and fails; the third comes at 154
		// frames (3.08 s) and works. Each try follows a wait so that the keys count as newly
		// pressed.
		Scenes.Play ("60");
		Scenes.Play ("D A 2");
		Assert.False (Invincible);
		Scenes.Play ("90");
		Scenes.Play ("D A 2");
		Assert.True (Invincible);
	}

	[Fact]
	public void TurretMissileOnTheRollingShipTurnsFriendly () {
		// The roll starts at frame 83 and the snipe fires at 100, while the ship is still
		// invincible.
		GameControllerScript game = Level (80);
		Place (Enemies.enemySnipe, 0.9f);
		Scenes.Play ("D A 1");
		Scenes.Play ("50");
		TargetProjectile missile = GameObject.Find ("Missile").GetComponent<TargetProjectile> ();
		Assert.Equal (1, missile.GetFriendly ());
		Assert.Equal (1.6f, missile.rigidbody2D.velocity.x, 3);
		Assert.Equal (15, game.playerlife);
	}

	[Fact]
	public void SpaceFiresAFriendlyShotRight () {
		Level ();
		Scenes.Play ("Space 1");
		GameObject shot = GameObject.Find ("Laser");
		Assert.Equal (1, shot.GetComponent<GenericProjectile> ().GetFriendly ());
		float x = shot.GetComponent<Transform> ().position.x;
		Engine.Step ();
		Assert.Equal (x + 0.2f, shot.GetComponent<Transform> ().position.x, 3);
	}

	[Fact]
	public void FireDelayLimitsShotsAndTabSwitchesWeapon () {
		Level ();
		// Ten frames span 0.2 s, room for one 0.15 s gap, so two lasers; Tab then switches, and 40
		// frames (0.8 s) leave room for one 0.5 s gap, so two rockets while no new laser appears.
		Scenes.Play ("Space 10");
		Assert.Equal (2, Count ("Laser"));
		Scenes.Play ("Tab Space 40");
		Assert.Equal (2, Count ("Laser"));
		Assert.Equal (2, Count ("Rocket"));
	}

	[Fact]
	public void DiagonalShotsCoverTheSameDistance () {
		Level ();
		// The expected 0.15 and 0.05 sum to the laser's 0.2 per frame, split 3 to 1 like the
		// direction.
		Ship.GetComponent<Shoot> ().FireLaser (1, 3, 1);
		Transform shot = GameObject.Find ("Laser").GetComponent<Transform> ();
		Vector3 start = shot.position;
		Engine.Step ();
		Assert.Equal (start.x + 0.15f, shot.position.x, 3);
		Assert.Equal (start.y + 0.05f, shot.position.y, 3);
	}

	[Fact]
	public void ShotsLeaveTheFieldAndMissilesHomeThenBurnOut () {
		Level ();
		Scenes.Play ("Space 1");
		// 71 frames at 0.2 carry the laser about 14 units right, out of the field.
		Scenes.Play ("70");
		Assert.Equal (0, Count ("Laser"));
		GameObject missile = Missile (9);
		// Aimed away from the ship, the missile is expected to head back left; it lives 123 frames
		// (2.46 s) and is gone by 183 (3.66 s).
		missile.GetComponent<GenericProjectile> ().SetDirection (1, 0);
		Scenes.Play ("1");
		float x = missile.GetComponent<Transform> ().position.x;
		Scenes.Play ("2");
		Assert.True (missile.GetComponent<Transform> ().position.x < x);
		Scenes.Play ("120");
		Assert.True (missile);
		Scenes.Play ("60");
		Assert.False (missile);
	}

	[Fact]
	public void OutOfRangeFriendlinessHarmsNobody () {
		GameControllerScript game = Level ();
		GameObject enemy = Place (Enemies.enemyStraight, 0);
		// A first argument of 7 leaves the shot with friendliness 3; it hurts neither the ship nor
		// the enemy placed on the ship.
		Ship.GetComponent<Shoot> ().FireLaser (7, 0, -1);
		GameObject shot = GameObject.Find ("Laser");
		Engine.Step ();
		Assert.Equal (3, shot.GetComponent<GenericProjectile> ().GetFriendly ());
		Assert.True (shot && enemy);
		Assert.Equal (15, game.playerlife);
	}

	[Fact]
	public void FriendlyShotKillsAnEnemy () {
		GameControllerScript game = Level ();
		// The straight enemy has life 1 and the laser deals 1, so one hit kills and counts.
		GameObject enemy = Place (Enemies.enemyStraight, 2);
		Scenes.Play ("Space 1");
		Scenes.Play ("15");
		Assert.False (enemy);
		Assert.Equal (0, Count ("Laser"));
		Assert.Equal (1, game.killcount);
	}

	[Fact]
	public void HitThatLeavesLifeKeepsTheBoss () {
		GameControllerScript game = Level ();
		// BossWall's life of 30 drops to 29 after one laser hit, so no kill is counted.
		GameObject boss = Place (Controller.GetComponent<GenerateBoss> ().BossWall, 3);
		Scenes.Play ("Space 1");
		Scenes.Play ("15");
		Assert.True (boss);
		Assert.Equal (29, boss.GetComponent<EnemyLife> ().life);
		Assert.Equal (0, Count ("Laser"));
		Assert.Equal (0, game.killcount);
	}

	[Fact]
	public void CrashEndsTheGameAndReturnsToTheMenu () {
		GameControllerScript game = Level ();
		game.killcount = 2;
		// After a single frame of K, the life is 0, the ship explodes, the companion reports the
		// kills, the fill object is gone and the kills are saved as newScore.
		Scenes.Play ("K 1");
		Assert.Equal (0, game.lifeSlider.value);
		Assert.Equal ("explode", Ship.GetComponent<Animator> ().state);
		Assert.Equal ("You killed: 2", game.companionMessage.text);
		Assert.Equal (1, game.companionMessageBackground.color.r);
		Assert.Equal (0, Count ("Fill"));
		Assert.Equal (2, PlayerPrefs.GetInt ("newScore"));
		Vector3 stopped = Ship.position;
		// Over 150 frames the wreck sinks 1.5, 0.01 a frame, and ignores D; the companion's text
		// and background clear.
		Scenes.Play ("D 150");
		At (stopped.x, stopped.y - 1.5f);
		Assert.Equal ("", game.companionMessage.text);
		Assert.Equal (0, game.companionMessageBackground.color.a);
		// 202 frames after the crash the menu is up and shows the saved 2 as the highscore.
		Scenes.Play ("51");
		Assert.Equal ("HIGHSCORE\n2", MenuText ());
	}

	[Fact]
	public void HostileHitsCountOncePerTenthOfASecond () {
		GameControllerScript game = Level ();
		// Two hostile missiles on the ship at once cost one hit of 3, from 15 to 12; a third after
		// 5 frames (0.1 s) costs another, from 12 to 9.
		Missile (0).GetComponent<GenericProjectile> ().SetFriendly (0);
		Missile (0).GetComponent<GenericProjectile> ().SetFriendly (0);
		Engine.Step ();
		Assert.Equal (12, game.lifeSlider.value);
		Scenes.Play ("5");
		Missile (0).GetComponent<GenericProjectile> ().SetFriendly (0);
		Engine.Step ();
		Assert.Equal (9, game.lifeSlider.value);
	}

	[Fact]
	public void AsteroidsThenEnemiesThenBossesArrive () {
		Level ();
		// Counting from the level's first frame, nothing by frame 100 and one asteroid by 102; one
		// enemy between 200 and 202; one boss between 500 and 502, i.e. just after 2, 4 and 10 s.
		Scenes.Play ("99");
		Assert.Equal (0, Count ("Asteroid"));
		Scenes.Play ("2");
		Assert.Equal (1, Count ("Asteroid"));
		Scenes.Play ("98");
		Assert.Equal (0, Count ("Enemy"));
		Scenes.Play ("2");
		Assert.Equal (1, Count ("Enemy"));
		Scenes.Play ("298");
		Assert.Equal (0, Count ("Boss"));
		Scenes.Play ("2");
		Assert.Equal (1, Count ("Boss"));
	}

	[Fact]
	public void EnemyCyclePausesAndSpawnDelayStopsAtTwo () {
		Level ();
		GenerateLevel level = Controller.GetComponent<GenerateLevel> ();
		string[] easy = { "EnemyStraight", "EnemyPassive", "EnemyBlurry" };
		string[] spawned = new string[7];
		for (int step = 0; step < 7; step++) {
			int before = Count ("Enemy");
			// ContinualEnemy is private, so it is called by reflection; a new enemy is the last of
			// Engine.objects because every new live object is appended there.
			typeof (GenerateLevel).GetMethod ("ContinualEnemy", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (level, null);
			spawned[step] = Count ("Enemy") > before ? Engine.objects.Last ().name : null;
		}
		// The second spawn is expected to be an easy type, the fourth a harder one, the sixth call
		// a pause and the seventh a spawn again.
		Assert.Contains (spawned[1], easy);
		Assert.DoesNotContain (spawned[3], easy);
		Assert.Null (spawned[5]);
		Assert.NotNull (spawned[6]);
		FieldInfo spawnDelay = typeof (GenerateLevel).GetField ("spawnDelay", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo nextLevel = typeof (GenerateLevel).GetField ("nextLevel", BindingFlags.NonPublic | BindingFlags.Instance);
		// With nextLevel at 0, the next step changes the delay: 2.1 drops into 1.4 to 1.8, a delay
		// already below 2 stays put, and 10 sets the next level 7 to 14 s ahead.
		spawnDelay.SetValue (level, 2.1f);
		nextLevel.SetValue (level, 0f);
		Engine.Step ();
		float shrunk = (float) spawnDelay.GetValue (level);
		Assert.InRange (shrunk, 1.4f, 1.8f);
		nextLevel.SetValue (level, 0f);
		Engine.Step ();
		Assert.Equal (shrunk, spawnDelay.GetValue (level));
		spawnDelay.SetValue (level, 10f);
		nextLevel.SetValue (level, 0f);
		Engine.Step ();
		Assert.InRange ((float) nextLevel.GetValue (level) - Time.time, 7, 14);
	}

	[Fact]
	public void EnemiesComeRightWithRandomMovement () {
		Level ();
		for (int i = 0; i < 300; i++) {
			Enemies.Generate ();
		}
		GameObject[] enemies = Engine.objects.Where (obj => obj.name.Contains ("Enemy")).ToArray ();
		// Every enemy is expected to enter ahead of the field at x 17 to 24 and y 1 to 9.
		Assert.All (enemies, enemy => Assert.InRange (enemy.GetComponent<Transform> ().position.x, 17, 24));
		Assert.All (enemies, enemy => Assert.InRange (enemy.GetComponent<Transform> ().position.y, 1, 9));
		Assert.Equal (6, enemies.Select (enemy => enemy.name).Distinct ().Count ());
		// Six distinct Movement types, one per Movement subclass shown, means the prefab's
		// MoveFixed was replaced, since GetComponent returns the first Movement found.
		Assert.Equal (6, enemies.Select (enemy => enemy.GetComponent<Movement> ().GetType ()).Distinct ().Count ());
		// The three easy types should make up 60 to 80 percent of the 300.
		Assert.InRange (enemies.Count (enemy => "EnemyStraight EnemyPassive EnemyBlurry".Contains (enemy.name)), 180, 240);
	}

	[Fact]
	public void BossesAndSpinningAsteroids () {
		Level ();
		for (int i = 0; i < 60; i++) {
			Controller.GetComponent<GenerateBoss> ().Generate ();
			Controller.GetComponent<GenerateAsteroid> ().Generate ();
		}
		GameObject[] bosses = Engine.objects.Where (obj => obj.name.Contains ("Boss")).ToArray ();
		// Bosses all enter at x 21, asteroids at x 30.
		Assert.All (bosses, boss => Assert.Equal (21, boss.GetComponent<Transform> ().position.x));
		Assert.Equal (3, bosses.Select (boss => boss.name).Distinct ().Count ());
		GameObject[] asteroids = Engine.objects.Where (obj => obj.name.Contains ("Asteroid")).ToArray ();
		Assert.All (asteroids, asteroid => Assert.Equal (30, asteroid.GetComponent<Transform> ().position.x));
		Assert.All (asteroids, asteroid => Assert.InRange (asteroid.GetComponent<Spin> ().speed, -3, 3));
		Assert.True (Count ("SmallAsteroid") > Count ("BigAsteroid"));
		Quaternion before = asteroids[0].GetComponent<Transform> ().rotation;
		Engine.Step ();
		// Spin turns about z, which changes the rotation's z and w, so one step shows a different
		// z.
		Assert.NotEqual (before.z, asteroids[0].GetComponent<Transform> ().rotation.z);
	}

	[Fact]
	public void TurretLaunchesHostileHomingMissiles () {
		Level (80);
		GameObject snipe = Place (Enemies.enemySnipe, 9);
		Engine.Step ();
		// Still at its prefab life of 3 after a step, so nothing has hit it.
		Assert.Equal (3, snipe.GetComponent<EnemyLife> ().life);
		// No missile exists before frame 100 modulo 2000.
		while (Time.frameCount % 2000 != 100) {
			Assert.Equal (0, Count ("Missile"));
			Engine.Step ();
		}
		GameObject missile = GameObject.Find ("Missile");
		Assert.Equal (0, missile.GetComponent<GenericProjectile> ().GetFriendly ());
		float x = missile.GetComponent<Transform> ().position.x;
		Scenes.Play ("20");
		Assert.True (missile.GetComponent<Transform> ().position.x < x);
		// The missile flies left and is gone 250 frames, 5 s, after launch.
		Scenes.Play ("230");
		Assert.False (missile);
	}

	[Fact]
	public void CameraFollowsTheShipAndGroundWraps () {
		Level ();
		Scenes.Play ("D 5");
		Transform camera = GameObject.Find ("Camera").GetComponent<Transform> ();
		// The camera keeps the ship's x and stays at z -10.
		Assert.Equal (Ship.position.x, camera.position.x);
		Assert.Equal (-10, camera.position.z);
		Transform ground = GameObject.Find ("Ground").GetComponent<Transform> ();
		ground.position = new Vector3 (-9.95f, 5);
		Engine.Step ();
		// The ground moves 0.1 left per frame; once past -10 the next frame puts it 48 further
		// right, -10.05 + 48 = 37.95.
		Assert.Equal (-10.05f, ground.position.x, 3);
		Engine.Step ();
		Assert.Equal (37.95f, ground.position.x, 3);
	}
}
