// Each part of the game, run through the example's own scenes: host events in, frames run, objects read.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance per test, so the constructor resets the shared static state before
/// each one.
/// </summary>
public class GameTests
{
	readonly StringWriter console = new();

	public GameTests()
	{
		// All sound, scene and quit lines go to this writer, so tests can read them back.
		System.Console.SetOut(console);
		// PlayerPrefs is static and outlives a test, so stored volumes and difficulty are cleared
		// here.
		PlayerPrefs.values.Clear();
		Host.Begin();
		// Five frames let the menu's scripts run Start, which starts the music.
		Run("wait 0.1");
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Line(line);
	}

	/// <summary>
	/// Only active objects in the scene are searched, so prefabs and destroyed objects give null.
	/// </summary>
	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	static CharControl Player => Find<CharControl>();

	/// <summary>
	/// Throws KeyNotFoundException if the script never set that parameter.
	/// </summary>
	static object Animation(string parameter) => Player.GetComponent<Animator>().parameters[parameter];

	/// <summary>
	/// The five frames after loading let the level's scripts run Start before the test acts.
	/// </summary>
	static void Level() => Run("ui startGame", "wait 0.1");

	static void MoveTo(float z, float x = 0) => Player.transform.position = Host.PlayerStart + new Vector3(x, 0, z);

	static void Close(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"expected {expected}, got {actual}");

	/// <summary>
	/// What the console took since the last call.
	/// </summary>
	string Heard()
	{
		string text = console.ToString();
		console.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// Counts matches by splitting: "a x a".Split("a") has three parts, giving two.
	/// </summary>
	int Times(string line) => Heard().Split(line).Length - 1;

	[Fact]
	public void StartGameLoadsTheLevelWithItsPlayer()
	{
		Level();
		Assert.Contains("scene: game", console.ToString());
		Assert.Equal(Host.PlayerStart, GameObject.FindGameObjectWithTag("Player").transform.position);
	}

	[Fact]
	public void MenuSwitchesPanelsAndQuits()
	{
		var menu = Find<menuOp>();
		Run("ui goToOptions");
		Assert.Equal((false, true), (menu.panelInicio.activeSelf, menu.panelOption.activeSelf));
		Run("ui goToMain");
		Assert.Equal((true, false), (menu.panelInicio.activeSelf, menu.panelOption.activeSelf));
		Assert.False(Host.Line("ui goToOut"));
	}

	[Fact]
	public void HardDifficultyTriplesFireballDamageAndQuickensEnemyFire()
	{
		// The test expects a slider at 1.6 to store difficulty 2.
		Run("ui ChangeDificulty 1.6");
		Assert.Equal(2, PlayerPrefs.GetInt("Dificulty"));
		Level();
		MoveTo(10);
		Heard();
		// At the hard setting the test expects three enemy shots within 6.1 seconds, where the
		// default setting gives one per five seconds.
		Run("wait 6.1");
		Assert.Equal(3, Times("sound: enemyShot"));
		Run("hit EnemyFireBall(Clone) Player");
		// 100 - 75 = 25: three times the 25 a fireball takes in the default test.
		Assert.Equal(25, Player.currentHealth);
		// The 3.1-second wait outlasts the three-second safe time, and at difficulty 1 the hit
		// takes the last 25.
		Run("ui ChangeDificulty 0.6", "wait 3.1", "hit EnemyFireBall(Clone) Player");
		Assert.Equal(1, PlayerPrefs.GetInt("Dificulty"));
		Assert.Equal(0, Player.currentHealth);
	}

	[Fact]
	public void MusicStartsAtTheStoredVolumeAndFollowsTheSliders()
	{
		Assert.Contains("sound: music (volume 0.5)", Heard());
		Run("ui ChangeVolumeMusic 0.8");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicVol"));
		Assert.Equal(0.8f, Find<SoundMusic>().GetComponent<AudioSource>().volume);
		Level();
		Assert.Contains("sound: music (volume 0.8)", Heard());
		Run("ui ChangeVolumeMusic 0.3");
		Assert.Equal(0.3f, Find<SoundMusic>().GetComponent<AudioSource>().volume);
		// The goal loads the win screen, and its music is expected at the music volume last set,
		// 0.3.
		Run("hit Player Goal", "wait 0.1");
		Assert.Contains("sound: winMusic (volume 0.3)", Heard());
	}

	[Fact]
	public void EffectsVolumeSkipsEachMenusFirstChangeThenStoresPlaysAndSetsTheEffects()
	{
		// In each menu the first effects change is expected to be neither stored nor played.
		Run("ui ChangeVolumeEffect 0.9");
		Assert.False(PlayerPrefs.HasKey("EffectVol"));
		Run("ui ChangeVolumeEffect 0.7");
		Assert.Contains("sound: menuEffect (volume 0.7)", Heard());
		Level();
		var effects = Find<SoundManager>().GetComponent<AudioSource>();
		Assert.Equal(0.7f, effects.volume);
		// The pause menu counts its own first change, so this one is ignored even though the main
		// menu already passed its first.
		Run("ui ChangeVolumeEffect 0.2");
		Assert.Equal(0.7f, effects.volume);
		Run("ui ChangeVolumeEffect 0.4");
		Assert.Equal((0.4f, 0.4f), (effects.volume, PlayerPrefs.GetFloat("EffectVol")));
		Assert.Contains("sound: menuEffect (volume 0.4)", Heard());
	}

	[Fact]
	public void PauseStopsPlayerCameraAndEnemyFireUntilResumed()
	{
		Level();
		Assert.False(Cursor.visible);
		var panel = Find<MenuOpInGame>().panelOption;
		Transform camera = Find<Camera>().transform;
		MoveTo(10);
		// One frame after Escape lets the pause take hold before the camera position is recorded.
		Run("key Escape", "wait 0.02");
		Vector3 cameraAt = camera.position;
		Heard();
		// The player at 10 is within waking range of Enemy1 at 25, so six paused seconds would
		// otherwise bring at least one shot.
		Run("key W", "mouse 5", "wait 6");
		Assert.True(panel.activeSelf && Cursor.visible);
		Assert.Equal((Host.PlayerStart + new Vector3(0, 0, 10), cameraAt), (Player.transform.position, camera.position));
		Assert.DoesNotContain("enemyShot", Heard());
		Run("ui setResume", "key W", "wait 0.1");
		Assert.False(panel.activeSelf || Cursor.visible);
		Assert.NotEqual(cameraAt, camera.position);
		Assert.Contains("enemyShot", Heard());
		Run("ui startScreen");
		Assert.NotNull(Find<menuOp>());
	}

	[Fact]
	public void WalkingMovesOneWayRelativeToTheCameraWhileHeld()
	{
		Level();
		Transform player = Player.transform;
		Vector3 left = Find<Camera>().transform.TransformDirection(Vector3.left), start = player.position;
		// Pressing A and D in the same frame must move only one way; 0.5 seconds at speed 10 gives
		// 5 units to the camera's left.
		Run("key A", "key D", "wait 0.5");
		Close(start + left * 5, player.position);
		Close(left, player.forward);
		Assert.Equal(true, Animation("Moving"));
		// Releasing A is expected to stop the walk even though D was pressed too.
		Run("keyup A", "wait 0.1");
		Close(start + left * 5, player.position);
		Assert.Equal(false, Animation("Moving"));
	}

	[Fact]
	public void JumpingNeedsGroundBelowAndLandsOnLandArea()
	{
		Level();
		// 1000 units to the side, past the ground's 200-unit half-width, no jump is expected.
		MoveTo(0, 1000);
		Run("key Space", "wait 0.1");
		Assert.DoesNotContain("jump", Heard());
		MoveTo(0);
		Run("key Space", "wait 0.1");
		// The upward velocity 8 is the jump power given as an impulse.
		Assert.Equal((new Vector3(0, 8, 0), 1), (Player.GetComponent<Rigidbody>().velocity, Animation("Jumping")));
		Assert.Contains("sound: jump", Heard());
		// Landing is expected only with ground below, so the first ground hit, made off the edge,
		// leaves Jumping at 1.
		MoveTo(0, 1000);
		Run("hit Player Ground");
		Assert.Equal(1, Animation("Jumping"));
		MoveTo(0);
		Run("hit Player Ground");
		Assert.Equal(0, Animation("Jumping"));
		Assert.Contains("sound: land", Heard());
	}

	[Fact]
	public void AClickShootsOncePerSecondAndTheShotEndsAfterFiveSeconds()
	{
		Level();
		Run("click", "wait 0.02");
		var shot = Find<Proyectil>();
		Close(Player.transform.position + new Vector3(0, 2, 0), shot.transform.position);
		Close(new Vector3(0, 5, 30), shot.GetComponent<Rigidbody>().velocity);
		Assert.Contains("sound: shot", Heard());
		// A second click half a second later is expected to make no new shot.
		Run("click", "wait 0.5");
		Assert.Single(Object.FindObjectsOfType(typeof(Proyectil)));
		// 0.02 + 0.5 + 4.6 = 5.12 seconds after the shot, so its five-second life has ended.
		Run("wait 4.6");
		Assert.Null(Find<Proyectil>());
	}

	[Fact]
	public void AClickOnTheLevelsFirstFrameShoots()
	{
		// The click comes before the level's first frame, which runs Start and then Update in that
		// frame, so Update must still see it.
		Run("ui startGame", "click", "wait 0.02");
		Assert.NotNull(Find<Proyectil>());
	}

	[Fact]
	public void AFirstHitOnASleepingEnemyShowsOnItsNewLifeBarAndEndsTheProjectile()
	{
		// The player stays at the start, 25 from Enemy1 and outside its 20-unit waking range, so
		// the enemy is hit asleep.
		Run("ui startGame", "wait 0.1", "click", "wait 0.1", "hit Proyectil(Clone) Enemy1", "wait 0.02");
		Slider bar = Find<enemyLife>().GetComponent<Slider>();
		Assert.Equal((20, 30), (bar.value, bar.maxValue));
		Assert.Null(Find<Proyectil>());
	}

	[Fact]
	public void AHitLeavesAHitWaveAndTakesTenFromTheEnemy()
	{
		Level();
		// At 10 the player is 15 from Enemy1, inside its waking range.
		MoveTo(10);
		Run("wait 0.1", "click", "wait 0.02");
		Heard();
		Run("hit Proyectil(Clone) Enemy1", "wait 0.02");
		Assert.Equal(20, Find<enemyLife>().GetComponent<Slider>().value);
		Assert.Contains("sound: enemyHit", Heard());
		Assert.Null(Find<Proyectil>());
		Assert.NotNull(Find<HitWave>());
		Run("wait 2");
		Assert.Null(Find<HitWave>());
	}

	[Fact]
	public void AnEnemyWakesWithinTwentyUnitsAndFiresAtThePlayerEveryFiveSeconds()
	{
		Level();
		Run("wait 1");
		Assert.Null(Find<enemyLife>());
		// At 6 the player is 19 from Enemy1, just inside the 20-unit range.
		MoveTo(6);
		Run("wait 0.04");
		Assert.Equal(Find<GameUi>().transform, Find<enemyLife>().transform.parent);
		var ball = Find<EnemyFireBall>();
		Close(Host.PlayerStart + new Vector3(0, 2, 25), ball.transform.position);
		Assert.True(Vector3.Distance(new Vector3(0, 0, -60), ball.GetComponent<Rigidbody>().velocity) < 0.2f);
		Assert.Equal(1, Times("sound: enemyShot"));
		Run("wait 4.9");
		Assert.Equal(0, Times("sound: enemyShot"));
		// Together, 4.9 and 0.2 seconds bring the next shot, five seconds after the first.
		Run("wait 0.2");
		Assert.Equal(1, Times("sound: enemyShot"));
	}

	[Fact]
	public void AFireballTakesTwentyFiveThenThePlayerIsSafeForThreeSeconds()
	{
		Level();
		MoveTo(10);
		Run("wait 0.1");
		GameObject ball = Find<EnemyFireBall>().gameObject;
		Run("hit EnemyFireBall(Clone) Player");
		Assert.Equal((75, 75), (Player.currentHealth, Player.healthSlider.value));
		Assert.Contains("sound: getHit", Heard());
		// 2.9 seconds after the first hit lies inside the three-second safe time; 0.2 seconds more
		// lies past it.
		Run("wait 2.9", "hit EnemyFireBall(Clone) Player");
		Assert.Equal(75, Player.currentHealth);
		Run("wait 0.2", "hit EnemyFireBall(Clone) Player");
		Assert.Equal(50, Player.currentHealth);
		// The ball is expected to outlast 9.9 seconds of waits and to be gone 0.3 seconds later.
		Run("wait 6.7");
		Assert.Contains(ball, Engine.scene);
		Run("wait 0.3");
		Assert.DoesNotContain(ball, Engine.scene);
	}

	[Fact]
	public void AtNoHealthThePlayerDiesIgnoresInputAndDamageThenRespawns()
	{
		Level();
		MoveTo(10);
		Run("wait 0.1");
		// Three hits, each followed by more than three seconds, leave 25 health.
		for (int hit = 0; hit < 3; hit++)
			Run("hit EnemyFireBall(Clone) Player", "wait 3.1");
		Heard();
		// The fourth hit kills the player; the key and the next hit come while dead and must
		// change nothing.
		Run("hit EnemyFireBall(Clone) Player", "key A", "wait 0.1", "hit EnemyFireBall(Clone) Player");
		Assert.Contains("sound: lose", Heard());
		Assert.Equal((0, Host.PlayerStart + new Vector3(0, 0, 10)), (Player.currentHealth, Player.transform.position));
		// Together, 0.1 and 1.9 seconds give the two seconds before the respawn.
		Run("wait 1.9");
		Assert.Equal((100, 100, Host.PlayerStart), (Player.currentHealth, Player.healthSlider.value, Player.transform.position));
	}

	[Fact]
	public void EnemiesDieAtNoHealthAndTheirDeathsOpenTheDoorsInTurn()
	{
		Level();
		// Three shots of 10 each take Enemy1's 30 hit points.
		for (int shot = 0; shot < 3; shot++)
			Run("click", "wait 0.02", "hit Proyectil(Clone) Enemy1", "wait 1");
		Assert.Contains("sound: enemyDie", console.ToString());
		Assert.Null(Find<enemyLife>());
		var doors = Find<doorSwtich>();
		for (int dead = 2; dead <= 11; dead++)
		{
			// dead names the next enemy, so dead - 1 are dead: at dead = 4, three are dead and
			// door2 is open, while door6 never opens.
			Assert.Equal(new[] { dead < 2, dead < 4, dead < 6, dead < 9, dead < 12, true },
				new[] { doors.door1, doors.door2, doors.door3, doors.door4, doors.door5, doors.door6 }.Select(d => d.activeSelf));
			Run($"hit Enemy{dead} Abyss", "wait 0.02");
		}
		Assert.False(doors.door5.activeSelf);
		Assert.Equal(5, Times("sound: openDoor"));
	}

	[Fact]
	public void ALifeBarStandsOverItsEnemyWithinThirtyUnitsAndLeavesTheScreenBeyond()
	{
		Level();
		Run("click", "wait 0.02", "hit Proyectil(Clone) Enemy1", "wait 0.02");
		Transform bar = Find<enemyLife>().transform;
		Close(Find<Camera>().WorldToScreenPoint(Host.PlayerStart + new Vector3(0, 5, 25)), bar.position);
		// At -10 the player is 35 from Enemy1, beyond the 30 units within which the bar stands
		// over it.
		MoveTo(-10);
		Run("wait 1");
		Assert.Equal(new Vector3(-100, -100, -100), bar.position);
	}

	[Fact]
	public void TheKillZoneKillsThePlayerAndDestroysOtherObjects()
	{
		Level();
		MoveTo(10);
		// 2.1 seconds covers the two-second respawn.
		Run("hit Player Abyss", "wait 2.1");
		Assert.Contains("sound: lose", Heard());
		Assert.Equal(Host.PlayerStart, Player.transform.position);
		Run("click", "wait 0.02", "hit Proyectil(Clone) Abyss", "wait 0.02");
		Assert.Null(Find<Proyectil>());
	}

	[Fact]
	public void TheGoalLeadsToTheWinScreenAndBackToTheMenu()
	{
		Level();
		var camera = Find<Camera>();
		Run("hit Player Goal");
		Assert.False(camera.enabled);
		Assert.True(Cursor.visible);
		Run("wait 0.1");
		// Nothing set the music volume, so the win music plays at the default 0.5.
		Assert.Contains("sound: winMusic (volume 0.5)", console.ToString());
		Run("ui goToMenu");
		Assert.NotNull(Find<menuOp>());
	}

	[Fact]
	public void TheCameraFollowsTurnsWithTheMouseAndLooksAtThePlayer()
	{
		Level();
		Transform camera = Find<Camera>().transform, player = Player.transform;
		Vector3 offset = camera.position - player.position;
		MoveTo(10);
		// One frame of mouse 10 is expected to turn the camera's offset 40 degrees about the
		// vertical.
		Run("mouse 10", "wait 0.02");
		Close(player.position + Quaternion.AngleAxis(40, Vector3.up) * offset, camera.position);
		Close(Quaternion.LookRotation(player.position - camera.position) * new Vector3(0, 0, 1), camera.forward);
	}

	[Fact]
	public void TheCylinderTurnsOnceThePlayerComesWithinFortyUnits()
	{
		Level();
		// The cylinder starts 50 units from the player, outside the 40-unit range.
		Transform cylinder = Find<Cylinder>().transform;
		Run("wait 0.5");
		Assert.Equal(new Vector3(0, 0, 1), cylinder.forward);
		MoveTo(0, 15);
		Run("wait 0.1");
		// Once turning has begun, it is expected to go on after the player is 50 units away again.
		MoveTo(0);
		Vector3 facing = cylinder.forward;
		Run("wait 0.1");
		Assert.NotEqual(facing, cylinder.forward);
	}
}
