/*
 * Tests the race scene's smaller scripts one at a time. Most tests load EightRace, build only the
 * objects a script needs with the RaceScene helpers, and step the engine by frames or seconds.
 * They then check what the script drew (GUI.drawn), logged (Debug.logged), played or destroyed.
 * Input is set between frames with Input.PressMouse, PressKey and SetAxis, and the frame after the
 * input is the one whose result is checked. Screen positions assume the 1280x720 screen that Scene
 * sets before any test runs.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;
using static RaceScene;
using Xunit;

// The scene's other objects, the HUD and the hover catalogue.
public class ObjectTests
{
	/// <summary>
	/// Loads the level and puts a camera ten units behind the origin, looking at the objects the
	/// click tests place at z = 20.
	/// </summary>
	static Camera Camera()
	{
		Application.LoadLevel("EightRace");
		return Make("Camera", 0, 0, -10).AddComponent<Camera>();
	}

	[Fact]
	public void HoverCatalogueReadsAndWritesItsXmlForm()
	{
		var xml = new XmlSerializer(typeof(HovCollection));
		// The second Hover gives only its name, so the read must cope with missing MaxSpeed and
		// Lvl elements.
		var hovers = (HovCollection)xml.Deserialize(new StringReader(
			"<HovCollection><Hovers><Hover><HoverName>Wasp</HoverName><MaxSpeed>250.5</MaxSpeed><Lvl>3</Lvl></Hover><Hover><HoverName>Kite</HoverName></Hover></Hovers></HovCollection>"));
		Assert.Equal(new[] { "Wasp", "Kite" }, hovers.Hover.Select(h => h.HoverName));
		Assert.Equal(250.5f, hovers.Hover[0].MaxSpeed);
		Assert.Equal(3, hovers.Hover[0].Lvl);
		var written = new StringWriter();
		xml.Serialize(written, hovers);
		// XmlSerializer indents each level by two spaces. Carriage returns are stripped so the
		// expected text matches on any platform's line endings.
		Assert.Contains("<Hovers>\n    <Hover>\n      <HoverName>Wasp</HoverName>", written.ToString().Replace("\r", ""));
		Assert.DoesNotContain("prefab", written.ToString());
	}

	[Fact]
	public void NitroMarkerSpinsAndGoesWithThePickupSoundWhenEntered()
	{
		Application.LoadLevel("EightRace");
		Make("Sounds").AddComponent<SoundScript>();
		GameObject marker = Make("Marker", 100);
		Box(marker, 4, 4, 4, true);
		marker.AddComponent<Marker>();
		GameObject speed = Make("MarkerSpeed", 200);
		Box(speed, 4, 4, 4, true);
		speed.AddComponent<MarkerSpeed>();
		Engine.Run(0.5f);
		Assert.Equal(110f, marker.transform.eulerAngles.y, 0.01f);
		Assert.Equal(110f, speed.transform.eulerAngles.y, 0.01f);
		GameObject car = Craft("bot_car", 0);
		// The CarInfo goes on the object that carries the craft's first collider, the object the
		// triggers see.
		car.GetComponentsInChildren<Collider>()[0].gameObject.AddComponent<CarInfo>().CarID = 4;
		Scene.Drive(car, 200);
		// Reaching the speed marker at x = 200 must not remove it or play the pickup sound; only
		// the Marker at x = 100 does both.
		Assert.True(speed != null);
		Assert.False(SoundScript.PickUp.isPlaying);
		Scene.Drive(car, 100);
		Assert.True(SoundScript.PickUp.isPlaying);
		Assert.True(marker == null);
		Assert.DoesNotContain(Debug.logged, l => l.StartsWith("Exception"));
	}

	[Theory]
	[InlineData(true, 3, -60f)]
	[InlineData(true, 7, -100f)]
	[InlineData(false, 3, -29.4f)]
	[InlineData(false, 12, -100f)]
	public void NitroBarFillsPerUnitUpToFull(bool newbie, int units, float height)
	{
		Application.LoadLevel("EightRace");
		var nitro = Make("Nitro").AddComponent<Nitro>();
		nitro.nos_full = new Texture2D(1, 1);
		Engine.Frame();
		Nitro.isNewbie = newbie;
		Nitro.nitronumb = units;
		Engine.Frame();
		GUI.Drawn fill = GUI.drawn.Single(d => d.texture == nitro.nos_full);
		Assert.Equal(height, fill.rect.height, 0.001f);
		// With the 720-pixel screen the bar's base is 720 - 194 + 162 = 688 for newbies and 690
		// for others.
		Assert.Equal(Screen.height - 194 + (newbie ? 162 : 164), fill.rect.y);
		Assert.Equal(3, GUI.drawn.Count);
	}

	[Fact]
	public void SoundScriptMakesOneSourcePerSoundFromItsClips()
	{
		Application.LoadLevel("EightRace");
		var sounds = Make("Sounds").AddComponent<SoundScript>();
		sounds.PickUpClip = new AudioClip { name = "pickup" };
		Engine.Frame();
		Assert.Equal(12, sounds.gameObject.GetComponentsInChildren<AudioSource>().Length);
		Assert.Equal("pickup", SoundScript.PickUp.clip.name);
		Assert.Equal(0.5f, SoundScript.CrashOne.volume);
		Assert.Equal(1f, SoundScript.StartEngine.volume);
		Assert.True(SoundScript.NitroLoopEngine.loop);
		Assert.False(SoundScript.go.loop || SoundScript.go.playOnAwake);
	}

	[Fact]
	public void BoardAnimationReversesOnEachClickOnObject16()
	{
		Camera();
		var board = Make("Board").AddComponent<ToBoard>();
		Animation animation = board.gameObject.AddComponent<Animation>();
		Box(Make("Object16", 0, 0, 20), 4, 4, 4);
		Box(Make("Other", 100, 0, 20), 4, 4, 4);
		Engine.Frame();
		// The screen centre (640, 360) lies straight ahead of the camera, where Object16 stands.
		// This click, 100 pixels to the right, must not start the animation.
		Input.PressMouse(0, new Vector3(740, 360, 0));
		Engine.Frame();
		Assert.False(animation.isPlaying);
		Input.PressMouse(0, new Vector3(640, 360, 0));
		Engine.Frame();
		Assert.True(animation.isPlaying);
		Assert.Equal(1f, animation["toDesk"].speed);
		Input.PressMouse(0, new Vector3(640, 360, 0));
		Engine.Frame();
		// A second click plays the same clip backwards by flipping its speed to -1.
		Assert.Equal(-1f, animation["toDesk"].speed);
	}

	[Fact]
	public void MirrorDrawsFlippedUnderItsFrameAndRToggles()
	{
		Application.LoadLevel("EightRace");
		var mirror = Make("ZadCamera").AddComponent<ZadCamera>();
		mirror.renderTexture = new RenderTexture(300, 95, 16);
		Engine.Frame();
		Assert.Equal(new Texture[] { mirror.renderTexture, null }, GUI.drawn.Select(d => d.texture));
		// A negative width mirrors the camera image left to right.
		Assert.Equal(-300f, GUI.drawn[0].rect.width);
		Input.PressKey(KeyCode.R);
		Engine.Frame();
		Assert.Empty(GUI.drawn);
		// R hides the mirror until pressed again; the second empty frame shows the toggle is not
		// undone by itself.
		Engine.Frame();
		Assert.Empty(GUI.drawn);
		Input.PressKey(KeyCode.R);
		Engine.Frame();
		Assert.Equal(2, GUI.drawn.Count);
	}

	[Fact]
	public void RectsScaleByTheDiagonalAndCountNegativeOffsetsFromTheFarEdges()
	{
		// The tests' screen is 1280x720, two thirds of 1920x1080.
		Rect r = myRect.Rect(30, 60, 300, 150);
		Assert.Equal(new[] { 20f, 40f, 200f, 100f }, new[] { r.x, r.y, r.width, r.height }, new FloatClose());
		r = myRect.Rect(-300, -150, 30, 30);
		// Negative offsets count from the far edges: x = 1280 - 300 × 2/3 = 1080 and y = 720 - 150
		// × 2/3 = 620, while the size still scales, 30 to 20.
		Assert.Equal(new[] { 1080f, 620f, 20f, 20f }, new[] { r.x, r.y, r.width, r.height }, new FloatClose());
	}

	[Fact]
	public void EffectsRemoveThemselvesOrStopEmittingAfterTheirTime()
	{
		Application.LoadLevel("EightRace");
		GameObject plain = Make("Effect");
		plain.AddComponent<objDestructor>().timeToDestruct = 0.5f;
		GameObject smoke = Make("Smoke");
		smoke.AddComponent<objDestructor>().timeToDestruct = 0.5f;
		ParticleEmitter emitter = smoke.AddComponent<ParticleEmitter>();
		smoke.AddComponent<ParticleAnimator>();
		Engine.Run(0.48f);
		Assert.True(plain && smoke && emitter.emit);
		// 0.48 + 0.04 passes the 0.5 s lifetime. The plain effect is destroyed; the smoke must
		// also stop emitting. A destroyed object converts to false.
		Engine.Run(0.04f);
		Assert.False(plain || smoke || emitter.emit);
	}

	[Fact]
	public void TrackSetsItsSkybox()
	{
		Application.LoadLevel("EightRace");
		var track = Make("Track").AddComponent<track2909>();
		track.back_skybox = new Material();
		Engine.Frame();
		Assert.Same(track.back_skybox, RenderSettings.skybox);
	}

	[Fact]
	public void ButtonPressPrints111()
	{
		Camera();
		GameObject button = Make("Button", 0, 0, 20);
		Box(button, 4, 4, 4);
		button.AddComponent<tridbutt>();
		Engine.Frame();
		Input.PressMouse(0, new Vector3(100, 100, 0));
		Engine.Frame();
		Assert.Empty(Debug.logged);
		// The first click at (100, 100) misses the button, so nothing is logged until the centre
		// click hits it.
		Input.PressMouse(0, new Vector3(640, 360, 0));
		Engine.Frame();
		Assert.Equal(new[] { "111" }, Debug.logged);
	}

	[Fact]
	public void DamageFollowsTheArrowsAndTintsItsIconAndRepairReportsClicks()
	{
		Application.LoadLevel("EightRace");
		var test = Make("texTest").AddComponent<texTest>();
		test.tex1 = new Texture2D(1, 1);
		test.tex2 = new Texture2D(1, 1);
		test.damageColors = new[] { new Color(0, 1, 0), new Color(1, 1, 0), Color.red };
		test.maxDamage = 10;
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		// Drawn with the damage of the frame before: 4.8 of 10, 0.96 of the way from green to yellow.
		Assert.Equal(new Color(0.96f, 1, 0).ToString(), Icon(test.tex1).ToString());
		Input.SetAxis("Vertical", 1);
		// Damage is capped at maxDamage: two more seconds of throttle leave damage1 at 10 and its
		// icon fully red.
		Engine.Run(2f);
		Assert.Contains(GUI.drawn, d => d.text == "damage1 : 10");
		Assert.Equal(Color.red.ToString(), Icon(test.tex1).ToString());
		Input.SetAxis("Horizontal", -1);
		// Turning the other way brings damage1 down to 0 and green, while damage2 reaches its cap
		// of 10.
		Engine.Run(1.5f);
		Assert.Contains(GUI.drawn, d => d.text == "damage1 : 0");
		Assert.Equal(new Color(0, 1, 0).ToString(), Icon(test.tex1).ToString());
		Assert.Contains(GUI.drawn, d => d.text == "damage2 : 10");

		var repair = (GUIExt.DamageIndicator)typeof(texTest).GetField("damageTex2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(test);
		Assert.False(repair.repairClicked);
		// Mouse y counts up from the bottom, so this click lands at GUI y = 420. repairClicked
		// holds for that one frame only and is false again on the next.
		Input.PressMouse(0, new Vector3(440, Screen.height - 420, 0));
		Engine.Frame();
		Assert.True(repair.repairClicked);
		Engine.Frame();
		Assert.False(repair.repairClicked);
	}

	/// <summary>
	/// Takes the tint of the first draw of the given texture in the last frame.
	/// </summary>
	static Color Icon(Texture tex) => GUI.drawn.First(d => d.texture == tex).color;
}
