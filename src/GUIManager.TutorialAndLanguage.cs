/*
 * Draws per-level tutorial hints in the current language and loads the translation table those
 * hints are read from. showTutorialString picks an English key string and a label rectangle for a
 * chapter and level, then looks the key up in languageDictionary, so switchDict must have filled
 * that table first. switchDict rebuilds the table from a key=value text resource and refreshes
 * WelcomeString from it.
 */
using System;
using UnityEngine;

public partial class GUIManager : MonoBehaviour {
	public virtual void showTutorialString(int ChapterNumber, int LevelNumber) {
		string tutorialString = string.Empty;
		int width = 0, height = 0, x_Coord = 0, y_Coord = 0;
		bool invert = false;
		// Each chapter block only assigns values for the levels it lists; any other chapter or
		// level leaves an empty key and a zero-sized rectangle at 0,0.
		if (ChapterNumber == 1) {
			switch (LevelNumber) {
			case 0:
				tutorialString = "Tilt your device to control gravity!";
				width = 400;
				height = 300;
				x_Coord = 80;
				y_Coord = 80;
				break;
			case 1:
				tutorialString = "Watch out for the pit, and don't be afraid to go upside down!";
				width = 500;
				height = 300;
				x_Coord = 500;
				y_Coord = 400;
				invert = true;
				break;
			case 2:
				tutorialString = "Only steam can go through a blue gate!";
				width = 400;
				height = 300;
				x_Coord = 40;
				y_Coord = 400;
				break;
			case 3:
				tutorialString = "Blue buttons disable flashing blue walls.";
				width = 400;
				height = 300;
				x_Coord = 500;
				y_Coord = 500;
				break;
			case 8:
				tutorialString = "You don't need all of your water to press a button..";
				width = 600;
				height = 300;
				x_Coord = 180;
				y_Coord = 560;
				break;
			case 12:
				tutorialString = "Green buttons disable flashing green walls";
				width = 400;
				height = 300;
				x_Coord = 815;
				y_Coord = 130;
				break;
			}
		}
		if (ChapterNumber == 2) {
			switch (LevelNumber) {
			case 2:
				tutorialString = "Water will move in a pipe from blue to red.";
				width = 300;
				height = 600;
				x_Coord = 940;
				y_Coord = 0;
				break;
			}
		}
		if (ChapterNumber == 3) {
			switch (LevelNumber) {
			case 0:
				tutorialString = "Swipe the ice block.";
				width = 300;
				height = 600;
				x_Coord = 120;
				y_Coord = 80;
				break;
			case 1:
				tutorialString = "Watch out, an ice block will sink into a pit!";
				width = 300;
				height = 600;
				x_Coord = 70;
				y_Coord = -80;
				break;
			case 3:
				tutorialString = "Only blue ice blocks can press blue buttons!";
				width = 600;
				height = 600;
				x_Coord = 380;
				y_Coord = -180;
				break;
			case 4:
				tutorialString = "An ice block can't be moved if it is stuck to gum!";
				width = 200;
				height = 600;
				x_Coord = 20;
				y_Coord = 60;
				break;
			}
		}
		GUI.skin = OptionsFunctionButton;
		GUI.skin.label.fontSize = 24;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = 50;
		// The outline and the label are drawn in opposite colours: a white outline with black text
		// normally, swapped when invert is set for a level.
		GUI.color = Color.white;
		if (invert)
			GUI.color = Color.black;
		WhiteInspectorOutline(languageDictionary[tutorialString], x_Coord, y_Coord, width, height);
		GUI.color = Color.black;
		if (invert)
			GUI.color = Color.white;
		GUI.Label(new Rect(x_Coord, y_Coord, width, height), languageDictionary[tutorialString]);
		// Colour goes back to white so later GUI drawing is not tinted by this hint.
		GUI.color = Color.white;
	}
	// Function to swap the dictionary to any language given a string that is the name of the file //
	public virtual void switchDict(string fileName) {
		// Clearing first means keys that exist only in the previously loaded language do not carry
		// over after the switch.
		languageDictionary.Clear();
		TextAsset dictTextAssest = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		string translation = dictTextAssest.text;
		string[] parsedStr = translation.Split("\n"[0]);
		string curVar; // variable created to assist in the following for loop //
		string[] curSplit; // The current split
		foreach (string line in parsedStr) {
			curVar = line.Replace("\"", string.Empty); // remove all \" characters //
			// Each line is split at every '=', so Hello=Hola becomes key Hello and value Hola; any
			// text after a second '=' is dropped.
			curSplit = curVar.Split("=" [0]);
			// Lines without an '=', such as blank lines, give a single piece and are skipped.
			if (curSplit.Length < 2)
				continue;
			languageDictionary [curSplit [0]] = curSplit [1];
		}
		// This entry is added after the loop so that the empty key used by showTutorialString for
		// levels without a hint always resolves.
		languageDictionary [string.Empty] = string.Empty;
		WelcomeString = languageDictionary ["Let us know how we can tailor this game for you!"];
	}
}
