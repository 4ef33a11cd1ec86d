// Plays the engine's part for the game's scripts: builds the three scenes as the Inspector would set
// them up, then reads one host event a line from standard input and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Each "wait" runs frames of this many seconds: "wait 0.1" gives 0.1 / 0.02 = 5 frames.
	/// </summary>
	public const float FrameLength = 0.02f;
	// CharControl's respawn point, where the player starts.
	public static readonly Vector3 PlayerStart = new(132.1f, -340f, 217f);
	const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;
	// The object whose handlers the scene's buttons and sliders call; a button has no slider.
	static GameObject ui;
	/// <summary>
	/// Maps each handler name the current scene accepts to the slider passed with it, or to null
	/// for a button; Wire rebuilds it whenever a scene is built, so names from an earlier scene are
	/// rejected.
	/// </summary>
	static readonly Dictionary<string, Slider> wired = new();
	/// <summary>
	/// Set through Application.quitting; it ends both the input loop in Main and any wait that is
	/// still running.
	/// </summary>
	static bool quit;

	public static void Main()
	{
		Begin();
		string line;
		// Stops at the end of input or once the game has quit, whichever comes first.
		while (!quit && (line = Console.ReadLine()) != null)
			Line(line);
	}

	/// <summary>
	/// Registers the scenes and loads the main menu.
	/// </summary>
	public static void Begin()
	{
		SceneManager.scenes["mainMenu"] = MainMenu;
		SceneManager.scenes["game"] = Game;
		SceneManager.scenes["win"] = Win;
		// Removing before adding keeps a single subscription however often Begin runs; the tests
		// call it once per test.
		Application.quitting -= Quit;
		Application.quitting += Quit;
		// A previous run may have quit, so the flag is cleared before the menu loads again.
		quit = false;
		SceneManager.LoadScene("mainMenu");
	}

	static void Quit() => quit = true;

	/// <summary>
	/// Takes one host event; false once the game has quit.
	/// </summary>
	public static bool Line(string text)
	{
		// Empty entries are dropped, so extra spaces are harmless; a blank line gives an empty
		// array, and word[0] then throws IndexOutOfRangeException, which is caught and reported.
		string[] word = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (word[0])
			{
				// An unknown key name makes Enum.Parse throw ArgumentException, which the filter
				// below reports.
				case "key": Input.Press(Enum.Parse<KeyCode>(word[1])); break;
				case "keyup": Input.Release(Enum.Parse<KeyCode>(word[1])); break;
				case "click": Input.Click(); break;
				case "mouse": Input.MoveMouse(Number(word[1])); break;
				case "wait":
					// Seconds become a rounded frame count: 6.1 gives 305 frames, while 0.01 gives
					// 0.5, which MathF.Round takes to the even value 0, so no frame runs.
					for (int frames = (int)MathF.Round(Number(word[1]) / FrameLength); frames > 0 && !quit; frames--)
						Engine.Frame(FrameLength);
					break;
				case "ui":
					// Only names wired by the scene just built are accepted.
					if (!wired.TryGetValue(word[1], out Slider slider))
						throw new ArgumentException("no button or slider calls " + word[1]);
					// A slider's value is set before its handler runs, so the handler reads the
					// new value; a slider event without a number throws IndexOutOfRangeException.
					if (slider != null)
						slider.value = Number(word[2]);
					// A button passes a null value, so the handler is called with no argument.
					ui.SendMessage(word[1], slider, Quiet);
					break;
				// Each name must match an active object with a collider; "hit Player Abyss"
				// reaches both Player and Abyss.
				case "hit": Hit(Named(word[1]), Named(word[2])); break;
				case "show": Show(); break;
				default: throw new FormatException("unknown event " + word[0]);
			}
		}
		catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
		{
			// Only parse and lookup failures are reported, and the line is then skipped; any other
			// exception, such as one thrown inside a game script, is not caught here.
			Console.WriteLine($"can't read \"{text}\": {e.Message}");
		}
		// The tests read this value: "ui goToOut" is expected to return false.
		return !quit;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Takes the first match in scene order, so with two clones of the same name the older one is
	/// hit.
	/// </summary>
	static GameObject Named(string name) =>
		Engine.Live().FirstOrDefault(g => g.name == name && g.GetComponent<Collider>() != null)
			?? throw new ArgumentException("no active object with a collider named " + name);

	/// <summary>
	/// Both get OnTriggerEnter with the other's collider when either is a trigger, else OnCollisionEnter.
	/// </summary>
	static void Hit(GameObject a, GameObject b)
	{
		// One trigger is enough, as with the Abyss, whose trigger box makes a hit with the Player
		// a trigger event on both sides.
		bool trigger = a.GetComponent<Collider>().isTrigger || b.GetComponent<Collider>().isTrigger;
		// Object a is told first, then b.
		foreach (var (self, other) in new[] { (a, b), (b, a) })
			self.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter",
				trigger ? other.GetComponent<Collider>() : new Collision { gameObject = other }, Quiet);
	}

	static void Show()
	{
		// Prints one line per active object, with its position and a short note for each component
		// that Holds knows.
		foreach (GameObject g in Engine.Live())
			Console.WriteLine($"{g.name} {g.transform.position}" + string.Concat(g.components.Select(Holds)));
		Console.WriteLine($"cursor visible: {Cursor.visible}; prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => $"{p.Key}={p.Value}")));
	}

	/// <summary>
	/// Components of any other type add nothing, and the notes keep the order of the components
	/// list.
	/// </summary>
	static string Holds(Component c) => c switch
	{
		Slider s => $" slider {s.value}/{s.maxValue}",
		Rigidbody r => $" velocity {r.velocity}",
		Animator a => " animator " + string.Join(" ", a.parameters.Select(p => $"{p.Key}={p.Value}")),
		AudioSource s => $" volume {s.volume:0.##}",
		_ => ""
	};

	static void MainMenu()
	{
		var menu = new GameObject("Menu");
		Sound(menu, "menuEffect");
		var op = menu.AddComponent<menuOp>();
		op.panelInicio = new GameObject("StartPanel");
		op.panelOption = new GameObject("OptionsPanel");
		// The menu's difficulty slider has a maximum of 2; passing it to Wire also wires the two
		// volume sliders.
		Wire(menu, op.dificultybar = Bar("Difficulty", 2), "goToOptions", "goToMain", "goToOut", "startGame");
		Music();
	}

	static void Game()
	{
		var hitWave = new GameObject("HitWave", true);
		hitWave.AddComponent<HitWave>();
		// Prefabs stay out of the scene until instantiated, so their scripts neither start nor
		// update, and a search finds no projectile before the first shot.
		var proyectil = Solid("Proyectil", Vector3.zero, prefab: true).AddComponent<Proyectil>();
		proyectil.Hit = hitWave;
		proyectil.gameObject.AddComponent<Rigidbody>();
		var fireBall = Solid("EnemyFireBall", Vector3.zero, prefab: true);
		fireBall.AddComponent<EnemyFireBall>();
		fireBall.AddComponent<Rigidbody>();
		var lifeBar = new GameObject("LifeBar", true);
		lifeBar.AddComponent<enemyLife>();
		lifeBar.AddComponent<Slider>();

		var player = Solid("Player", Vector3.zero, "Player");
		// Two units tall, on the default one-unit width and depth.
		player.GetComponent<Collider>().size = new Vector3(1, 2, 1);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		var control = player.AddComponent<CharControl>();
		control.speed = 10;
		control.jumpPower = 8;
		control.proyectil = proyectil;
		// The ground is a 400-wide box centred one unit below the start, so its top lies half a
		// unit below the player and it spans 200 units either way: 1000 units to the side there is
		// no ground.
		Solid("Ground", new Vector3(0, -1, 0), "LandArea").GetComponent<Collider>().size = new Vector3(400, 1, 400);

		var camera = new GameObject("Camera");
		// Three units up and eight units back along -z from the player's start.
		camera.transform.position = PlayerStart + new Vector3(0, 3, -8);
		control.cam = camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>().cameraTarget = player;

		// Every script on the canvas receives the pause menu's button and slider messages, since
		// Wire targets the canvas.
		var canvas = new GameObject("Canvas");
		canvas.AddComponent<GameUi>();
		Sound(canvas, "menuEffect");
		var pause = canvas.AddComponent<MenuOpInGame>();
		pause.panelOption = new GameObject("PausePanel");
		Wire(canvas, pause.dificultybar = Bar("Difficulty", 2), "setResume", "startScreen");
		control.healthSlider = Bar("Health", 100);

		var sound = new GameObject("Sound");
		Sound(sound, "effects");
		var effects = sound.AddComponent<SoundManager>();
		// Each public AudioClip field gets a clip named after the field, so the printed "sound:
		// enemyShot" names the field that was played.
		foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(effects, new AudioClip { name = clip.Name });
		Music();

		// Eleven enemies stand 25 units apart along +z, from 25 to 275, and share the fireball and
		// life-bar prefabs, with 30 hit points each.
		for (int i = 1; i <= 11; i++)
		{
			var enemy = Solid("Enemy" + i, new Vector3(0, 0, 25 * i), "Enemy");
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<Animator>();
			var warrior = enemy.AddComponent<Warrior1>();
			warrior.disparo = fireBall;
			warrior.enemyBars = lifeBar;
			warrior.maximumHp = 30;
		}
		var doors = new GameObject("DoorSwitch").AddComponent<doorSwtich>();
		// Reflection fills the public fields door1 to door6, with doors 40 units apart from 40 to
		// 240.
		for (int i = 1; i <= 6; i++)
			typeof(doorSwtich).GetField("door" + i).SetValue(doors, Solid("Door" + i, new Vector3(0, 0, 40 * i)));
		// A trigger box 80 units below the start, wide enough to catch anything that falls off the
		// ground.
		var abyss = Solid("Abyss", new Vector3(0, -80, 0)).GetComponent<Collider>();
		abyss.isTrigger = true;
		abyss.size = new Vector3(400, 10, 400);
		abyss.gameObject.AddComponent<abismo>();
		// The goal lies at 300, past the last enemy.
		Solid("Goal", new Vector3(0, 0, 300)).AddComponent<Uwin>();
		Solid("Cylinder", new Vector3(50, 0, 0)).AddComponent<Cylinder>();
	}

	static void Win()
	{
		var screen = new GameObject("WinScreen");
		Sound(screen, "winMusic");
		screen.AddComponent<finDemo>();
		// With no difficulty slider, only the menu button is wired.
		Wire(screen, null, "goToMenu");
	}

	/// <summary>
	/// An object with a box collider, placed relative to the player's start.
	/// </summary>
	static GameObject Solid(string name, Vector3 offset, string tag = "Untagged", bool prefab = false)
	{
		// Each position is an offset from PlayerStart, and every box collider starts one unit on
		// each side.
		var g = new GameObject(name, prefab) { tag = tag };
		g.transform.position = PlayerStart + offset;
		g.AddComponent<Collider>();
		return g;
	}

	static Slider Bar(string name, float maxValue)
	{
		// The slider sits on an object of its own and starts at value 0.
		var bar = new GameObject(name).AddComponent<Slider>();
		bar.maxValue = maxValue;
		return bar;
	}

	static void Sound(GameObject g, string clip) => g.AddComponent<AudioSource>().clip = new AudioClip { name = clip };

	static void Music()
	{
		var music = new GameObject("Music");
		Sound(music, "music");
		music.AddComponent<SoundMusic>();
	}

	/// <summary>
	/// The scene's buttons, and with a difficulty slider the options' three sliders.
	/// </summary>
	static void Wire(GameObject target, Slider difficulty, params string[] buttons)
	{
		// The previous scene's target and names are replaced whole, not merged.
		ui = target;
		wired.Clear();
		foreach (string button in buttons)
			wired[button] = null;
		if (difficulty == null)
			return;
		wired["ChangeDificulty"] = difficulty;
		// Fresh volume sliders with a maximum of 1 are made each time a difficulty slider is
		// wired.
		wired["ChangeVolumeMusic"] = Bar("MusicVolume", 1);
		wired["ChangeVolumeEffect"] = Bar("EffectVolume", 1);
	}
}
