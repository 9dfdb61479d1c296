// The game's two scenes, as the Unity editor would hold them: only what the scripts find by name.
using UnityEngine;

public static class Scenes
{
	public const string Loading = "Loading", Main = "ByteRider";
	/// <summary>
	/// BuildMain turns each name into a child object of gameController that holds an AudioSource.
	/// </summary>
	public static readonly string[] Sounds = { "Song", "Steam", "Ice", "ButtonClick", "BlockGum", "BlockPit", "BlockSlide", "BlockWall", "Chirp", "Flap", "Star", "Jump", "Land", "End", "Pipe", "Victory", "ButtonWall" };

	public static void Register()
	{
		PlayerLoop.RegisterScene(Loading, BuildLoading);
		PlayerLoop.RegisterScene(Main, BuildMain);
	}

	static void BuildLoading()
	{
		new GameObject("Loading").AddComponent<Loading2>();
	}

	static void BuildMain()
	{
		// The stub Camera reads its pixel size from Screen, so its aspect becomes 1280 / 800 =
		// 1.6.
		Screen.width = 1280;
		Screen.height = 800;
		GameObject mainCamera = new GameObject("Main Camera");
		// Program finds this object by name each frame to reach its GUIManager. The stub camera
		// looks along +z from z -10.
		mainCamera.transform.position = new Vector3(0, 0, -10);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<GUIManager>();
		mainCamera.AddComponent<LevelEditor>();
		mainCamera.AddComponent<DatabaseManager>();
		GameObject confettiCamera = new GameObject("ConfettiCamera");
		confettiCamera.transform.position = new Vector3(0, 0, -10);
		confettiCamera.AddComponent<Camera>();
		new GameObject("Grid");
		GameObject background = new GameObject("Background");
		background.transform.position = new Vector3(0, 0, 20);
		// With the stub camera's orthographicSize of 25 and aspect 1.6, the view spans 80 by 50
		// units. That lies inside this 200 by 200 box, so every screen ray hits it at about z 20.
		background.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
		GameObject controller = new GameObject("gameController");
		controller.AddComponent<gameController>();
		controller.AddComponent<LevelController>();
		foreach (string sound in Sounds)
			new GameObject(sound).AddComponent<AudioSource>().transform.parent = controller.transform;
	}
}
