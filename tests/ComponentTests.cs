/*
 * Drives single game components through the Play helper, which spawns prefabs, passes touches and
 * steps frames, then checks the outcome on positions, physics, particles, textures and sounds.
 * Each test begins with Play.Start. Expected values are written in frames: the elevator and
 * spinner numbers fit a frame of 1/30 second. Trigger methods are often called directly with a
 * collider rather than left to physics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Runs one frame after spawning the stream, then returns its Sphere child, which the tests
	/// treat as a single water drop.
	/// </summary>
	static GameObject Drop(Vector3 at)
	{
		GameObject stream = Play.Spawn("WaterStream", at);
		Play.Frame();
		return stream.transform.Find("Sphere").gameObject;
	}

	/// <summary>
	/// A touch spawns nothing until spawnWater is set. The touch at (640,600) then puts a stream at
	/// (0,12.5,0), which is gone within 61 frames.
	/// </summary>
	[Fact]
	public void TouchSpawnsAWaterStreamWhereSpawnWaterIsOn()
	{
		GUIManager gui = Play.Start();
		gui.View = "Play";
		Play.Touch(new Vector2(640, 600), TouchPhase.Began);
		Assert.Null(GameObject.Find("WaterStream"));
		gui.spawnWater = true;
		Play.Touch(new Vector2(640, 600), TouchPhase.Began);
		GameObject stream = GameObject.Find("WaterStream");
		Assert.Equal(new Vector3(0, 12.5f, 0), stream.transform.position);
		Play.Frames(61);
		// The check uses == rather than Assert.Null because it relies on Unity-style equality,
		// where a destroyed object equals null while the reference is still held.
		Assert.True(stream == null);
	}

	/// <summary>
	/// A 100-pixel drag to the left sets scrollPosition to -651, and 10 frames later it rests at
	/// -1100. A later 40-pixel drag back still leaves it at -1100 after 10 frames.
	/// </summary>
	[Fact]
	public void LevelSelectSwipeScrollsAndSnapsToAPage()
	{
		GUIManager gui = Play.Start();
		gui.View = "LevelSelect";
		Play.Touch(new Vector2(900, 400), TouchPhase.Began);
		Play.Touch(new Vector2(800, 400), TouchPhase.Moved);
		Assert.Equal(-651, Play.Field<int>(gui, "scrollPosition"));
		Play.Frames(10);
		Assert.Equal(-1100, Play.Field<int>(gui, "scrollPosition"));
		Play.Touch(new Vector2(800, 400), TouchPhase.Began);
		Play.Touch(new Vector2(840, 400), TouchPhase.Moved);
		Play.Frames(10);
		Assert.Equal(-1100, Play.Field<int>(gui, "scrollPosition"));
	}

	/// <summary>
	/// Three ice blocks each meet a different obstacle. The blue block moving left stops against
	/// the Block at x -8 and freezes all its constraints. The green block moving right ends on the
	/// Gum at (10,-6), one unit forward in z, removes the gum and locks. The blue block moving down
	/// sinks into the pit, which is removed, ends at z 2 and turns dark grey. Each of the three
	/// sounds plays exactly once.
	/// </summary>
	[Fact]
	public void IceBlockStopsAtWallSticksToGumAndSinksIntoPit()
	{
		Play.Start();
		Play.Spawn("Block", new Vector3(-10, 3, 0));
		Play.Spawn("Gum", new Vector3(10, -6, 0));
		GameObject pit = Play.Spawn("BlockPit", new Vector3(3, -15, 1));
		BlockController wallBlock = Play.Spawn("BlueIceBlock", new Vector3(3, 3, 0)).GetComponent<BlockController>();
		BlockController gumBlock = Play.Spawn("GreenIceBlock", new Vector3(3, -6, 0)).GetComponent<BlockController>();
		BlockController pitBlock = Play.Spawn("BlueIceBlock", new Vector3(3, -10, 0)).GetComponent<BlockController>();
		Play.Frame();
		wallBlock.MoveLeft();
		gumBlock.MoveRight();
		pitBlock.MoveDown();
		Play.Frames(20);
		Assert.Equal(new Vector3(-8, 3, 0), wallBlock.transform.position);
		Assert.Equal(RigidbodyConstraints.FreezeAll, wallBlock.GetComponent<Rigidbody>().constraints);
		Assert.Equal(new Vector3(10, -6, -1), gumBlock.transform.position);
		Assert.Null(GameObject.Find("Gum"));
		Assert.True(gumBlock.Locked);
		Assert.True(pit == null);
		Assert.Equal(new Vector3(3, -15, 2), pitBlock.transform.position);
		Assert.Equal(new Color32(46, 46, 46, 255), pitBlock.GetComponent<Renderer>().material.GetColor("_Color"));
		foreach (string sound in new[] { "BlockWall", "BlockGum", "BlockPit" }) Assert.Equal(1, Play.Sound(sound).timesPlayed);
	}

	/// <summary>
	/// The pit removes a water drop that enters it but leaves a green ice block in place.
	/// </summary>
	[Fact]
	public void BlockPitRemovesWhatFallsInButIceBlocks()
	{
		Play.Start();
		BlockPitScript pit = Play.Spawn("BlockPit", new Vector3(0, 0, 1)).GetComponent<BlockPitScript>();
		GameObject drop = Drop(new Vector3(0, 5, 0));
		GameObject block = Play.Spawn("GreenIceBlock", new Vector3(5, 5, 0));
		pit.OnTriggerEnter(block.GetComponent<BoxCollider>());
		pit.OnTriggerEnter(drop.GetComponent<BoxCollider>());
		Assert.True(block != null);
		Assert.True(drop == null);
	}

	/// <summary>
	/// Within 15 frames the button starts a pulse pattern, and the gate's texture is tiled 6/16 by
	/// 3. A drop entering in the Editor view and a green block in Play view leave the pair
	/// standing. A blue block in Play view destroys the pair, yet the button survives, moved under
	/// the structure, and the gate sound plays once. Fifteen frames later the button no longer
	/// pulses.
	/// </summary>
	[Fact]
	public void ButtonPulsesAndOpensItsGate()
	{
		GUIManager gui = Play.Start();
		GameObject structure = Play.Spawn("structure", Vector3.zero);
		GameObject pair = Play.Spawn("WaterWallButton", Vector3.zero);
		pair.transform.parent = structure.transform;
		ButtonScript button = pair.transform.Find("Button").GetComponent<ButtonScript>();
		Play.Frames(15);
		Assert.NotEqual(0, button.PatternNumber);
		Assert.Equal(new Vector2(6 / 16f, 3), pair.transform.Find("WaterWall").GetComponent<Renderer>().material.mainTextureScale);
		gui.View = "Editor";
		button.OnTriggerEnter(Drop(new Vector3(0, 5, 0)).GetComponent<BoxCollider>());
		gui.View = "Play";
		button.OnTriggerEnter(Play.Spawn("GreenIceBlock", new Vector3(9, 9, 0)).GetComponent<BoxCollider>());
		Assert.True(pair != null);
		button.OnTriggerEnter(Play.Spawn("BlueIceBlock", new Vector3(9, 9, 0)).GetComponent<BoxCollider>());
		Assert.True(pair == null);
		Assert.Equal(structure.transform, button.transform.parent);
		Assert.Equal(1, Play.Sound("ButtonWall").timesPlayed);
		Play.Frames(15);
		Assert.False(button.Pulse);
	}

	/// <summary>
	/// With a travel time of 1, 15 frames reach the midpoint (3,1.5,0) and 30 frames reach EndLoc.
	/// Thirty more bring the elevator back to within 0.21 of x 0.
	/// </summary>
	[Fact]
	public void ElevatorMovesBetweenItsTwoPlaces()
	{
		Play.Start();
		Elevator elevator = Play.Spawn("Elevator", Vector3.zero).GetComponent<Elevator>();
		elevator.StartLoc = new Vector3(0, 0, 0);
		elevator.EndLoc = new Vector3(6, 3, 0);
		elevator.mvmntTime = 1;
		Play.Frames(15);
		Assert.Equal(new Vector3(3, 1.5f, 0), elevator.transform.position);
		Play.Frames(15);
		Assert.Equal(new Vector3(6, 3, 0), elevator.transform.position);
		Play.Frames(30);
		Assert.InRange(elevator.transform.position.x, 0, 0.21f);
	}

	/// <summary>
	/// Fire turns a drop into steam: the drop's own emitter goes on and its child's goes off,
	/// gravity inverts, the layer becomes 8, the velocity becomes zero, and both SteamSetting and
	/// the steam volume go to 1. Ice reverses this, back to layer 4 with CondenseSetting 1. In the
	/// Editor view, fire leaves the drop alone.
	/// </summary>
	[Fact]
	public void FireMakesSteamAndIceMakesWater()
	{
		GUIManager gui = Play.Start();
		gui.View = "Play";
		FireZone fire = Play.Spawn("Fire", Vector3.zero).GetComponentInChildren(typeof(FireZone)) as FireZone;
		IceZone ice = Play.Spawn("Ice", new Vector3(0, 10, 0)).GetComponentInChildren(typeof(IceZone)) as IceZone;
		GameObject drop = Drop(new Vector3(0, 5, 0));
		Play.Frame();
		drop.GetComponent<Rigidbody>().velocity = new Vector3(1, -3, 0);
		fire.OnTriggerEnter(drop.GetComponent<BoxCollider>());
		Assert.True(drop.GetComponent<ParticleEmitter>().emit);
		Assert.False(drop.transform.Find("GameObject").GetComponent<ParticleEmitter>().emit);
		Assert.True(drop.GetComponent<GravityControl>().InvertGravity);
		Assert.Equal(8, drop.layer);
		Assert.Equal(Vector3.zero, drop.GetComponent<Rigidbody>().velocity);
		Assert.Equal(1f, gui.SteamSetting);
		Assert.Equal(1f, Play.Sound("Steam").volume);
		ice.OnTriggerEnter(drop.GetComponent<BoxCollider>());
		Assert.False(drop.GetComponent<ParticleEmitter>().emit);
		Assert.True(drop.transform.Find("GameObject").GetComponent<ParticleEmitter>().emit);
		Assert.False(drop.GetComponent<GravityControl>().InvertGravity);
		Assert.Equal(4, drop.layer);
		Assert.Equal(1f, gui.CondenseSetting);
		gui.View = "Editor";
		fire.OnTriggerEnter(drop.GetComponent<BoxCollider>());
		Assert.False(drop.GetComponent<ParticleEmitter>().emit);
	}

	/// <summary>
	/// Rigidbody gravity is off and GravityControl pulls instead; one frame gives a y velocity of
	/// -9.81 × 0.04. A -40 push is brought down to a speed of 15 to 15.4. When inverted, the same
	/// push only gains +9.81 × 0.01. With checkTime set, the emitter restarts once Time.time passes
	/// ActivateEmitter, and checkTime is then cleared.
	/// </summary>
	[Fact]
	public void GravityPullsDropsCapsSpeedAndStartsTheEmitter()
	{
		Play.Start();
		GameObject drop = Drop(new Vector3(0, 5, 0));
		Rigidbody body = drop.GetComponent<Rigidbody>();
		GravityControl gravity = drop.GetComponent<GravityControl>();
		Assert.False(body.useGravity);
		Play.Frame();
		Assert.Equal(-9.81f * 0.02f * 2, body.velocity.y, 4);
		body.velocity = new Vector3(0, -40, 0);
		Play.Frame();
		Assert.InRange(body.velocity.magnitude, 15f, 15.4f);
		gravity.InvertGravity = true;
		body.velocity = new Vector3(0, -40, 0);
		Play.Frame();
		Assert.Equal(-40 + 9.81f * 0.01f, body.velocity.y, 3);
		ParticleEmitter emitter = drop.transform.Find("GameObject").GetComponent<ParticleEmitter>();
		emitter.emit = false;
		gravity.checkTime = true;
		gravity.ActivateEmitter = Time.time + 0.1f;
		Play.Frame();
		Assert.False(emitter.emit);
		Play.Frames(4);
		Assert.True(emitter.emit);
		Assert.False(gravity.checkTime);
	}

	/// <summary>
	/// Three frames take 0.1 s, so speed 2 clockwise turns 2 × 90 × 0.1 = 18 degrees, read back as
	/// 342, and speed 1 counterclockwise turns 9.
	/// </summary>
	[Fact]
	public void SpinnerTurnsBySpeedAndDirection()
	{
		Play.Start();
		Rotation clockwise = Play.Spawn("Rotator2", Vector3.zero).GetComponentInChildren(typeof(Rotation)) as Rotation;
		Rotation counter = Play.Spawn("Rotator4", Vector3.zero).GetComponentInChildren(typeof(Rotation)) as Rotation;
		clockwise.RotationSpeed = 2;
		counter.Direction = 1;
		Play.Frames(3);
		Assert.Equal(360 - 18f, clockwise.transform.eulerAngles.z, 2);
		Assert.Equal(9f, counter.transform.eulerAngles.z, 2);
	}

	/// <summary>
	/// The material shows one of 24 tiles across, picked by Time.time × 10 mod 24, so the offset is
	/// index/24 and the scale is (1/24,1). Three frames later the tile has advanced by one.
	/// </summary>
	[Fact]
	public void AnimatedTextureStepsThroughItsTiles()
	{
		Play.Start();
		AnimatedTexture animated = Play.Spawn("End", Vector3.zero).GetComponentInChildren(typeof(AnimatedTexture)) as AnimatedTexture;
		Material material = animated.GetComponent<Renderer>().material;
		Play.Frame();
		int index = (int)(Time.time * 10) % 24;
		Assert.Equal(new Vector2(index / 24f, 0), material.GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(1 / 24f, 1), material.GetTextureScale("_MainTex"));
		Play.Frames(3);
		Assert.Equal(new Vector2(((index + 1) % 24) / 24f, 0), material.GetTextureOffset("_MainTex"));
	}

	/// <summary>
	/// Fire and Ice each build 50 vertices starting at x -2.5 and 150 triangle indices, with
	/// maxEmission 500. After one frame, the Star's sparkle mesh has 64 vertices and its emitter's
	/// minEmission is 9.
	/// </summary>
	[Fact]
	public void FireIceAndSparkleParticleMeshes()
	{
		Play.Start();
		foreach (string prefab in new[] { "Fire", "Ice" })
		{
			BuildFireMesh flames = Play.Spawn(prefab, Vector3.zero).GetComponentInChildren(typeof(BuildFireMesh)) as BuildFireMesh;
			flames.ConstructFire();
			Mesh mesh = flames.GetComponent<MeshFilter>().mesh;
			Assert.Equal(50, mesh.vertices.Length);
			Assert.Equal(-2.5f, mesh.vertices[0].x, 3);
			Assert.Equal(150, mesh.triangles.Length);
			Assert.Equal(16, mesh.triangles[49]);
			Assert.Equal(500, flames.GetComponent<ParticleEmitter>().maxEmission);
		}
		GameObject star = Play.Spawn("Star", Vector3.zero);
		Play.Frame();
		BuildSparkles sparkles = star.GetComponentInChildren(typeof(BuildSparkles)) as BuildSparkles;
		Assert.Equal(64, sparkles.mesh.vertices.Length);
		Assert.Equal(9, sparkles.theEmitter.minEmission);
	}
}
