/*
 * Copies a saved local level's rows from PlayerPrefs into level slot 20, builds that slot, then
 * switches the view to play.
 */
using UnityEngine;

public partial class GUIManager : MonoBehaviour
{
	 public virtual void PlayLocalLevel(string LevelName) {
		GameType = "Local";
		// If the size key is missing, GetInt returns 0, so the loop adds nothing.
		int num_levels = PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_size");
		LocalLevelPlaying = LevelName;
		// Clearing first keeps rows from a previously played level out of slot 20.
		levelControllerInst.Levels[20].Clear();
		for (int i = 0; i < num_levels; ++i) {
			levelControllerInst.Levels[20].Add(PlayerPrefs.GetString("MyPlayed_" + LevelName + "_" + i));
		}
		((LevelController)GameObject.Find("gameController").GetComponent(typeof(LevelController))).GenerateLevel(20);
	    View = "Play";
	}

}
