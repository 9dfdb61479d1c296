/*
 * Exercises the level editor through GUIManager views, palette taps, drags and pinches passed via
 * the Play helper. The tests check what gets placed and selected, the lines Save writes to
 * PlayerPrefs, and the levels rebuilt from those lines. OpenEditor and ShowChapter switch the
 * palette to a chapter, and TapPalette turns a prefab name into the screen point of its button.
 * BuildLevel makes one level, "Falls", which the save, load and test-play tests share.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// The selection tint; tests compare it with the colour of whatever should be selected.
	/// </summary>
	static readonly Color Highlight = new Color32(255, 0, 219, 255);

	/// <summary>
	/// ItemsSlide is set to 1 before the chapter is shown, so the palette is open for TapPalette.
	/// </summary>
	static GUIManager OpenEditor(int chapter)
	{
		GUIManager gui = Play.Start();
		gui.View = "Editor";
		gui.ItemsSlide = 1;
		ShowChapter(gui, chapter);
		return gui;
	}

	static void ShowChapter(GUIManager gui, int chapter)
	{
		gui.ShowingChapterObjects = chapter;
		gui.ChangeListToChapter(chapter);
	}

	// A tap on the palette button of that prefab, as the device passes it.
	static void TapPalette(GUIManager gui, string prefab, bool release = false)
	{
		// Buttons step down 55 pixels from y 620 in list order, so index 2 is tapped at y 510. A
		// prefab missing from the list gives index -1 and y 675.
		Vector2 button = new Vector2(100, 620 - 55 * gui.ObjectList.FindIndex(o => o.PrefabName == prefab));
		Play.Touch(button, TouchPhase.Began);
		if (release) { Play.Touch(button, TouchPhase.Ended); Play.Frames(15); }
	}

	/// <summary>
	/// Began and Ended arrive in one frame, with no frames stepped between them.
	/// </summary>
	static void Tap(Vector2 at) { Play.Touch(at, TouchPhase.Began); Play.Touch(at, TouchPhase.Ended); }

	/// <summary>
	/// Both fingers share the phase, so the editor sees a two-touch gesture.
	/// </summary>
	static void Pinch(Vector2 a, Vector2 b, TouchPhase phase) { Play.Touch(a, phase, b, phase); }

	static Transform Structure { get { return GameObject.Find("structure").transform; } }

	/// <summary>
	/// The names are sorted, so two structures compare equal whatever their child order.
	/// </summary>
	static string[] Names(Transform parent) { return parent.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray(); }

	// A level with each kind that saves a line of its own; the fire made taller by a pinch.
	static void BuildLevel(GUIManager gui)
	{
		foreach (string prefab in new[] { "Water", "Star", "Block", "Ice", "WaterWallButton", "Fire" }) TapPalette(gui, prefab, true);
		Pinch(new Vector2(600, 400), new Vector2(680, 400), TouchPhase.Began);
		Pinch(new Vector2(560, 400), new Vector2(720, 400), TouchPhase.Moved);
		ShowChapter(gui, 2);
		foreach (string prefab in new[] { "Elevator", "Pipe", "Rotator2" }) TapPalette(gui, prefab, true);
		Play.Editor.LevelName = "Falls";
	}

	/// <summary>
	/// Chapter 1 lists eleven prefabs. One Water tap and three Star taps remove both from the list,
	/// leaving nine. Chapters 2 and 3 each list four.
	/// </summary>
	[Fact]
	public void PaletteHoldsEachChapterWithOneWaterAndThreeStarsAtMost()
	{
		GUIManager gui = OpenEditor(1);
		Assert.Equal(new[] { "Water", "Star", "Block", "End", "Pit", "Fire", "Ice", "WaterWall", "WaterWallButton", "GasWall", "GasWallButton" }, gui.ObjectList.Select(o => o.PrefabName));
		Assert.Equal("Blue Button + Gate", gui.ObjectList[8].ButtonLabel);
		TapPalette(gui, "Water");
		for (int i = 0; i < 3; i++) TapPalette(gui, "Star");
		Assert.DoesNotContain(gui.ObjectList, o => o.PrefabName == "Water" || o.PrefabName == "Star");
		Assert.Equal(9, gui.ObjectList.Count);
		ShowChapter(gui, 2);
		Assert.Equal(new[] { "Elevator", "Pipe", "2-Way Spinner", "4-Way Spinner" }, gui.ObjectList.Select(o => o.ButtonLabel));
		ShowChapter(gui, 3);
		Assert.Equal(new[] { "BlueIceBlock", "GreenIceBlock", "BlockPit", "Gum" }, gui.ObjectList.Select(o => o.PrefabName));
	}

	/// <summary>
	/// Elevator and Pipe put the tapped part under a ...Pair parent, with a highlighted second end
	/// 5 units to the right. Button kinds select a solid Button, with the gate as Target2. Every
	/// other kind lands under structure at the world x of screen point (100,0).
	/// </summary>
	[Fact]
	public void PaletteTapPlacesSelectsAndHighlightsEachKind()
	{
		GUIManager gui = OpenEditor(1);
		LevelEditor editor = Play.Editor;
		Vector3 hit = Camera.main.ScreenToWorldPoint(new Vector3(100, 0, 0));
		foreach (int chapter in new[] { 1, 2, 3 })
		{
			ShowChapter(gui, chapter);
			foreach (string prefab in gui.ObjectList.Select(o => o.PrefabName).ToArray())
			{
				TapPalette(gui, prefab);
				Transform placed = editor.Target1.transform;
				if (prefab == "Elevator" || prefab == "Pipe")
				{
					Assert.Equal(prefab + "Pair", placed.parent.name);
					Assert.Equal(prefab == "Pipe" ? "PipeEnd" : "EndLoc", editor.Target2.name);
					Assert.Equal(placed.position.x + 5, editor.Target2.transform.position.x, 3);
					Assert.Equal(Highlight, editor.Target2.transform.Cast<Transform>().First().GetComponent<Renderer>().material.GetColor("_Color"));
				}
				else if (prefab.EndsWith("Button"))
				{
					Assert.Equal("Button", placed.name);
					Assert.Equal(prefab.Replace("Button", ""), editor.Target2.name);
					Assert.False(placed.GetComponent<BoxCollider>().isTrigger);
					Assert.Equal(Highlight, placed.GetComponent<ButtonScript>().materials2[10].GetColor("_Color"));
				}
				else
				{
					Assert.Equal(prefab, placed.name);
					Assert.Equal("structure", placed.parent.name);
					Assert.Equal(hit.x, placed.position.x, 3);
				}
			}
		}
		// Gum, the last one tapped, keeps the highlight. Earlier objects return to their own
		// colours, such as Block's light blue and the water particles' tint.
		Assert.Equal(Highlight, Structure.Find("Gum").GetComponent<Renderer>().material.GetColor("_Color"));
		Assert.Equal(new Color32(148, 167, 255, 255), Structure.Find("Block").GetComponent<Renderer>().material.GetColor("_Color"));
		Assert.Equal(new Color32(45, 0, 255, 255), Structure.Find("Water").GetComponentInChildren(typeof(ParticleEmitter)).transform.Find("GameObject").GetComponent<Renderer>().material.GetColor("_TintColor"));
	}

	/// <summary>
	/// A drag of 60 pixels right and 30 up moves the block to grid points within half a step of
	/// (3.9,1.9). Dragging a new End from its palette button to the screen centre puts it at the
	/// origin.
	/// </summary>
	[Fact]
	public void DragMovesTheSelectionOnTheGrid()
	{
		GUIManager gui = OpenEditor(1);
		LevelEditor editor = Play.Editor;
		TapPalette(gui, "Block", true);
		Assert.Equal(Vector3.zero, editor.Target1.transform.position);
		Play.Touch(new Vector2(700, 400), TouchPhase.Began);
		Play.Touch(new Vector2(760, 430), TouchPhase.Moved);
		Vector3 moved = editor.Target1.transform.position;
		Assert.Contains(moved.x, editor.validXPositions);
		Assert.Contains(moved.y, editor.validYPositions);
		Assert.InRange(moved.x, 3.9f - editor.deltaX / 2, 3.9f + editor.deltaX / 2);
		Assert.InRange(moved.y, 1.9f - editor.deltaY / 2, 1.9f + editor.deltaY / 2);
		TapPalette(gui, "End");
		Play.Touch(new Vector2(640, 400), TouchPhase.Moved);
		Assert.Equal(new Vector3(0, 0, 0), editor.Target1.transform.position);
	}

	/// <summary>
	/// The rotation follows the line between the fingers: 40 up over 80 across is atan 0.5 ≈ 26.57
	/// degrees, and the wider third pinch keeps that slope. Spreading the fingers on Fire from 80
	/// to 280 pixels gives FireHeight 12, a collider of 12 + 1.8, a centre of 5.1 and a rise speed
	/// of 6. An elevator separation of 4 puts Top and Bottom at ±2.
	/// </summary>
	[Fact]
	public void PinchRotatesAndScalesTheSelection()
	{
		GUIManager gui = OpenEditor(1);
		LevelEditor editor = Play.Editor;
		TapPalette(gui, "Block", true);
		Pinch(new Vector2(600, 400), new Vector2(680, 400), TouchPhase.Began);
		Pinch(new Vector2(600, 380), new Vector2(680, 420), TouchPhase.Moved);
		Pinch(new Vector2(540, 350), new Vector2(740, 450), TouchPhase.Moved);
		Assert.Equal(26.58f, editor.Target1.transform.eulerAngles.z, 1);
		Assert.Equal(new Vector3(2, 9, 1), editor.Target1.transform.localScale);

		TapPalette(gui, "Fire", true);
		Pinch(new Vector2(600, 400), new Vector2(680, 400), TouchPhase.Began);
		Pinch(new Vector2(500, 400), new Vector2(780, 400), TouchPhase.Moved);
		Transform flames = editor.Target1.transform.Find("Fire");
		Assert.Equal(12f, editor.FireHeight, 3);
		Assert.Equal(13.8f, flames.GetComponent<BoxCollider>().size.y, 3);
		Assert.Equal(5.1f, flames.GetComponent<BoxCollider>().center.y, 3);
		Assert.Equal(6f, flames.GetComponent<ParticleEmitter>().localVelocity.y, 3);

		ShowChapter(gui, 2);
		TapPalette(gui, "Elevator", true);
		editor.StringSeparation = "4.00";
		editor.ElevatorSpeedString = "2.5";
		Play.Frames(5);
		Assert.Equal(2f, editor.Target1.transform.Find("Top").localPosition.y);
		Assert.Equal(-2f, editor.Target2.transform.Find("Bottom").localPosition.y);
		Assert.Equal(2.5f, editor.Target2.GetComponent<Elevator>().mvmntTime);
	}

	/// <summary>
	/// Two quick taps on empty space clear the selection. After 15 frames, one tap on the block
	/// selects it and tints it.
	/// </summary>
	[Fact]
	public void TapSelectsAndDoubleTapClears()
	{
		GUIManager gui = OpenEditor(1);
		LevelEditor editor = Play.Editor;
		TapPalette(gui, "Block", true);
		Tap(new Vector2(1000, 700));
		Tap(new Vector2(1000, 700));
		Assert.Null(editor.Target1);
		Play.Frames(15);
		Tap(new Vector2(650, 405));
		Assert.Equal("Block", editor.Target1.name);
		Assert.Equal(Highlight, editor.Target1.GetComponent<Renderer>().material.GetColor("_Color"));
	}

	/// <summary>
	/// The name goes to slot MyCreated_0_Name, the line count to MyCreated_Falls_Size and each line
	/// to MyCreated_Falls_i. The last line is the Objective, 40 drops.
	/// </summary>
	[Fact]
	public void SaveWritesTheLevelAndListsItWithItsSize()
	{
		GUIManager gui = OpenEditor(1);
		BuildLevel(gui);
		Play.Editor.Save("save");
		Assert.Equal("Falls", PlayerPrefs.GetString("MyCreated_0_Name"));
		Assert.Equal(10, PlayerPrefs.GetInt("MyCreated_Falls_Size"));
		Assert.StartsWith("Fire;", PlayerPrefs.GetString("MyCreated_Falls_5"));
		Assert.Equal("Objective;40,0;0;0,0", PlayerPrefs.GetString("MyCreated_Falls_9"));
		gui.loadCreatedLevels();
		LevelClass listed = Assert.Single(gui.myCreatedLevelList);
		Assert.Equal("Falls", listed.LevelName);
		Assert.Equal(10, listed.numElements);
	}

	/// <summary>
	/// Reloading rebuilds the same children with one Water. The fire collider comes back 1.8
	/// taller, and the default Ice gets height 3.8, centre 1, a solid collider in the editor, and
	/// the same emission formula as GenerateLevel.
	/// </summary>
	[Fact]
	public void LoadEditorDataRebuildsASavedLevelWithFireAndIce()
	{
		GUIManager gui = OpenEditor(1);
		BuildLevel(gui);
		Play.Editor.Save("save");
		string[] saved = Names(Structure);
		Vector3 fireBox = Structure.Find("Fire").Find("Fire").GetComponent<BoxCollider>().size;
		gui.loadEditorData("Falls");
		Play.Frame();
		Assert.Equal(saved, Names(Structure));
		Assert.Equal(1, Play.Editor.WaterCount);
		Assert.Equal(fireBox.y + 1.8f, Structure.Find("Fire").Find("Fire").GetComponent<BoxCollider>().size.y, 3);
		Transform ice = Structure.Find("Ice").Find("Ice");
		Assert.Equal(3.8f, ice.GetComponent<BoxCollider>().size.y, 3);
		Assert.Equal(1f, ice.GetComponent<BoxCollider>().center.y, 3);
		Assert.False(ice.GetComponent<BoxCollider>().isTrigger);
		Assert.Equal(Structure.Find("Ice").localScale.x / 35 * 3.8f * 1.8f, ice.GetComponent<ParticleEmitter>().maxEmission, 3);
		Assert.Equal(new[] { "EndLoc", "StartLoc" }, Names(Structure.Find("ElevatorPair")));
		Assert.Equal(new Vector3(5, 5, 0), Structure.Find("WaterWallButton").Find("WaterWall").position);

		// saved on a device whose numbers take decimal commas, with a travel time of 1000 or more
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Structure.Find("ElevatorPair").Find("StartLoc").GetComponent<Elevator>().mvmntTime = 1500.5f;
		Play.Editor.Save("save");
		gui.loadEditorData("Falls");
		Play.Frame();
		// A second save and load adds a further 1.8, so the fire is 3.6 taller than at first.
		Assert.Equal(fireBox.y + 3.6f, Structure.Find("Fire").Find("Fire").GetComponent<BoxCollider>().size.y, 3);
		Assert.Equal(1500.5f, Structure.Find("ElevatorPair").Find("EndLoc").GetComponent<Elevator>().mvmntTime);
	}

	/// <summary>
	/// Test play keeps the edited objects under EditorState, with Block at z 15, and builds a
	/// playable copy under structure. The copy has Objective 40, fire as an enabled trigger of 7.8
	/// + 1.8, water gravity on, an elevator ending 5 right and 5 up that moves within 3 frames, and
	/// its button at z 1.
	/// </summary>
	[Fact]
	public void TestPlayBuildsTheEditedLevelToPlay()
	{
		GUIManager gui = OpenEditor(1);
		BuildLevel(gui);
		string[] edited = Names(Structure);
		Play.Editor.Save("test");
		Assert.Equal(edited, Names(GameObject.Find("EditorState").transform));
		Assert.Equal(15f, GameObject.Find("EditorState").transform.Find("Block").position.z);
		Assert.Equal(edited, Names(Structure));
		Assert.Equal(40, Play.Controller.GetComponent<gameController>().Objective);
		Transform flames = Structure.Find("Fire").Find("Fire");
		Assert.True(flames.GetComponent<BoxCollider>().isTrigger);
		Assert.True(flames.GetComponent<FireZone>().enabled);
		Assert.Equal(7.8f + 1.8f, flames.GetComponent<BoxCollider>().size.y, 3);
		Assert.True(Structure.Find("Water").GetComponentInChildren(typeof(GravityControl)).GetComponent<GravityControl>().enabled);
		Elevator elevator = Structure.Find("ElevatorPair").Find("StartLoc").GetComponent<Elevator>();
		Assert.Equal(elevator.StartLoc + new Vector3(5, 5, 0), elevator.EndLoc);
		Play.Frames(3);
		Assert.NotEqual(elevator.StartLoc, elevator.transform.position);
		Assert.Equal(new Vector3(0, 0, 1), Structure.Find("WaterWallButton").Find("Button").position);
	}

	/// <summary>
	/// Two played levels are seeded before start, each a Block line plus an Objective whose x is
	/// the name's length. They are listed highest slot first. Playing Hill builds the block as
	/// GenerateLevel reads it and sets Objective to 4.
	/// </summary>
	[Fact]
	public void PlayedLevelsAreListedAndPlayed()
	{
		GUIManager gui = Play.Start(() =>
		{
			foreach (string name in new[] { "Hill", "Lake" })
			{
				PlayerPrefs.SetString("MyPlayed_" + (name == "Hill" ? 0 : 1) + "_Name", name);
				PlayerPrefs.SetInt("MyPlayed_" + name + "_size", 2);
				PlayerPrefs.SetString("MyPlayed_" + name + "_0", "Block;1.00,2.00;90;3.00,1.00");
				PlayerPrefs.SetString("MyPlayed_" + name + "_1", "Objective;" + name.Length + ",0;0;0,0");
			}
		});
		Assert.Equal(new[] { "Lake", "Hill" }, gui.myPlayedLevelList.Select(l => l.LevelName));
		gui.PlayLocalLevel("Hill");
		Assert.Equal("Play", gui.View);
		Assert.Equal("Hill", gui.LocalLevelPlaying);
		Transform block = Structure.Find("Block");
		Assert.Equal(new Vector3(1, 2, 0), block.position);
		Assert.Equal(90f, block.eulerAngles.z, 3);
		Assert.Equal(new Vector3(3, 1, 1.5f), block.localScale);
		Assert.Equal(4, Play.Controller.GetComponent<gameController>().Objective);
	}
}
