/*
 * Scene checks for the demo scripts: each test builds named objects with Make, runs frames, and
 * asserts on positions, texts, recorded GUI draws and component state. The rewind tests share
 * BuildRewindDemo, which LoadRewindDemo installs as the level builder before loading level 0.
 * RewindManager's float, bool and speed values are static, so they are reset after each load. Key
 * spreads a press over two frames, down then up.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class DemoTests : SceneTest
{
	static bool Drawn(string what) => GUI.drawn.Any(d => d.what == what);

	// A camera looking down at a floor, with the mouse at the centre of the screen.
	static void Floor()
	{
		// Rotated 90 degrees about x, the camera's forward (0, 0, 1) turns to (0, -1, 0), so from
		// 10 units up it looks straight down and the ray through the screen centre falls on the
		// origin, where the map test expects its item.
		GameObject cam = Make("Camera", 0, 10, 0, "MainCamera");
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		GameObject floor = Make("Floor", 0, -0.5f, 0);
		floor.transform.localScale = new Vector3(50, 1, 50);
		floor.AddComponent<Collider>();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
	}

	[Fact]
	public void ChangeControlOnlyLogs()
	{
		// Output goes to a StringWriter so the line ChangeControl prints can be read back, then an
		// auto-flushing stdout writer is set again.
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Make("Shifter").AddComponent<Mynewscript>().ChangeControl();
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Equal("Shifting sss", log.ToString().Trim());
	}

	[Fact]
	public void ObjectShakeSwingsItsXWithTime()
	{
		GameObject sign = Make("Sign", 5, 2, 3);
		sign.AddComponent<ObjectShake>();
		Time.time = 0;
		Frames(500);
		Assert.Equal((0.78f, 2, 3), (sign.transform.localPosition.x, sign.transform.localPosition.y, sign.transform.localPosition.z), new FloatsNear());
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The scene argument is not read; each load builds the same floor, a unit with velocity 1
	/// along x listed in RewUnits, and the prefabs and four text meshes the demo fills in.
	/// </summary>
	static void BuildRewindDemo(int scene)
	{
		Floor();
		RewindDemoScene demo = Make("Demo").AddComponent<RewindDemoScene>();
		GameObject unit = Make("Unit", 3, 1, 0);
		unit.AddComponent<Collider>();
		unit.AddComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
		Make("RewindManager").AddComponent<RewindManager>().RewUnits = new[] { unit };
		demo.Cube = Make("CubePrefab", 100, 0, 100);
		demo.Cube.AddComponent<Collider>();
		demo.CubeNoRig = Make("CubeNoRig", -100);
		Make("Inner").transform.parent = demo.CubeNoRig.transform;
		demo.Animan = Make("Animan", -200);
		Make("Body").AddComponent<Animation>().transform.parent = demo.Animan.transform;
		demo.MyFloatText = Make("Float1");
		demo.MyFloatText2 = Make("Float2");
		demo.MyBoolText = Make("Bool1");
		demo.MyBoolText2 = Make("Bool2");
		foreach (GameObject text in new[] { demo.MyFloatText, demo.MyFloatText2, demo.MyBoolText, demo.MyBoolText2 })
			text.AddComponent<TextMesh>();
		demo.Explosion = Make("Explosion");
		demo.Explosion.AddComponent<ParticleSystem>();
	}

	static RewindDemoScene LoadRewindDemo()
	{
		// The builder is set before LoadLevel(0) so the load builds this scene, and the statics
		// are reset after it because they keep what an earlier test left.
		Application.levelBuilder = BuildRewindDemo;
		Application.LoadLevel(0);
		RewindManager.MyRewindFloat[0] = 0;
		RewindManager.MyRewindBool[0] = RewindManager.MyRewindBool[1] = false;
		RewindManager.RewindSpeed = 1;
		Frames(1);
		return GameObject.Find("Demo").GetComponent<RewindDemoScene>();
	}

	static string Text(GameObject g) => g.GetComponent<TextMesh>().text;

	static void Key(KeyCode key)
	{
		Input.Press(key);
		Frames(1);
		Input.Release(key);
		Frames(1);
	}

	[Fact]
	public void RewindDemoButtonsAndKeysDoWhatItsInfoWindowSays()
	{
		RewindDemoScene demo = LoadRewindDemo();
		Assert.True(Drawn("Info") && Drawn("Hold [S] to rewind time") && Drawn("Rewind speed:"));
		GUI.click = "Show/Hide Info";
		GUI.slide = 2.5f;
		// With Show/Hide Info reported clicked and the slider at 2.5 for 300 frames, the info
		// window is gone and the rewind speed takes the slider's value.
		Frames(300);
		Assert.False(Drawn("Info"));
		Assert.Equal(2.5f, RewindManager.RewindSpeed);
		float drift = RewindManager.MyRewindFloat[0];
		Assert.InRange(drift, 5f, 6f);
		Assert.Equal(("Custom float 1 = " + drift.ToString("0.0"), "Custom float 2 = " + (100 - drift).ToString("0.0")), (Text(demo.MyFloatText), Text(demo.MyFloatText2)));
		Assert.Contains(demo.Animan.transform.GetChild(0).GetComponent<Animation>().playing, new[] { "AnimanJump", "AnimanSuperman" });
		Assert.Equal(3, demo.Animan.transform.GetChild(0).GetComponent<Animation>()["AnimanSuperman"].layer);
		Assert.NotEqual(Quaternion.identity, demo.CubeNoRig.transform.rotation);
		// R leaves bool 1 False and turns bool 2 True; E plays the explosion at (0, 0.1, 0) and
		// throws the unit faster than 50 along x; Q drops a cube named Cube at (0, 5, 0) and D
		// removes it.
		Key(KeyCode.R);
		Assert.Equal(("Custom bool 1 = False", "Custom bool 2 = True"), (Text(demo.MyBoolText), Text(demo.MyBoolText2)));
		Key(KeyCode.E);
		Assert.True(demo.Explosion.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(new Vector3(0, 0.1f, 0), demo.Explosion.transform.position);
		Assert.True(GameObject.Find("Unit").GetComponent<Rigidbody>().velocity.x > 50);
		Key(KeyCode.Q);
		Assert.Equal(new Vector3(0, 5, 0), GameObject.Find("Cube").transform.position);
		Key(KeyCode.D);
		Assert.Null(GameObject.Find("Cube"));
		GUI.click = "Rewind";
		Frames(2);
		Assert.True(RewindManager.RewindStarted && Drawn("Stop"));
		GUI.click = "Stop";
		Frames(1);
		Assert.False(RewindManager.RewindStarted);
		GUI.click = "Reload scene";
		Frames(1);
		Assert.NotSame(demo, GameObject.Find("Demo").GetComponent<RewindDemoScene>());
	}

	[Fact]
	public void HoldingSRewindsUnitsAndCustomValuesAndStopsAtTheStart()
	{
		RewindDemoScene demo = LoadRewindDemo();
		Transform unit = GameObject.Find("Unit").transform;
		// A 0.1 s wait of the floats' coroutine ends on the sixth 0.02 s frame.
		Key(KeyCode.R);
		Frames(48);
		// The load frame, the two frames of Key and 48 more make 51 frames of 0.02 s, so the unit
		// at speed 1 has gone 1.02 from x 3; the two floats sum to 100 in each check here.
		Assert.Equal((4.02f, 0.8f, 99.2f), (unit.position.x, RewindManager.MyRewindFloat[0], RewindManager.MyRewindFloat[1]), new FloatsNear());
		Input.Press(KeyCode.S);
		// Holding S for 25 frames takes the unit back 0.48 and the floats 0.4 toward 0 and 100,
		// and bool 2 is true while rewinding.
		Frames(25);
		Assert.True(RewindManager.RewindStarted && RewindManager.MyRewindBool[1]);
		Assert.Equal((3.54f, 0.4f, 99.6f), (unit.position.x, RewindManager.MyRewindFloat[0], RewindManager.MyRewindFloat[1]), new FloatsNear());
		// After 26 more frames rewinding stops on its own with S still held; x ends at 3.02, one
		// 0.02 s step past the unit's starting x.
		Frames(26);
		Assert.False(RewindManager.RewindStarted);
		Assert.Equal((3.02f, 0f, 100f), (unit.position.x, RewindManager.MyRewindFloat[0], RewindManager.MyRewindFloat[1]), new FloatsNear());
		Assert.Equal(new[] { true, false }, RewindManager.MyRewindBool);
		Input.Release(KeyCode.S);
	}

	[Fact]
	public void HoldingFFreezesTheUnits()
	{
		LoadRewindDemo();
		Transform unit = GameObject.Find("Unit").transform;
		// Physics steps before Update reads the key, so one more step moves the unit each time.
		Input.Press(KeyCode.F);
		Frames(50);
		// 3.04 is two 0.02 s steps: the load frame and the first held frame, whose physics ran
		// before Update froze the unit.
		Assert.Equal(3.04f, unit.position.x, 0.001f);
		Input.Release(KeyCode.F);
		Frames(50);
		// On release the first frame's step is still frozen, so 49 steps of 0.02 add 0.98 to 3.04.
		Assert.Equal(4.02f, unit.position.x, 0.001f);
	}

	[Fact]
	public void TheParticleToggleSwitchesLocalAndWorldSpace()
	{
		ParticleSystem particles = Make("Sparks").AddComponent<ParticleSystem>();
		particles.gameObject.AddComponent<spaceparticles>();
		Frames(1);
		Assert.True(Drawn("Uselocal Space"));
		GUI.click = "Uselocal Space";
		Frames(2);
		Assert.Equal(ParticleSystemSimulationSpace.World, particles.simulationSpace);
		GUI.click = "Uselocal Space";
		Frames(2);
		Assert.Equal(ParticleSystemSimulationSpace.Local, particles.simulationSpace);
	}

	[Fact]
	public void TheBobRisesToItsAmountAndComesBackToZero()
	{
		bl_LerpControlledBob bob = new bl_LerpControlledBob { BobDuration = 0.2f, BobAmount = 1 };
		Frames(1);
		Make("Head").AddComponent<Mynewscript>().StartCoroutine(bob.DoBobCycle());
		// Twenty-five 0.02 s frames, 0.5 s in all, outlast the bob, so the largest offset comes
		// close to BobAmount 1 and the last is back at exactly 0.
		float[] offsets = Enumerable.Range(0, 25).Select(i => { Frames(1); return bob.Offset(); }).ToArray();
		Assert.InRange(offsets.Max(), 0.9f, 1f);
		Assert.Equal(0f, offsets.Last());
	}

	[Fact]
	public void HFlashesTheMiniMapAndAClickMakesAnItemWhereTheMouseRayHits()
	{
		Floor();
		bl_MiniMap map = Make("MiniMap").AddComponent<bl_MiniMap>();
		GameObject example = Make("Example");
		example.AddComponent<bl_MMExampleManager>().AllMaps = new[] { map };
		example.AddComponent<bl_CreateItemExample>();
		Frames(1);
		// H turns hitEffect on and it is off again within 25 frames; a left click then makes the
		// item where the mouse ray from the downward camera meets the floor, the origin, and
		// parents its button clone to the map.
		Key(KeyCode.H);
		Assert.True(map.hitEffect);
		Frames(25);
		Assert.False(map.hitEffect);
		Key(KeyCode.Mouse0);
		Assert.Equal(Vector3.zero, GameObject.Find("MapItem").transform.position);
		Assert.Same(map.transform, GameObject.Find("Item[Button](Clone)").transform.parent);
	}

	[Fact]
	public void TheBotWalksToRandomDestinationsWithinItsRadius()
	{
		GameObject bot = Make("Bot", 10, 0, 10);
		NavMeshAgent agent = bot.AddComponent<NavMeshAgent>();
		bot.AddComponent<bl_RandomBot>();
		Frames(1);
		// The first destination lies within 50 of the start; the loop runs until the path ends or
		// 800 frames pass, the bot then stands on that destination, and one frame later it has a
		// new one within 50 of the old.
		Vector3 first = agent.destination;
		Assert.True(agent.hasPath);
		Assert.InRange((first - new Vector3(10, 0, 10)).magnitude, 0, 50);
		for (int i = 0; i < 800 && agent.hasPath; i++)
			Frames(1);
		Assert.InRange((first - bot.transform.position).magnitude, 0, 0.001f);
		Frames(1);
		Assert.True(agent.hasPath);
		Assert.InRange((agent.destination - first).magnitude, 0.001f, 50);
	}
}
