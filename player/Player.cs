// The player: the engine's part of the game. It registers a builder for each scene, loads Menu,
// runs 60 frames a game second and takes typed commands: click, key, drive, wait, pref, show, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Drives the game without a screen from text commands read one per line from standard input. Start
/// empties the engine, maps each scene name to a builder, loads Menu and steps one frame; Run then
/// turns each command into engine calls, stepping frames for click, key and wait. The builders
/// create the objects the game's scripts reference, mostly through Fill, which uses reflection to
/// give each unset public GameObject, Text or Image field a new child object named after the field.
/// Theme serves Theme1 to Theme5 alike and builds five hidden zombie levels and three hidden cars.
/// </summary>
public static class Player
{
	public static void Main ()
	{
		// Start must come first so the scene builders exist; the loop ends at end of input or once
		// quit is set, by the quit command or by Application.Quit.
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start ()
	{
		Engine.Reset ();
		Engine.scenes ["Menu"] = Menu;
		Engine.scenes ["Loading"] = () => new GameObject ("Loading").AddComponent<Loading> ();
		for (int i = 1; i <= 5; i++)
			Engine.scenes ["Theme" + i] = Theme;
		Engine.scenes ["LevelComplete"] = () => Fill (new GameObject ("LevelComplete").AddComponent<LevelComplete> ());
		Engine.scenes ["LevelFail"] = () => Fill (new GameObject ("LevelFail").AddComponent<LevelFail> ());
		Engine.Load ("Menu");
		Engine.Step ();
	}

	public static void Run (string line)
	{
		// Empty entries are dropped, so runs of spaces are harmless; blank lines and lines
		// starting with # are skipped without an echo.
		var words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		Console.WriteLine ("> " + line.Trim ());
		switch (words [0]) {
		case "click":
			// Find matches only objects active in the hierarchy, so a name on a hidden page or in
			// an inactive level is reported here and nothing is sent.
			var target = GameObject.Find (words [1]);
			if (target == null) {
				Console.WriteLine ("no active object " + words [1]);
				return;
			}
			// A fourth word gives the message an argument: an int when it parses, so "3" passes 3,
			// otherwise the active object of that name, or null if there is none.
			object arg = words.Length < 4 ? null : int.TryParse (words [3], out var n) ? n : GameObject.Find (words [3]);
			target.SendMessage (words [2], arg);
			Engine.Step ();
			break;
		case "key":
			// The name must match a KeyCode member exactly; the press reaches Input.GetKeyDown
			// during the step below, which moves pressed into keys.
			Engine.Press (Enum.Parse<KeyCode> (words [1]));
			Engine.Step ();
			break;
		case "drive":
			// Sets the car's velocity without stepping, so motion comes on later steps: "drive 0
			// 10" then "wait 1" moves the body 10 units along +z at timeScale 1, if nothing
			// changes the velocity meanwhile.
			RCC_CarControllerV3.instance.rigid.velocity = new Vector3 (float.Parse (words [1]), 0, float.Parse (words [2]));
			break;
		case "wait":
			// Seconds become frames at 60 a second, rounded: 0.5 gives 30 steps and 0.01 gives 1.
			// Each step advances game time by frame length times timeScale, so at timeScale 0 no
			// game time passes.
			for (int i = 0; i < Math.Round (float.Parse (words [1]) * 60); i++)
				Engine.Step ();
			break;
		case "pref":
			PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
			break;
		case "show":
			Console.WriteLine ("scene " + Engine.scene);
			foreach (var o in Engine.Active)
				Console.WriteLine (o.name + " " + o.transform.position + " " + o.GetComponent<Text> ()?.text + o.GetComponent<Image> ()?.fillAmount);
			break;
		case "quit":
			Engine.quit = true;
			break;
		default:
			Console.WriteLine ("unknown command " + words [0]);
			break;
		}
	}

	// A scene's saved references: each unset public object, text or image field gets an object named after it;
	// help pop-ups and rate-us pages are saved hidden.
	static void Fill (Component script)
	{
		foreach (var f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue (script) == null && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Text) || f.FieldType == typeof(Image))) {
				var o = Child (script.gameObject, f.Name, f.FieldType);
				f.SetValue (script, o);
				if (f.Name.Contains ("Help") || f.Name.ToLower ().StartsWith ("rateus"))
					((GameObject)o).SetActive (false);
			}
	}

	static object Child (GameObject parent, string name, Type type = null, Vector3 position = default(Vector3))
	{
		var o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.position = position;
		return type == null || type == typeof(GameObject) ? o : o.AddComponent (type);
	}

	static void Menu ()
	{
		var sound = new GameObject ("SoundManager");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ().BGClip = new[] { "MenuMusic", "GameMusic", "LevelCompleteMusic", "LevelFailMusic" }.Select (n => new AudioClip { name = n }).ToArray ();
		new GameObject ("AdManager").AddComponent<AdManager> ();
		var menu = new GameObject ("Menu").AddComponent<Menu> ();
		menu.cars = Enumerable.Range (1, 3).Select (i => (GameObject)Child (null, "Car" + i)).ToArray ();
		Fill (menu);
		menu.carselectionPage.AddComponent<CarSelection> ();
		menu.levelSelectionPage.AddComponent<LevelSelection> ();
		menu.MenuCar.AddComponent<RotateAround> ();
		new GameObject ("MenuCamera").AddComponent<RotateCam> ();
	}

	static void Theme ()
	{
		var gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		gm.levels = Enumerable.Range (1, 5).Select (i => Zombies ("Level" + i, 0)).ToArray ();
		var first = gm.levels [0].transform;
		// Level1 holds each zombie and its Path as direct children, so the Enemy filter keeps 20
		// of its 40 children: the zombies only.
		gm.FirstLevelEnemies = Enumerable.Range (0, first.childCount).Select (i => first.GetChild (i).gameObject).Where (o => o.GetComponent<Enemy> () != null).ToArray ();
		gm.InstantiateZombie = Zombies ("InstantiateZombie", 20);
		gm.cars = Enumerable.Range (1, 3).Select (Car).ToArray ();
		gm.cam1 = new GameObject ("RCCMainCamera");
		gm.orbitCam = new GameObject ("OrbitCam");
		gm.orbitCam.AddComponent<OrbitCam> ();
		Fill (new GameObject ("Allparticles").AddComponent<Allparticles> ());
		Fill (gm);
		gm.PlayerHealthBar.AddComponent<Image> ();
		Fill (gm.VideoPanel.AddComponent<SavePointPanel> ());
		Fill (gm.carUpgradeFilling.AddComponent<fillingscript> ());
	}

	static GameObject Car (int number)
	{
		var car = new GameObject ("PlayerCar" + number) { tag = "Player" };
		car.AddComponent<Rigidbody> ();
		// With radius 1.5, the car meets a zombie's solid radius-1 collider when their centres are
		// under 2.5 apart, and its radius-4 reach trigger when they are under 5.5 apart.
		car.AddComponent<Collider> ().radius = 1.5f;
		car.AddComponent<RCC_CarControllerV3> ();
		var player = car.AddComponent<PlayerController> ();
		player.health = player.maxhealth = 100;
		Fill (player);
		((GameObject)Child (car, "TargetPoint", null, new Vector3 (1, 0, 2))).tag = "TargetPoint";
		((GameObject)Child (car, "TargetPoint", null, new Vector3 (-1, 0, 2))).tag = "TargetPoint";
		// The car is hidden last, so it and its two TargetPoints, at (1, 0, 2) and (-1, 0, 2) from
		// a car at the origin, stay out of Find, tag searches and Awake until the car is shown.
		car.SetActive (false);
		return car;
	}

	// Every level holds the same ground: path zombies ahead (+z), runners behind (-z), power-up zombies
	// then a blaster and a fire zombie standing to the left (-x), and three zombies coming at the car.
	static GameObject Zombies (string name, float x)
	{
		var level = new GameObject (name);
		level.SetActive (false);
		if (x == 0) {
			for (int i = 0; i < 6; i++)
				Zombie<ZombieMovement> (level, ZombieType.NormalEnenmy, new Vector3 (0, 0, 30 + 20 * i));
			for (int i = 0; i < 4; i++)
				Zombie<RunnerZombie> (level, ZombieType.RunnerZ, new Vector3 (0, 0, -30 - 20 * i));
			var kinds = new[] { ZombieType.HealthPZ, ZombieType.TimePZ, ZombieType.ShieldPZ, ZombieType.DiffusePZ, ZombieType.NitroPZ };
			for (int i = 0; i < kinds.Length; i++)
				Zombie<PowerUpZombie> (level, kinds [i], new Vector3 (-30 - 20 * i, 0, 0));
			Zombie<EnemyZombie> (level, ZombieType.BlasterZ, new Vector3 (-130, 0, 0)).isfollowpath = true;
			Zombie<EnemyZombie> (level, ZombieType.FireZ, new Vector3 (-150, 0, 0)).isfollowpath = true;
			Zombie<EnemyZombie> (level, ZombieType.NormalEnenmy, new Vector3 (150, 0, 0));
			Zombie<EnemyZombie> (level, ZombieType.NormalEnenmy, new Vector3 (150, 0, 40));
			Zombie<EnemyZombie> (level, ZombieType.DeformZ, new Vector3 (-100, 0, -100));
		} else {
			for (int i = 0; i < 4; i++)
				Zombie<ZombieMovement> (level, ZombieType.NormalEnenmy, new Vector3 (x, 0, 30 + 30 * i));
		}
		return level;
	}

	static T Zombie<T> (GameObject level, ZombieType type, Vector3 position) where T : Enemy, new()
	{
		// Each zombie gets its own Path at its spot, with two Points 1.5 to either side on x: a
		// zombie at (0, 0, 30) gets Points at (-1.5, 0, 30) and (1.5, 0, 30).
		var path = (GameObject)Child (level, "Path", null, position);
		Child (path, "Point", null, position + new Vector3 (-1.5f, 0, 0));
		Child (path, "Point", null, position + new Vector3 (1.5f, 0, 0));
		// The tag follows enum order: HealthPZ and every kind after it are tagged PZombie and the
		// rest EnemyZombie; names come out like RunnerZZombie.
		var zombie = new GameObject (type + "Zombie") { tag = type >= ZombieType.HealthPZ ? "PZombie" : "EnemyZombie" };
		zombie.transform.parent = level.transform;
		zombie.transform.position = position;
		var enemy = zombie.AddComponent<T> ();
		enemy.Ztype = type;
		enemy.maxHealth = 2;
		zombie.AddComponent<NavMeshAgent> ().speed = type == ZombieType.RunnerZ ? 6 : 2;
		zombie.AddComponent<Animator> ();
		zombie.AddComponent<Rigidbody> ().isKinematic = true;
		zombie.AddComponent<Collider> ().radius = 1;
		var reach = zombie.AddComponent<Collider> ();
		reach.radius = 4;
		reach.isTrigger = true;
		zombie.AddComponent<colliderScript> ().parent = zombie;
		if (enemy is PowerUpZombie)
			zombie.AddComponent<PowerUpCollision> ().parent = zombie;
		var bar = (GameObject)Child (zombie, "health", null, position + new Vector3 (0, 2, 0));
		bar.AddComponent<HealthLookCam> ();
		// Each of these is set only when T declares a public field of that name; otherwise
		// GetField gives null and the step is skipped.
		typeof(T).GetField ("health")?.SetValue (enemy, bar);
		typeof(T).GetField ("pathparent")?.SetValue (enemy, path.transform);
		typeof(T).GetField ("refPoints")?.SetValue (enemy, new[] { path.transform.GetChild (0), path.transform.GetChild (1) });
		return enemy;
	}
}
