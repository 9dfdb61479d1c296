// The example host: plays Unity's part for the game's scripts. It starts the game server stand-in, loads the loading
// scene, steps the frames, passes one key a line from standard input (Escape, R, G, ...) and prints what is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameServer server = new GameServer(GameServer.DefaultPort);
		try { server.Start(); }
		catch (Exception e) { Console.WriteLine("game server stand-in not started: " + e.Message); }
		Queue<string> keys = new Queue<string>();
		bool inputEnded = false;
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lock (keys) keys.Enqueue(line.Trim());
			inputEnded = true;
		}) { IsBackground = true }.Start();

		Scenes.Register();
		PlayerLoop.LoadLevel(Scenes.Loading);
		string lastFrame = null, lastView = null;
		while (!PlayerLoop.quit)
		{
			Input.keysDown.Clear();
			GameObject mainCamera = GameObject.Find("Main Camera");
			GUIManager gui = mainCamera == null ? null : mainCamera.GetComponent<GUIManager>();
			if (gui != null)
				lock (keys)
				{
					KeyCode key;
					if (keys.Count > 0 && Enum.TryParse(keys.Dequeue(), true, out key)) Input.keysDown.Add(key);
					else if (keys.Count == 0 && inputEnded) break;
				}
			PlayerLoop.Step(1 / 30f);
			string frame = GUI.drawn.Count == 0 ? "(nothing drawn)" : string.Join(Environment.NewLine, GUI.drawn);
			if (frame != lastFrame) Console.WriteLine("frame " + Time.frameCount + ", scene " + PlayerLoop.loadedLevel + ":" + Environment.NewLine + frame);
			if (gui != null && gui.View != lastView) Console.WriteLine("view: " + gui.View);
			lastFrame = frame;
			lastView = gui == null ? null : gui.View;
			Thread.Sleep(30);
		}
		Console.WriteLine(PlayerLoop.quit ? "the game quit" : "input ended");
		server.Stop();
	}
}
