/*
 * Tests whole races built by Scene.Race. The tests advance the clock with Engine.Run and
 * Engine.Frame, move crafts onto triggers with Scene.Drive, and then read the state of StartGame,
 * Finish_Check and the sounds. The race starts about three seconds after loading, when the
 * countdown ends, which is why many tests run 3.1 s before driving. Touches are set on
 * Input.touches and lifted with the shared empty array. The file ends with a tap receiver and a
 * float comparer with a tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static RaceScene;
using Xunit;

// The race: countdown, boost, engine sound, taps, checkpoints, finish and the bots.
public class RaceTests
{
	/// <summary>
	/// Shared empty touch list, assigned to lift every finger.
	/// </summary>
	static readonly Touch[] none = new Touch[0];

	[Fact]
	public void CountdownPlaysASecondApartThenStartsTheRaceAndTimer()
	{
		StartGame game = Scene.Race();
		var bot = Craft("bot_car", 50).AddComponent<HoverBot>();
		bot.waypointContainer = Make("waypoints", 50, 0, 300);
		Engine.Run(1.5f);
		// The countdown sounds start one second apart: three and two have started by 1.5 s, one by
		// 2.9 s, and go only after 3 s.
		Assert.True(SoundScript.three.isPlaying && SoundScript.two.isPlaying);
		Assert.False(SoundScript.one.isPlaying);
		Engine.Run(1.4f);
		Assert.True(SoundScript.one.isPlaying);
		Assert.False(SoundScript.go.isPlaying || StartGame.str || game.TimeActive || game.timer > 0);
		Assert.Equal(0, bot.rigidbody.velocity.z);
		Engine.Run(0.2f);
		Assert.True(SoundScript.go.isPlaying && StartGame.str && game.TimeActive && bot.rigidbody.velocity.z > 0);
		Engine.Run(61f);
		// After 3.1 + 61 = 64.1 s the timer counts from the start at 3 s, so it reads about 61.1,
		// split into 1 minute and about 1.1 seconds.
		Assert.Equal(Time.time - 3f, game.timer, 0.05f);
		Assert.Equal(1, game.minutes);
		Assert.Equal(game.timer - 60f, game.seconds, 0.001f);
	}

	[Fact]
	public void BoostTouchTakesNitroForThreeSecondsAndAnEmptyGaugeEndsIt()
	{
		StartGame game = Scene.Race();
		AudioSource boost = Scene.Engine[3];
		Input.touches = new[] { new Touch { position = new Vector2(100, 100) } };
		Engine.Run(0.2f);
		// A touch far from the boost button leaves the gauge full at 100.
		Assert.Equal(100f, game.nosPos);
		// The button's rectangle, bottom right at 1280x720: x from 1106.7 and GUI y from 546.7.
		Input.touches = new[] { new Touch { position = new Vector2(1180, 100) } };
		Engine.Frame();
		Input.touches = none;
		Engine.Run(0.1f);
		Assert.Equal(77f, game.nosPos);
		Assert.True(boost.isPlaying && game.nitroActive);
		Assert.Equal(0.7f, boost.volume);
		Engine.Run(2.8f);
		Assert.True(game.nitroActive);
		Engine.Run(0.2f);
		// Boost lasts three seconds: still on at 2.9 s after the touch, off by 3.1 s, with its
		// sound back to silent.
		Assert.False(game.nitroActive);
		Assert.Equal(0f, boost.volume);

		game.nosPos = 10;
		Input.touches = new[] { new Touch { position = new Vector2(1180, 100) } };
		Engine.Run(0.1f);
		// A gauge at 10 empties within 0.1 s, ending the boost early and setting nosEnd.
		Assert.True(game.nosEnd);
		Assert.Equal(0f, game.nosPos);
		Assert.False(game.nitroActive);
	}

	[Fact]
	public void EngineSoundFadesInThenFollowsTheThrottleWithinCapAndFloor()
	{
		Scene.Race();
		Input.SetAxis("Vertical", 0.7f);
		Engine.Run(1f);
		// Scene.Engine lists the four player AudioSources in the order Race added them.
		Assert.Equal(0.4f, Scene.Engine[0].volume);
		Assert.Equal(0.15f, Scene.Engine[1].volume, 0.004f);
		Engine.Run(6f);
		Assert.Equal(new[] { 0f, 0f, 0.3f }, Scene.Engine.Take(3).Select(s => s.volume).ToArray(), new FloatClose());
		Input.SetAxis("Vertical", -0.5f);
		Engine.Run(0.1f);
		// Reversing the throttle moves the volume onto sources 1 and 2.
		Assert.Equal(new[] { 0.8f, 0.2f }, Scene.Engine.Skip(1).Take(2).Select(s => s.volume).ToArray(), new FloatClose());
	}

	[Fact]
	public void TapsOnAnObjectWithinReachSendSingleAndDoubleTap()
	{
		StartGame game = Scene.Race();
		Make("Camera", 0, 0, -10).AddComponent<Camera>();
		GameObject target = Make("Target", 0, 0, -9.2f);
		// The target stands 0.8 units in front of the camera at z = -10, within tap reach.
		Box(target, 1, 1, 1);
		var taps = target.AddComponent<TapTarget>();
		// A tap at (100, 100) misses the target, so neither counter moves.
		Tap(new Vector2(100, 100), 1);
		Assert.Equal(0, taps.singles + taps.doubles);
		Tap(new Vector2(640, 360), 1);
		Assert.Equal(1, taps.singles);
		Assert.Equal(0, taps.doubles);
		Engine.Run(1f);
		Tap(new Vector2(640, 360), 2);
		Assert.Equal(1, taps.doubles);
		Assert.DoesNotContain(Debug.logged, l => l.Contains("receiver") || l.StartsWith("Exception"));
		// The boost that a double tap starts ends, and the button boosts again.
		Engine.Run(3f);
		Input.touches = new[] { new Touch { position = new Vector2(1180, 100) } };
		Engine.Run(0.1f);
		// 77 is the same drop the button gave in the boost test, so the button works again.
		Assert.Equal(77f, game.nosPos);
	}

	// A tap whose touch begins, then stays down for a few frames.
	static void Tap(Vector2 position, int count)
	{
		// A pause first lets any earlier touch end. The touch begins for one frame and is then
		// held Stationary for 0.06 s. It is lifted last and 0.1 s is played so the script can
		// react.
		Engine.Run(0.1f);
		Input.touches = new[] { new Touch { position = position, tapCount = count } };
		Engine.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Engine.Run(0.06f);
		Input.touches = none;
		Engine.Run(0.1f);
	}

	[Fact]
	public void CheckpointsCountOnlyInOrderAndPositionsAreCappedByRivals()
	{
		StartGame game = Scene.Race(2);
		// Check_Out is 5, more than the two checkpoints, so reaching the last checkpoint does not
		// end the race here.
		Scene.Checks.Check_Out = 5;
		CheckPoint[] points = Scene.CheckPoints();
		CheckPoint first = points[0], second = points[1];
		Engine.Run(0.1f);
		for (int i = 0; i < 3; i++) Scene.Drive(Craft("bot_car", 0), 200);
		// Three bots reach checkpoint 2, but with two rivals the position it gives stays at 2.
		Assert.Equal(2, second.PlayerPos);
		Scene.Drive(Scene.Player, 200);
		// Checkpoint 2 before checkpoint 1 does not count.
		Assert.Equal(0, Scene.Checks.Check_Pos);
		Scene.Drive(Scene.Player, 100);
		Assert.Equal(1, Scene.Checks.Check_Pos);
		// A passed checkpoint destroys itself.
		Assert.True(first == null);
		Scene.Drive(Scene.Player, 200);
		Assert.Equal(2, Scene.Checks.Check_Pos);
		Assert.Equal(2, game.PlayerPos);
	}

	// A finished race on "EightRace" with the timer set just before the player crosses the line.
	static StartGame FinishAt(float time)
	{
		StartGame game = Scene.Race();
		Scene.FinishLine(300);
		// 3.1 s lets the countdown finish before the timer is set and the line crossed.
		Engine.Run(3.1f);
		game.timer = time;
		Scene.Drive(Scene.Player, 300);
		return game;
	}

	[Fact]
	public void BestTimeIsSavedOnFirstFinishAndOnlyReplacedByAFasterOne()
	{
		PlayerPrefs.DeleteAll();
		FinishAt(179.58f);
		Assert.Equal(179.6f, PlayerPrefs.GetFloat("EightRaceFloat"), 0.001f);
		// The stored string keeps whole seconds: 179.6 s is 2 min 59.6 s, shown as 2:59.
		Assert.Equal("2:59", PlayerPrefs.GetString("EightRaceFloatStr"));
		FinishAt(200f);
		// A slower 200 s finish leaves the record as it was.
		Assert.Equal("2:59", PlayerPrefs.GetString("EightRaceFloatStr"));
		FinishAt(67.38f);
		Assert.Equal(67.4f, PlayerPrefs.GetFloat("EightRaceFloat"), 0.001f);
		// 67.4 s is 1 min 7.4 s, shown as 1:07.
		Assert.Equal("1:07", PlayerPrefs.GetString("EightRaceFloatStr"));
	}

	[Fact]
	public void FinModeShowsTheFinishAfterTwoCheckpointsAndTheCrossingEndsTheRace()
	{
		StartGame game = Scene.Race();
		Finish_Check checks = Scene.Checks;
		checks.fin = true;
		checks.Check_Out = 5;
		checks.Finish = Scene.FinishLine(300).gameObject;
		checks.Finish.SetActive(false);
		Scene.CheckPoints();
		Engine.Run(3.1f);
		Scene.Drive(Scene.Player, 300);
		// The first crossing at x = 300 came while the finish was hidden, so it did not count. The
		// checkpoints are then passed in order, with a bot reaching checkpoint 2 ahead of the
		// player.
		Scene.Drive(Scene.Player, 100);
		Scene.Drive(Craft("bot_car", 0), 200);
		Scene.Drive(Scene.Player, 200);
		Assert.False(game.finish);
		Assert.True(checks.Finish.activeSelf);
		Scene.Drive(Scene.Player, 300);
		Assert.True(game.finish);
		Assert.False(Scene.Player.GetComponent<HovController>().enabled || game.TimeActive);
		// The bot reached checkpoint 2 but never crossed the line, so the player finishes first.
		Assert.Equal(1, game.FinishPos);
		float time = game.timer;
		Engine.Run(4.9f);
		Assert.Equal(time, game.timer);
		Assert.True(Scene.Player.rigidbody != null && checks.Wheell != null);
		Engine.Run(0.2f);
		// Five seconds after the finish the player's rigidbody and wheel are removed; at 4.9 s
		// both are still there.
		Assert.True(Scene.Player.rigidbody == null && checks.Wheell == null);
		Assert.Single(Debug.logged, l => l.EndsWith("main_menu"));
	}

	[Fact]
	public void NewFinModeEndsTheRaceOnlyWithEveryCheckpointPassed()
	{
		StartGame game = Scene.Race();
		Finish_Check checks = Scene.Checks;
		checks.newFin = true;
		checks.Check_Out = 2;
		FinActive line = Scene.FinishLine(300);
		// With act pointing at the shown object, the line's own show-on-first-craft step is taken
		// over by Finish_Check.
		line.act = line.newss;
		Scene.CheckPoints();
		Engine.Run(3.1f);
		Scene.Drive(Scene.Player, 300);
		Scene.Drive(Scene.Player, 100);
		Engine.Run(0.1f);
		// Crossing the line with only checkpoint 1 passed does not finish the race.
		Assert.False(game.finish);
		Scene.Drive(Craft("bot_car", 0), 200);
		// A bot at checkpoint 2 does not move the player's Check_Pos.
		Assert.Equal(1, checks.Check_Pos);
		Scene.Drive(Scene.Player, 200);
		// The finish lands one frame after the last checkpoint.
		Engine.Frame();
		Assert.True(game.finish);
	}

	[Fact]
	public void FinishTriggerShowsItsObjectForTheFirstCraftOrOnlyBotsWhenActIsSet()
	{
		Scene.Race();
		FinActive line = Scene.FinishLine(300);
		line.newss.SetActive(false);
		line.act = Make("act");
		Engine.Run(0.1f);
		Scene.Drive(Scene.Player, 300);
		// With act set, the player's crossing neither shows newss nor removes the line; only a bot
		// does both.
		Assert.False(line.newss.activeSelf);
		Assert.True(line != null);
		Scene.Drive(Craft("bot_car", 0), 300);
		Assert.True(line.newss.activeSelf);
		Assert.True(line == null);

		Scene.Race();
		line = Scene.FinishLine(300);
		line.newss.SetActive(false);
		Engine.Run(0.1f);
		Scene.Drive(Scene.Player, 300);
		Assert.True(line.newss.activeSelf);
		Assert.True(line == null);
	}

	[Fact]
	public void BotsCrossingFinEnemyAreRemovedFourSecondsLaterOnlyFromTwentySeconds()
	{
		Scene.Race();
		Scene.Trigger<FinEnemy>("FinEnemy", 300);
		GameObject early = Craft("bot_car", 0), late = Craft("bot_car", 0);
		Engine.Run(1f);
		Scene.Drive(early, 300);
		// The early bot leaves the trigger at once, so only its crossing about 1 s in is tested.
		Scene.Drive(early, 0);
		Engine.Run(19.5f);
		// The late bot crosses at about 20.5 s; it must still exist 3.8 s later and be gone by 4.1
		// s.
		Scene.Drive(late, 300);
		Engine.Run(3.8f);
		Assert.True(late != null);
		Engine.Run(0.3f);
		Assert.True(late == null);
		Assert.True(early != null);
	}

	[Fact]
	public void BotDrivesToItsWaypointsInTurnThenBackToTheFirstHoveringOverTheGround()
	{
		Scene.Race();
		GameObject ground = Make("ground", 0, -0.5f, 0);
		// The ground sits on layer 9, with its top face at y = 0, so the bot has a surface under
		// it to hover over.
		ground.layer = 9;
		ground.AddComponent<BoxCollider>().size = new Vector3(2000, 1, 6000);
		GameObject car = Craft("bot_car", 0, 10, 0);
		var bot = car.AddComponent<HoverBot>();
		bot.waypointContainer = Make("waypoints", 0, 0, 150);
		Make("w1", 0, 0, 300, bot.waypointContainer);
		Make("w2", 0, 0, 450, bot.waypointContainer);
		FieldInfo current = typeof(HoverBot).GetField("currentWaypoint", BindingFlags.NonPublic | BindingFlags.Instance);
		var order = new List<int> { 0 };
		for (int i = 0; i < 1100; i++)
		{
			Engine.Frame();
			// Records each change of currentWaypoint, read by reflection, so the visiting order
			// can be compared at the end.
			if ((int)current.GetValue(bot) != order.Last()) order.Add((int)current.GetValue(bot));
			// For the first 400 frames the bot must hold its hover near its starting height of 10.
			if (i < 400) Assert.InRange(car.transform.position.y, 9.5f, 11.7f);
		}
		Assert.Equal(new[] { 0, 1, 2, 0 }, order);
		// The last leg back to the first waypoint runs toward -z.
		Assert.True(car.rigidbody.velocity.z < 0);
	}
}

/// <summary>
/// Counts the SingleTap and DoubleTap messages the tap handling sends to the object hit.
/// </summary>
public class TapTarget : MonoBehaviour
{
	public int singles, doubles;
	void SingleTap() => singles++;
	void DoubleTap() => doubles++;
}

class FloatClose : IEqualityComparer<float>
{
	/// <summary>
	/// Floats within 0.001 count as equal.
	/// </summary>
	public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.001f;
	/// <summary>
	/// A constant hash keeps values that compare equal within the tolerance from getting different
	/// hashes.
	/// </summary>
	public int GetHashCode(float f) => 0;
}
