// The host's part: builds the race scene of "EightRace" as a Unity scene would, with every script of
// src/ on its object and its Inspector fields set, then plays it on the engine stand-in and prints a
// summary read from the scripts' own state. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;

public static class RaceScene
{
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	public static BoxCollider Box(GameObject o, float x, float y, float z, bool trigger = false)
	{
		var box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	// A craft as the scripts expect it: a Rigidbody on the named root and its collider three levels below.
	public static GameObject Craft(string name, float x, float y = 0, float z = 0)
	{
		GameObject root = Make(name, x, y, z);
		root.AddComponent<Rigidbody>();
		// The innermost Make runs first, so the chain is root, model, body, hull, and only the
		// hull gets the 2-unit box; triggers still count it because the Rigidbody is on an
		// ancestor.
		Box(Make("hull", x, y, z, Make("body", x, y, z, Make("model", x, y, z, root))), 2, 2, 2);
		return root;
	}

	static Texture2D Art() => new Texture2D(1, 1);
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Click(float x, float y, string what)
	{
		Console.WriteLine($"[{Time.time:F2}] host: click on {what}");
		// The press holds for this one frame, in which the engine casts a ray from Camera.main at
		// the mouse position and sends OnMouseDown to the box it hits.
		Input.PressMouse(0, new Vector3(x, y, 0));
		Engine.Frame();
	}

	static void Touch(float x, float y, int taps, string what)
	{
		Console.WriteLine($"[{Time.time:F2}] host: {what}");
		// The touch is seen for one frame only and is then cleared, after which a further second
		// is played.
		Input.touches = new[] { new Touch { position = new Vector2(x, y), tapCount = taps } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Engine.Run(1f);
	}

	public static void Main()
	{
		// Loading clears every object, queued call, input and log line, but not PlayerPrefs, which
		// are set next.
		Application.LoadLevel("EightRace");
		PlayerPrefs.SetInt("ManyEmeny", 2);

		// Behaviours added here by the host wake and start in the first frame, not now, so every
		// Inspector field set below is in place before any Awake or Start.
		StartGame game = Make("StartGame").AddComponent<StartGame>();
		var sounds = Make("Sounds").AddComponent<SoundScript>();
		sounds.threeClip = Clip("three");
		sounds.twoClip = Clip("two");
		sounds.oneClip = Clip("one");
		sounds.goClip = Clip("go");
		sounds.PickUpClip = Clip("pickup");
		Make("SButton").AddComponent<SButtonNew>().texture = Art();

		GameObject ground = Make("Ground", 0, -0.5f, 4000);
		ground.layer = 9;
		Box(ground, 400, 1, 11000);
		// The camera is unrotated, so a screen point (x, y) becomes a ray along +z from (x - 960,
		// 30 + y - 540, -30).
		Make("Main Camera", 0, 30, -30).AddComponent<Camera>();
		// For the tap at (760, 530) that ray starts at (-200, 20, -30), just outside this box,
		// which spans z -29.7 to -28.7, and then enters it.
		Box(Make("TapPad", -200, 20, -29.2f), 1, 1, 1);

		GameObject player = Craft("Player", 0, 0, -10);
		player.AddComponent<HovController>();
		var engine = player.AddComponent<AudioController>();
		engine.flysource = new[] { "idle", "fly", "throttle", "boost" }.Select(n =>
		{
			AudioSource s = player.AddComponent<AudioSource>();
			s.clip = Clip(n);
			s.loop = true;
			return s;
		}).ToArray();
		// Only the hull has a collider, so element 0 is the hull and CarInfo goes there, not on
		// the root.
		player.GetComponentsInChildren<Collider>()[0].gameObject.AddComponent<CarInfo>().CarID = 7;
		GameObject wheel = Make("Wheel", 0, -1, -10, player);

		var checks = Make("checks").AddComponent<Finish_Check>();
		checks.fin = true;
		checks.Check_Out = 3;
		checks.Wheell = wheel;
		checks.Finish = Make("Finish", 0, 10, 800);
		Box(checks.Finish, 200, 40, 20, true);
		var line = checks.Finish.AddComponent<FinActive>();
		line.FinChek = checks;
		line.newss = Make("FinishBanner");
		line.newss.SetActive(false);
		// The finish object starts inactive, so physics ignores its trigger until it is shown; the
		// race loop prints its activeSelf.
		checks.Finish.SetActive(false);
		// Checkpoints 1 to 3 stand at z 200, 400 and 600, each numbered in its CheckPoint.
		for (int n = 1; n <= 3; n++)
		{
			GameObject point = Make("CheckPoint" + n, 0, 10, 200 * n);
			Box(point, 200, 40, 20, true);
			point.AddComponent<CheckPoint>().num = n;
		}
		Box(Make("FinEnemy", 0, 10, 900), 200, 40, 20, true).gameObject.AddComponent<FinEnemy>();

		// Two bots at x -30 and 30, each with its own container at z 300 and two waypoints at
		// world z 600 and 900.
		var bots = new[] { -30f, 30f }.Select(x =>
		{
			HoverBot bot = Craft("bot_car", x, 10, 0).AddComponent<HoverBot>();
			bot.waypointContainer = Make("Waypoints", x, 0, 300);
			Make("Waypoint", x, 0, 600, bot.waypointContainer);
			Make("Waypoint", x, 0, 900, bot.waypointContainer);
			return bot;
		}).ToArray();

		// Both markers are 4-unit trigger boxes on the Player's line of x 0 and y 0, at z 100 and
		// 300.
		Box(Make("NitroMarker", 0, 0, 100), 4, 4, 4, true).gameObject.AddComponent<Marker>();
		Box(Make("SpeedMarker", 0, 0, 300), 4, 4, 4, true).gameObject.AddComponent<MarkerSpeed>();
		var nitro = Make("NitroGauge").AddComponent<Nitro>();
		nitro.nos_full = nitro.nos_bg = nitro.nos_empty = nitro.nos_bg_newbie = nitro.nos_empty_newbie = Art();
		var mirror = Make("RearCamera").AddComponent<ZadCamera>();
		mirror.texture = Art();
		mirror.renderTexture = new RenderTexture(256, 128, 16);
		Make("Track").AddComponent<track2909>().back_skybox = new Material { name = "night sky" };
		Make("Board").AddComponent<ToBoard>().gameObject.AddComponent<Animation>();
		Box(Make("Object16", 0, 30, 20), 4, 4, 4);
		Box(Make("3DButton", 200, 30, 20), 4, 4, 4).gameObject.AddComponent<tridbutt>();
		GameObject smoke = Make("Smoke");
		smoke.AddComponent<objDestructor>().timeToDestruct = 2;
		smoke.AddComponent<ParticleEmitter>();
		smoke.AddComponent<ParticleAnimator>();
		var damage = Make("DamageHud").AddComponent<texTest>();
		damage.tex1 = damage.tex1Frame = damage.tex2 = damage.tex2Frame = Art();
		damage.damageColors = new[] { new Color(0, 1, 0), Color.red };

		Console.WriteLine("Scene built; the countdown starts.");
		// The axes hold until changed, so they stay set for the whole race.
		Input.SetAxis("Vertical", 0.8f);
		Input.SetAxis("Horizontal", 1);
		// 3.02 s is 151 frames at Time.time 0 to 3.00: the countdown started at 0 resumes at 1, 2
		// and 3, and the 0.0001 s tolerance in Frame lets the last wait end at 3.00 despite float
		// rounding.
		Engine.Run(3.02f);
		Console.WriteLine($"[{Time.time:F2}] race on: str={StartGame.str}, three/two/one/go played={SoundScript.go.isPlaying}; host: the Player moves off");
		player.rigidbody.velocity = new Vector3(0, 0, 60);
		Engine.Run(1f);
		// Touch y 150 counts from the bottom, so SButtonNew tests the GUI point (1770, 930).
		Touch(Screen.width - 150, 150, 0, "touch on the boost button");
		Console.WriteLine($"[{Time.time:F2}] nitro gauge {game.nosPos}, boost volume {engine.flysource[3].volume}, nitroActive {game.nitroActive}");
		Touch(Screen.width / 2 - 200, Screen.height / 2 - 10, 1, "tap on the Player's view");
		Console.WriteLine($"[{Time.time:F2}] host: R key");
		// The key press holds for the next frame only.
		Input.PressKey(KeyCode.R);
		Engine.Frame();
		// (960, 540) maps to a ray from (0, 30, -30) along +z, which hits Object16; 200 pixels to
		// the right, the ray starts at x 200 and hits the 3D button.
		Click(Screen.width / 2, Screen.height / 2, "Object16");
		Click(Screen.width / 2 + 200, Screen.height / 2, "the 3D button");
		int pos = -1;
		// Prints only when Check_Pos changes; the 60 s bound ends the loop if finish is never set.
		while (!game.finish && Time.time < 60)
		{
			if (checks.Check_Pos != pos) Console.WriteLine($"[{Time.time:F2}] Check_Pos {pos = checks.Check_Pos}, PlayerPos {game.PlayerPos}, Finish shown {checks.Finish.activeSelf}");
			Engine.Frame();
		}
		Console.WriteLine($"[{Time.time:F2}] finish crossed; 5 s on");
		// 5.1 s is 255 more frames.
		Engine.Run(5.1f);

		Console.WriteLine();
		Console.WriteLine($"Race time: {game.timer:F2} s ({game.minutes}:{game.seconds:00.00})");
		Console.WriteLine($"Best time saved for EightRace: {PlayerPrefs.GetFloat("EightRaceFloat"):F2} s, \"{PlayerPrefs.GetString("EightRaceFloatStr")}\"");
		Console.WriteLine($"Finish position: {game.FinishPos}; control {(player.GetComponent<HovController>().enabled ? "on" : "off")}, Rigidbody {(player.rigidbody ? "kept" : "removed")}, wheel {(wheel ? "kept" : "removed")}");
		Console.WriteLine($"Nitro gauge: {game.nosPos}; skybox: {RenderSettings.skybox.name}; mirror shown: {mirror.isZerkalo}; smoke {(smoke ? "left" : "gone")}");
		foreach (HoverBot bot in bots)
			Console.WriteLine(bot ? $"bot_car at {bot.transform.position}, speed {bot.rigidbody.velocity.magnitude:F1}, drive force {bot.curMovForce:F1}, ground {bot.hoverdistcam:F1} below" : "bot_car: removed after crossing FinEnemy");
		// Debug.logged was cleared by LoadLevel, so this counts only exceptions from this run,
		// which Frame logs and then plays on past.
		Console.WriteLine($"Exceptions logged: {Debug.logged.Count(l => l.StartsWith("Exception"))}");
	}
}
