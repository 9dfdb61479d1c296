using UnityEngine;

/// <summary>
/// Only holds level settings; other scripts and the tests read and set them.
/// </summary>
public class gameController : MonoBehaviour {

	//Water spawners the player owns, -100 for unlimited
	public int WaterSpawners;
	
	//Drops of water needed to win the level being played
	public int Objective;
}
