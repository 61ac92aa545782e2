// The engine's part, on the stand-in in stubs/: builds the title and the game scenes in code,
// runs frames with the input typed on standard input and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>The level on screen: 0 the title, 1 the game.</summary>
	public static int level;

	/// <summary>
	/// Parents are attached after position and scale are set, and Transform stores world values, so
	/// x and y here are world coordinates even for children. Scale z copies width: a player made
	/// 0.2 wide and 0.3 high gets scale (0.2, 0.3, 0.2).
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent = null, float width = 1, float height = 1)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, width);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Name and tag are the same string. The 0.3 by 0.3 box sits at height 0.15, where players and
	/// spawns start, so a player walking along x runs into it.
	/// </summary>
	static GameObject Trigger(string tag, float x, GameObject parent)
	{
		var go = Make(tag, x, 0.15f, parent, 0.3f, 0.3f);
		go.tag = tag;
		go.AddComponent<Collider>().isTrigger = true;
		return go;
	}

	public static void Title()
	{
		level = 0;
		Make("Start", 0, 0).AddComponent<StartGame>();
		Make("Moebius", 0, 1).AddComponent<MoebiusSpin>();
		Make("Character", 0, -1).AddComponent<CharacterRotate>().speed = 90;
	}

	public static void Game()
	{
		level = 1;
		Make("Game", 0, 0).AddComponent<levelChanger>();
		Make("Music", 0, 0).AddComponent<AudioSource>();
		var ground = Make("Ground", 0, -0.5f);
		// The ground is rescaled because Make sets its depth to its width. The 1000 by 100 slab is
		// centred at -0.5, so its top is at 0, where a 0.3-high player made at 0.15 stands.
		ground.transform.localScale = new Vector3(1000, 1, 100);
		ground.AddComponent<Collider>();
		var enemy = Make("Enemy", 400, 0.5f);
		enemy.AddComponent<EnemyMover>();
		var enemySprite = Make("Enemy Sprite", 400, 0.5f, enemy);
		enemySprite.AddComponent<Renderer>();
		var enemyAnimation = enemySprite.AddComponent<EnemyAnimation>();
		enemyAnimation.link = enemy;
		enemyAnimation.fps = 4;

		var cameraScripts = new[] { typeof(camFollow), typeof(camSmush), typeof(camSquish), typeof(camTilt), typeof(camNear), typeof(camNearSquish), typeof(camDrunk), typeof(camFollow2) };
		for (int k = 1; k <= 30; k++)
		{
			var root = new GameObject("Level " + k);
			var spawn = Make("Spawn " + k, 0, 0.15f, root);
			var player = Make(k == 7 ? "First Person Controller" : k == 8 ? "Second Person Controller" : "Mario " + k, 0, 0.15f, root, 0.2f, 0.3f);
			player.AddComponent<AudioSource>();
			var walker = player.AddComponent<PlatformWalker>();
			walker.spawnPoint = spawn.transform;
			var sprite = Make("Sprite " + k, 0, 0.15f, player);
			sprite.AddComponent<Renderer>();
			sprite.AddComponent<marioAnimation>();
			Make("Sparks " + k, 0, 0, player).AddComponent<ParticleEmitter>();

			var cam = Make("Camera " + k, 0, 0, root);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().orthographicSize = 1.2f;
			// Levels 1 to 8 take the script at index k-1, so level 3 gets camSquish. Levels 9 to
			// 30 fall back to camFollow.
			var script = cam.AddComponent(k <= cameraScripts.Length ? cameraScripts[k - 1] : typeof(camFollow));
			// A setting reaches only scripts that declare a public field of that name. GetField
			// returns null for the others, and they are skipped without error.
			foreach (var (field, value) in new (string, object)[] { ("characterNumber", k), ("zDistance", -10f), ("xLimitMax", 20f) })
				script.GetType().GetField(field)?.SetValue(script, value);

			if (k == 1)
			{
				var brick = Make("Brick", 1, 0.7f, root, 0.3f, 0.2f);
				brick.tag = "Brick";
				brick.AddComponent<Collider>();
				brick.AddComponent<hitBrick>();
				var goomba = Trigger("Goomba", 3, root).AddComponent<moveGoomba>();
				goomba.minimum = 2.5f;
				goomba.maximum = 3.5f;
				goomba.movementSpeed = 0.5f;
				Trigger("Spawner", 5, root);
				Trigger("Lava", 6.5f, root);
				Trigger("Goal", 8, root);
				var particles = Make("Particles", 0, 0.15f, root);
				particles.AddComponent<ParticleEmitter>();
				particles.AddComponent<partFollow>().characterNumber = 1;
				var destructor = particles.AddComponent<TimedObjectDestructor>();
				destructor.timeOut = 5;
				destructor.detachChildren = true;
				Make("Smoke", 0, 0.15f, particles).AddComponent<ParticleEmitter>();
			}
			if (k == 2)
			{
				var scenery = Make("Level", 0, 0, root);
				scenery.AddComponent<Renderer>();
				scenery.AddComponent<invisibleChanger>().invisiLevel = true;
			}
			if (k == 3) Make("Clock", 0, 0, root).AddComponent<timeChanger>().ah = 0.5f;
			if (k == 4)
			{
				walker.deathTimer = walker.multiple = true;
				Make("Death", 0, 0.5f, root).AddComponent<Renderer>().transform.localScale = new Vector3(1, 1, 0);
			}
			if (k == 9) Trigger("Goal", 15.6f, root).AddComponent<zenoScript>();
			// This turns off everything under the root, then turns the root alone back on. Frame
			// runs only active objects, so levels 2 to 30 stay idle until their children are
			// activated.
			if (k > 1)
			{
				root.SetActiveRecursively(false);
				root.active = true;
			}
		}
	}

	/// <summary>Runs one typed line: FRAMES [NAME[=VALUE] ...], those inputs held, the others released.</summary>
	public static void Play(string line)
	{
		// Example: "60 Horizontal=1 Run" runs 60 frames with Horizontal and Run both at 1, since a
		// bare name means 1. A repeated name makes ToDictionary throw, and a frame count that is
		// not an integer makes int.Parse throw.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Replacing the dictionary releases every name left off the line, for all of that line's
		// frames.
		Input.Set(words.Skip(1).Select(w => w.Split('=')).ToDictionary(p => p[0], p => p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 1f));
		for (int i = int.Parse(words[0]); i > 0 && !Application.quitAsked; i--)
		{
			Engine.Frame();
			// This runs only once: Game sets level to 1, so levelAsked, which stays at 1, does not
			// rebuild the scene on later frames.
			if (Application.levelAsked == 1 && level == 0)
			{
				// The loop goes over a copy because Destroy removes each object from
				// Engine.objects. Frame skips routines and invokes the title left behind, since
				// their objects are now destroyed.
				foreach (var o in Engine.objects.ToList()) UnityEngine.Object.Destroy(o);
				Game();
			}
		}
	}

	/// <summary>
	/// Adding 0.0 turns a negative zero positive, so -0.001 rounds to -0 and prints 0.00. With wrap
	/// 360, an angle of 359.999 rounds to 360 and prints 0.00.
	/// </summary>
	static string Figures(Vector3 v, double wrap = double.MaxValue) =>
		"(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) % wrap + 0.0).ToString("0.00", CultureInfo.InvariantCulture))) + ")";

	/// <summary>
	/// Print skips inactive objects and any object with none of a behaviour, renderer, audio
	/// source, camera or emitter, such as the spawns and the collider-only Ground.
	/// </summary>
	public static void Print()
	{
		Console.WriteLine($"time {Time.time:0.00}, time scale {Time.timeScale:0.####}, level {levelChanger.levelNumber}, cursor {(Screen.showCursor ? "shown" : "hidden")}");
		foreach (var o in Engine.objects.Where(o => o.active))
		{
			var renderer = o.renderer;
			var audio = o.GetComponent<AudioSource>();
			var cam = o.GetComponent<Camera>();
			var emitter = o.GetComponent<ParticleEmitter>();
			if (o.GetComponent<MonoBehaviour>() == null && renderer == null && audio == null && cam == null && emitter == null) continue;
			var text = $"  {o.name}: position {Figures(o.transform.position)} rotation {Figures(o.transform.rotation.eulerAngles, 360)} scale {Figures(o.transform.localScale)}";
			if (renderer != null)
			{
				var offset = renderer.material.GetTextureOffset("_MainTex");
				text += $" renderer {(renderer.enabled ? "on" : "off")} offset {Figures(new Vector3(offset.x, offset.y, 0))}";
			}
			if (audio != null) text += $" played {audio.lastPlayed?.name ?? "nothing"} pitch {audio.pitch:0.####}";
			if (cam != null) text += $" size {cam.orthographicSize:0.###}";
			if (emitter != null) text += $" emit {(emitter.emit ? "on" : "off")}";
			Console.WriteLine(text);
		}
	}

	public static void Main()
	{
		// Invariant culture keeps the dot as the decimal mark when parsing input and when
		// printing, whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.WriteLine("Type FRAMES [NAME[=VALUE] ...], e.g. 1 Start, 60 Horizontal=1 Run, 1 Jump, 1 V; end of input ends.");
		Title();
		Print();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			if (line.Trim().Length == 0) continue;
			Play(line);
			Print();
			if (Application.quitAsked)
			{
				Console.WriteLine("The game asked to quit: quitting.");
				return;
			}
		}
	}
}
