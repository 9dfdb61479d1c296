/*
 * Talks to the game's server over HTTP from coroutines. Each method builds a WWW request from
 * serverURL and yields until it finishes. When the answer can be read, the method writes it into
 * the GUIManager or LevelEditor on the same GameObject, and for ids also into PlayerPrefs. A
 * failed request or an answer that cannot be parsed changes nothing, and nothing is retried.
 * GetComponent results are cast and used without null checks, so these components must sit on the
 * same GameObject as this one.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

public class DatabaseManager : MonoBehaviour {

	//Address of the game's server
	public string serverURL = "http://localhost:8087/";
	
	//asks the server for a new player id
	public IEnumerator getID() {
		// A GET with no form; the answer body should be the new id as plain digits.
		WWW www = new WWW(serverURL + "getID");
		yield return www;
		int newID;
		// An answer that is not a whole number leaves both the GUIManager id and the stored "id"
		// pref untouched.
		if (www.error == null && int.TryParse(www.text, out newID)) {
			((GUIManager)GetComponent(typeof(GUIManager))).id = newID;
			PlayerPrefs.SetInt("id", newID);
		}
	}
	
	//sends the player's stats line
	public IEnumerator submitData(string id, string data, string name) {
		WWWForm form = new WWWForm();
		form.AddField("id", id);
		form.AddField("data", data);
		form.AddField("name", name);
		WWW www = new WWW(serverURL + "submitData", form);
		yield return www;
	}
	
	//asks the ratings of the created levels, ids separated by commas
	public IEnumerator getScores(string levelIds) {
		// The answer is read as one "id,rating" pair per line, for example "3,4.5", in
		// invariant-culture numbers.
		WWW www = new WWW(serverURL + "getScores?ids=" + levelIds);
		yield return www;
		if (www.error != null)
			yield break;
		GUIManager GUIManagerInst = (GUIManager)GetComponent(typeof(GUIManager));
		foreach (string line in www.text.Split('\n')) {
			string[] score = line.Split(',');
			// Blank lines split into a single field and are skipped, including the empty one after
			// a trailing newline.
			if (score.Length < 2)
				continue;
			// The loop does not stop at the first match, so every created level carrying that id
			// gets the rating.
			for (int i = 0; i < GUIManagerInst.myCreatedLevelList.Count; i++) {
				LevelClass level = GUIManagerInst.myCreatedLevelList[i];
				if (level.LevelID.ToString() == score[0]) {
					level.Rating = UnityBuiltins.parseFloat(score[1]);
					// The element is stored back after Rating changes, so the new value lands in
					// the list even if its elements are copies.
					GUIManagerInst.myCreatedLevelList[i] = level;
				}
			}
		}
	}
	
	//publishes the level, the answer is its level id
	public IEnumerator uploadLevel(List<string> levelLines) {
		LevelEditor levelEditorInst = (LevelEditor)GetComponent(typeof(LevelEditor));
		GUIManager GUIManagerInst = (GUIManager)GetComponent(typeof(GUIManager));
		WWWForm form = new WWWForm();
		form.AddField("name", levelEditorInst.LevelName);
		form.AddField("author", GUIManagerInst.Name);
		form.AddField("authorID", GUIManagerInst.id.ToString());
		// The whole level goes as one form field, its lines joined by newlines.
		form.AddField("level", string.Join("\n", levelLines.ToArray()));
		WWW www = new WWW(serverURL + "uploadLevel", form);
		yield return www;
		int levelID;
		if (www.error == null && int.TryParse(www.text, out levelID)) {
			levelEditorInst.LevelID = levelID;
			// The key is built from the level's name, so the server's id is looked up again by
			// that name.
			PlayerPrefs.SetInt("MyCreated_" + levelEditorInst.LevelName + "_ID", levelID);
		}
	}
}
