using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using static RaceScene;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds race scenes for the tests the way a Unity scene would: objects named as the scripts find them.
static class Scene
{
	// myRect fixes its scale when it first loads, so the screen is set once, before anything runs.
	[ModuleInitializer]
	internal static void SetScreen()
	{
		Screen.width = 1280;
		Screen.height = 720;
	}

	// StartGame, the sounds, the boost button, the Player with its engine sounds, and "checks".
	public static StartGame Race(int rivals = 2)
	{
		Application.LoadLevel("EightRace");
		PlayerPrefs.SetInt("ManyEmeny", rivals);
		StartGame game = Make("StartGame").AddComponent<StartGame>();
		Make("Sounds").AddComponent<SoundScript>();
		Make("SButton").AddComponent<SButtonNew>();
		GameObject player = Craft("Player", 0, 0, -500);
		player.AddComponent<HovController>();
		player.AddComponent<AudioController>().flysource = Enumerable.Range(0, 4).Select(i => player.AddComponent<AudioSource>()).ToArray();
		var checks = Make("checks").AddComponent<Finish_Check>();
		checks.Wheell = Make("Wheel", parent: player);
		return game;
	}

	public static GameObject Player => GameObject.Find("Player");
	public static Finish_Check Checks => GameObject.Find("checks").GetComponent<Finish_Check>();
	public static AudioSource[] Engine => Player.GetComponent<AudioController>().flysource;

	public static T Trigger<T>(string name, float x) where T : MonoBehaviour, new()
	{
		GameObject o = Make(name, x, 0, 0);
		Box(o, 4, 4, 4, true);
		return o.AddComponent<T>();
	}

	// The finish line's trigger, joined to "checks", with the object it shows.
	public static FinActive FinishLine(float x)
	{
		var line = Trigger<FinActive>("Finish", x);
		line.FinChek = Checks;
		line.newss = Make("newss");
		return line;
	}

	public static CheckPoint[] CheckPoints() => new[] { 1, 2 }.Select(n =>
	{
		var point = Trigger<CheckPoint>("cp" + n, 100 * n);
		point.num = n;
		return point;
	}).ToArray();

	// Moves a craft onto a spot and plays a frame, so that triggers there see it arrive.
	public static void Drive(GameObject craft, float x)
	{
		craft.transform.position = new Vector3(x, 0, 0);
		UnityEngine.Engine.Frame();
	}
}
