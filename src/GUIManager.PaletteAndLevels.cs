/*
 * Holds the level-editor, statistics and animation helpers of GUIManager, all working on fields
 * shared with its other partial files. GetNextAnim switches among preset integer sequences.
 * unlockAllLevels and submitData read or write per-chapter star values in PlayerPrefs and upload
 * them through the DatabaseManager on the same GameObject. populateList and ChangeListToChapter
 * fill ObjectList, which PressButton maps taps onto to spawn editor pieces and hand them to
 * levelEditorInst. loadCreatedLevels and loadPlayedLevels rebuild the level lists from PlayerPrefs
 * keys numbered from zero.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using Boo.Lang;
using UnityScript.Lang;

public partial class GUIManager : MonoBehaviour
{

	/// <summary>
	/// Cycles WasIdle through 0, 1 and 2: the first two calls load the same fixed sequence and
	/// advance the counter, and the third picks one of seven sequences at random and resets the
	/// counter. Any other WasIdle value leaves Anim and WasIdle unchanged.
	/// </summary>
	public virtual void  GetNextAnim()
	{
		int x = WasIdle;
		
		if(x == 0 || x == 1){
			Anim = new int[]{26,27,28,29,30,30,30,29,28,27,26,0,0,26,27,28,29,30,30,30,29,28,27,26,0,0,26,27,28,29,30,30,30,29,28,27,26,18,25};
			WasIdle = WasIdle + 1;
		}
		else if(x == 2){
			// The integer overload of Random.Range excludes its maximum, so myRand is 0 to 6 and
			// one of the seven branches always matches.
			int myRand = UnityEngine.Random.Range(0,7);
			if(myRand == 0)
				Anim = new int[]{1,2,3,4,5,6,7,7,7,6,5,4,3,2,1,8,9,10,11,12,13,14,15,16,17,17,17,16,15,14,13,12,11,10,9,8};
			else if(myRand == 1)
				Anim = new int[]{62,62,64,65,66,67,68,69,70,69,68,67,68,69,70,69,68,67,68,69,70,69,68,67,66,65,64,63};
			else if(myRand == 2)
				Anim = new int[]{71,72,73,74,75,76,77,78,77,76,75,76,77,78,77,76,75,76,76,78,77,76,75,74,73,72,71};
			else if(myRand == 3)
				Anim = new int[]{31,31,32,33,34,34,34,34,34,34,34,34,34,34,34,33,32,31,31};
			else if(myRand == 4)
				Anim = new int[]{35,36,37,38,39,40,41,42,41,40,39,38,37,36,35};
			else if(myRand == 5)
				Anim = new int[]{43,44,45,46,47,48,49,50,51,50,49,48,47,46,45,44,43};
			else if(myRand == 6)
				Anim = new int[]{52,53,53,52,0,52,53,53,52};
			
			WasIdle = 0;
		}
	}
	
	/// <summary>
	/// Makes sure each of the 20 star keys in all three chapters exists and is non-negative. A
	/// missing or negative key is stored as 0 and mirrored into the matching ChapterNStars slot.
	/// Existing keys of 0 or more are left untouched, and so are their array slots.
	/// </summary>
	public virtual void  unlockAllLevels()
	{
		int x = 0;
		for(x = 0; x < 20; x ++){
			if(!UnityEngine.PlayerPrefs.HasKey("Stars1." + x)){
				Chapter1Stars[x] = 0;
				UnityEngine.PlayerPrefs.SetInt("Stars1."+x, 0);
			}
			else
			{
				if(UnityEngine.PlayerPrefs.GetInt("Stars1."+x) < 0){
					Chapter1Stars[x] = 0;
					UnityEngine.PlayerPrefs.SetInt("Stars1."+x, 0);
				}
			}
		}
		x = 0;
		for(x = 0; x < 20; x ++){
			if(!UnityEngine.PlayerPrefs.HasKey("Stars2." + x)){
				Chapter2Stars[x] = 0;
				UnityEngine.PlayerPrefs.SetInt("Stars2."+x, 0);
			}
			else
			{
				if(UnityEngine.PlayerPrefs.GetInt("Stars2."+x) < 0){
					Chapter2Stars[x] = 0;
					UnityEngine.PlayerPrefs.SetInt("Stars2."+x, 0);
				}
			}
		}
		x = 0;
		for(x = 0; x < 20; x ++){
			if(!UnityEngine.PlayerPrefs.HasKey("Stars3." + x)){
				Chapter3Stars[x] = 0;
				UnityEngine.PlayerPrefs.SetInt("Stars3."+x, 0);
			}
			else
			{
				if(UnityEngine.PlayerPrefs.GetInt("Stars3."+x) < 0){
					Chapter3Stars[x] = 0;
					UnityEngine.PlayerPrefs.SetInt("Stars3."+x, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the volume of each listed child AudioSource under gameControllerObj to FXSetting.
	/// FindChild returns null for a missing child, so every name here must exist under that object
	/// or the call throws.
	/// </summary>
	public virtual void  adjustFX(int volume)
	{
		((AudioSource) gameControllerObj.transform.FindChild("ButtonClick").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("BlockGum").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("BlockPit").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("BlockSlide").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("BlockWall").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Chirp").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Flap").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Star").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Jump").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Land").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("End").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Pipe").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("Victory").GetComponent(typeof(AudioSource))).volume = FXSetting;
		((AudioSource) gameControllerObj.transform.FindChild("ButtonWall").GetComponent(typeof(AudioSource))).volume = FXSetting;
	}
	
	/// <summary>
	/// Builds one comma-separated record and sends it with id and Name through the DatabaseManager
	/// coroutine. The record is "A", then Gender and Age, then 1 or 0 for OwnsGame, then three time
	/// fields, then three blocks of 20 star values.
	/// </summary>
	public virtual void  submitData()
	{
		string myData = string.Empty;
		string genderData = string.Empty;
		if(OwnsGame)
			genderData = "1";
		else
			genderData = "0";
		// Each time total is divided by 3600 and formatted with two decimals under the invariant
		// culture, so the decimal separator is a period on every device locale.
		myData = "A"
		    + Gender + Age.ToString() + "," + genderData + "," +
			(TimePlayed/3600).ToString("F2", CultureInfo.InvariantCulture) + "," +
			(OnlineTimePlayed/3600).ToString("F2", CultureInfo.InvariantCulture) + "," +
			(EditorTimePlayed/3600).ToString("F2", CultureInfo.InvariantCulture) + ",";
	    
		int counter = 0;
		for(counter = 0; counter < 20; counter ++)
		{
			// Star values are appended with no separator between levels, and negative values are
			// written as 0. The commas between blocks separate the three chapters.
			if(Chapter1Stars[counter] >= 0)
				myData += Chapter1Stars[counter];
			else
				myData += 0;
		}
		myData = myData + "," ;
		counter = 0;
		for(counter = 0; counter < 20; counter ++)
		{
			if(Chapter2Stars[counter] >= 0)
				myData += Chapter2Stars[counter];
			else
				myData += 0;
		}
		myData = myData + "," ;
		counter = 0;
		for(counter = 0; counter < 20; counter ++)
		{
			if(Chapter3Stars[counter] >= 0)
				myData += Chapter3Stars[counter];
			else
				myData += 0;
		}
		StartCoroutine(((DatabaseManager) transform.gameObject.GetComponent(typeof(DatabaseManager))).submitData(id.ToString(), myData, Name));
	}
	
	/// <summary>
	/// Counts items by enumerating the argument. A non-enumerable argument fails the cast, and null
	/// passes the cast but throws in foreach.
	/// </summary>
	public virtual int listCount(object myList)
	{
		int counter = 0;
		foreach ( object current in (IEnumerable)myList) 
			counter++;
		return counter;
	}
	
	/// <summary>
	/// Appends the eleven chapter-one pieces without clearing first, so calling it twice leaves
	/// duplicates. Labels come from languageDictionary, and the second argument is the Resources
	/// prefab name that PressButton loads.
	/// </summary>
	public virtual void  populateList()
	{
		ObjButtonClass myWall = new ObjButtonClass(languageDictionary["Wall"], "Block", Tile_Wall);
		ObjButtonClass myWater = new ObjButtonClass(languageDictionary["Water"], "Water", Tile_WaterDrop);
		ObjButtonClass myStar = new ObjButtonClass(languageDictionary["Star"], "Star", Tile_Star);
		ObjButtonClass myEnd = new ObjButtonClass(languageDictionary["End Drain"], "End", Tile_EndDrain);
		ObjButtonClass myPit = new ObjButtonClass(languageDictionary["Pit"], "Pit", Tile_Pit);
		ObjButtonClass myFire = new ObjButtonClass(languageDictionary["Fire"], "Fire", Tile_Fire);
		ObjButtonClass myIce = new ObjButtonClass(languageDictionary["Ice"], "Ice", Tile_Ice);
		ObjButtonClass myWaterButton = new ObjButtonClass(languageDictionary["Blue Button"] + " + " + languageDictionary["Gate"], "WaterWallButton", Tile_BlueButton);
		ObjButtonClass myWaterWall = new ObjButtonClass(languageDictionary["Blue Gate"], "WaterWall", Tile_BlueGate);
		ObjButtonClass myGasButton = new ObjButtonClass(languageDictionary["Green Button"] + " + " + languageDictionary["Gate"], "GasWallButton", Tile_GreenButton);
		ObjButtonClass myGasWall = new ObjButtonClass(languageDictionary["Green Gate"], "GasWall", Tile_GreenGates);
		
		ObjectList.Add(myWater);
		ObjectList.Add(myStar);
		ObjectList.Add(myWall);
		ObjectList.Add(myEnd);
		ObjectList.Add(myPit);
		ObjectList.Add(myFire);
		ObjectList.Add(myIce);
		ObjectList.Add(myWaterButton);
		ObjectList.Add(myWaterWall);
		ObjectList.Add(myGasButton);
		ObjectList.Add(myGasWall);
	}
	
	/// <summary>
	/// Rebuilds ObjectList for the chapter whose pieces the editor is showing. Any chapter other
	/// than 1, 2 or 3 leaves the list empty.
	/// </summary>
	public virtual void  ChangeListToChapter(int chapter)
	{
		ObjectList.Clear();
		switch(chapter){
				case 1:
					ObjButtonClass myWall = new ObjButtonClass(languageDictionary["Wall"], "Block", Tile_Wall);
					ObjButtonClass myWater = new ObjButtonClass(languageDictionary["Water"], "Water", Tile_WaterDrop);
					ObjButtonClass myStar = new ObjButtonClass(languageDictionary["Star"], "Star", Tile_Star);
					ObjButtonClass myEnd = new ObjButtonClass(languageDictionary["End Drain"], "End", Tile_EndDrain);
					ObjButtonClass myPit = new ObjButtonClass(languageDictionary["Pit"], "Pit", Tile_Pit);
					ObjButtonClass myFire = new ObjButtonClass(languageDictionary["Fire"], "Fire", Tile_Fire);
					ObjButtonClass myIce = new ObjButtonClass(languageDictionary["Ice"], "Ice", Tile_Ice);
					ObjButtonClass myWaterButton = new ObjButtonClass(languageDictionary["Blue Button"] + " + " + languageDictionary["Gate"], "WaterWallButton", Tile_BlueButton);
					ObjButtonClass myWaterWall = new ObjButtonClass(languageDictionary["Blue Gate"], "WaterWall", Tile_BlueGate);
					ObjButtonClass myGasButton = new ObjButtonClass(languageDictionary["Green Button"] + " + " + languageDictionary["Gate"], "GasWallButton", Tile_GreenButton);
					ObjButtonClass myGasWall = new ObjButtonClass(languageDictionary["Green Gate"], "GasWall", Tile_GreenGates);
					// Caps placement by hiding pieces once their limit is reached: water
					// disappears after one is placed and stars after three. PressButton raises
					// these counts and then calls this method again.
					if(levelEditorInst.WaterCount < 1)
						ObjectList.Add(myWater);
					if(levelEditorInst.StarCount < 3)
						ObjectList.Add(myStar);					
					ObjectList.Add(myWall);
					ObjectList.Add(myEnd);
					ObjectList.Add(myPit);
					ObjectList.Add(myFire);
					ObjectList.Add(myIce);
					// The gate is listed before its button here, which is the reverse of
					// populateList, so a given row can hold a different piece depending on which
					// method filled the list.
					ObjectList.Add(myWaterWall);
					ObjectList.Add(myWaterButton);
					ObjectList.Add(myGasWall);
					ObjectList.Add(myGasButton);
					break;
				case 2:
					ObjButtonClass myElevator = new ObjButtonClass(languageDictionary["Elevator"], "Elevator", Tile_Elevator);
					ObjButtonClass myPipe = new ObjButtonClass(languageDictionary["Pipe"], "Pipe", Tile_Pipe);
					ObjButtonClass my2Rotator = new ObjButtonClass(languageDictionary["2-Way Spinner"], "Rotator2", Tile_Rotator2);
					ObjButtonClass my4Rotator = new ObjButtonClass(languageDictionary["4-Way Spinner"], "Rotator4", Tile_Rotator4);
					
					ObjectList.Add(myElevator);
					ObjectList.Add(myPipe);
					ObjectList.Add(my2Rotator);
					ObjectList.Add(my4Rotator);
					break;
				case 3:
					ObjButtonClass myBlueIceBlock = new ObjButtonClass(languageDictionary["Blue Ice Block"], "BlueIceBlock", Tile_BlueIceBlock);
					ObjButtonClass myGreenIceBlock = new ObjButtonClass(languageDictionary["Green Ice Block"], "GreenIceBlock", Tile_GreenIceBlock);
					ObjButtonClass myBlockPit = new ObjButtonClass(languageDictionary["Block Pit"], "BlockPit", Tile_BlockPit);
					ObjButtonClass myGum = new ObjButtonClass(languageDictionary["Gum"], "Gum", Tile_Gum);
					
					ObjectList.Add(myBlueIceBlock);
					ObjectList.Add(myGreenIceBlock);
					ObjectList.Add(myBlockPit);
					ObjectList.Add(myGum);
					break;
				
		}
	}
	
	/// <summary>
	/// Handles a tap on the editor palette. It scales screen coordinates to the reference
	/// resolution, picks the ObjectList row under the tap and spawns that prefab where a camera ray
	/// hits. It then sets levelEditorInst.Target1 and Target2 to the new objects. Whether or not
	/// anything is placed, it refreshes shaders and the palette.
	/// </summary>
	public virtual void  PressButton(float PosY, float PosX)
	{
		GameObject obj = null;
		GameObject pair = null;
		GameObject structure;
		
		// Converts the tap from actual screen pixels (height and width) to the
		// optimalHeight/optimalWidth layout, so the palette bounds below work at any resolution.
		float TapHeight = PosY/height*optimalHeight;
		float TapWidth = PosX/width*optimalWidth;
		if(TapWidth < 358 && TapHeight > 50 && TapHeight < 635)
		{
			// Screen Y starts at the bottom, so optimalHeight - TapHeight is the distance from the
			// top. Rows are 55 units tall and start 153 units down. For example, a tap 153 + 60
			// units from the top gives floor(60/55) = 1, which is the second entry.
			float ObjNum = Mathf.Floor((optimalHeight - TapHeight - 153)/55);
			
			if(!(listCount(ObjectList) <= ObjNum)){
				ActiveButton = ObjectList[(int)ObjNum].ButtonLabel;
				Ray ray = Camera.main.ScreenPointToRay (new Vector3(PosX, PosY, 0));
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast (ray, out hit)) 
				{
					// Every placed piece is parented under a single root named "structure", so the
					// root is created from its prefab the first time it is needed.
					if(GameObject.Find("structure") == null)
					{
				        structure = (GameObject)Instantiate(UnityEngine.Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
						structure.name = "structure";
					}
					// Elevators and pipes come as two linked ends. They share a container named
					// "<prefab>Pair", and both ends are parented to it.
					if(ObjectList[(int)ObjNum].PrefabName == "Elevator" || ObjectList[(int)ObjNum].PrefabName == "Pipe")
					{
						pair = (GameObject)Instantiate(UnityEngine.Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
						pair.name = ObjectList[(int)ObjNum].PrefabName + "Pair";
						if(GameObject.Find("structure") == null)
						{
					        structure = (GameObject)Instantiate(UnityEngine.Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
							structure.name = "structure";
						}
						pair.transform.parent = GameObject.Find("structure").transform;
						if(ObjectList[(int)ObjNum].PrefabName == "Elevator"){
							levelEditorInst.Target1 = obj;
							obj = (GameObject)Instantiate(UnityEngine.Resources.Load(ObjectList[(int)ObjNum].PrefabName), new Vector3(hit.point.x, hit.point.y, 0), Quaternion.Euler(0, 0, 0));
							obj.name = "StartLoc";
							obj.transform.parent = pair.transform;
							levelEditorInst.Target1 = obj;
						}
						else{
							obj = (GameObject)Instantiate(UnityEngine.Resources.Load("PipeStart"), new Vector3(hit.point.x, hit.point.y, 0), Quaternion.Euler(0, 0, 0));
							obj.name = "PipeStart";
							obj.transform.parent = pair.transform;
							levelEditorInst.Target1 = obj;
							((BoxCollider) obj.transform.Find("PipeStart").GetComponent(typeof(BoxCollider))).isTrigger = false;
						}
					}
					else{
						// Water, Star and End placements raise the counters that
						// ChangeListToChapter checks.
						obj = (GameObject)Instantiate(UnityEngine.Resources.Load(ObjectList[(int)ObjNum].PrefabName), new Vector3(hit.point.x, hit.point.y, 0), Quaternion.Euler(0, 0, 0));
						if(ObjectList[(int)ObjNum].PrefabName == "Water")
							levelEditorInst.WaterCount++;
						else if(ObjectList[(int)ObjNum].PrefabName == "Star")
							levelEditorInst.StarCount++;
						else if(ObjectList[(int)ObjNum].PrefabName == "End")
							levelEditorInst.EndCount++;
						obj.name = ObjectList[(int)ObjNum].PrefabName;
						levelEditorInst.Target1 = obj;
						obj.transform.parent = GameObject.Find("structure").transform;
						if(obj.name == "WaterWallButton" || obj.name == "GasWallButton")
							((BoxCollider) obj.transform.Find("Button").GetComponent(typeof(BoxCollider))).isTrigger = false;
						// Button-and-gate prefabs are moved to the origin as a whole. Their Button
						// child becomes Target1 and their gate child becomes Target2, so the
						// editor moves each part on its own.
						if(ObjectList[(int)ObjNum].PrefabName == "WaterWallButton"){
							obj.transform.position = Vector3.zero;
							levelEditorInst.Target1 = obj.transform.Find("Button").transform.gameObject;
							levelEditorInst.Target2 = obj.transform.Find("WaterWall").transform.gameObject;
						}
						else if(ObjectList[(int)ObjNum].PrefabName == "GasWallButton"){
							obj.transform.position = Vector3.zero;
							levelEditorInst.Target1 = obj.transform.Find("Button").transform.gameObject;
							levelEditorInst.Target2 = obj.transform.Find("GasWall").transform.gameObject;
						}
					}
					
					// Turns off the placed object's own scripts (not its children's) so it stays
					// passive while in the editor.
					foreach (MonoBehaviour monoBeh in obj.GetComponents(typeof(MonoBehaviour)))
						monoBeh.enabled = false;
					
					// Water's grandchildren have every rigidbody constraint frozen, so the drops
					// stay where they are placed. Other pieces have their direct children moved to
					// layer 0.
					if(obj.name == "Water"){
						foreach(Transform child in obj.transform){
							foreach (Transform child1 in child.transform){
								((Rigidbody) child1.GetComponent(typeof(Rigidbody))).constraints = RigidbodyConstraints.FreezeAll;
							}
						}
					}
					else{
						foreach (Transform child in obj.transform){
							child.gameObject.layer = 0;
						}
					}
					
					// These colliders are switched from trigger to solid while the piece sits in
					// the editor.
					if(obj.name == "Pit" || obj.name == "End" || obj.name == "Fire" || obj.name == "Ice")
						((BoxCollider) obj.transform.Find(obj.name).GetComponent(typeof(BoxCollider))).isTrigger = false;
					else if(obj.name == "BlockPit")
						((BoxCollider) obj.transform.GetComponent(typeof(BoxCollider))).isTrigger = false;
					
					// Creates the second end of a pair 5 units right and 5 units up from the hit
					// point, then makes it Target2. For an elevator it also fills the speed field
					// from mvmntTime and the separation field from twice the Top object's local Y,
					// both formatted to two decimals.
					if(obj.name == "StartLoc"){
						obj = (GameObject)Instantiate(UnityEngine.Resources.Load(ObjectList[(int)ObjNum].PrefabName), new Vector3(hit.point.x + 5, hit.point.y + 5, 0), Quaternion.Euler(0, 0, 0));
						obj.name = "EndLoc";
						levelEditorInst.Target2 = obj;
						foreach (MonoBehaviour monoBeh in obj.GetComponents(typeof(MonoBehaviour)))
							monoBeh.enabled = false;
						obj.transform.parent = pair.transform;
						levelEditorInst.ElevatorSpeedString = ((Elevator) obj.transform.GetComponent(typeof(Elevator))).mvmntTime.ToString("n2");
						levelEditorInst.StringSeparation = (2*Mathf.Abs(GameObject.Find("Top").transform.localPosition.y)).ToString("n2");
					}
					else if(obj.name == "PipeStart"){
						obj = (GameObject)Instantiate(UnityEngine.Resources.Load("PipeEnd"), new Vector3(hit.point.x + 5, hit.point.y + 5, 0), Quaternion.Euler(0, 0, 0));
						obj.name = "PipeEnd";
						levelEditorInst.Target2 = obj;
						foreach (MonoBehaviour monoBeh in obj.GetComponents(typeof(MonoBehaviour)))
							monoBeh.enabled = false;
						obj.transform.parent = pair.transform;
						((BoxCollider) obj.transform.Find("PipeEnd").GetComponent(typeof(BoxCollider))).isTrigger = false;
					}
				}
			}
		}
	    levelEditorInst.UpdateShaders();
	// Runs on every call, so a piece that has just reached its limit drops out of the palette
	// right away.
	ChangeListToChapter(ShowingChapterObjects);
	}
	
	/// <summary>
	/// Walks MyCreated_0_Name, MyCreated_1_Name and so on until the first missing index, skipping
	/// empty names. ID and size are read from keys built from the level name, not the index. IDs
	/// other than -1 are collected and sent to getScores.
	/// </summary>
	public virtual void  loadCreatedLevels()
	{
		myCreatedLevelList.Clear();
		string levelIDString = string.Empty;
		int x = 0;
		LevelClass lclass = new LevelClass(0, "Temp Name","Temp Author",0 , 0, 0, 0, 0);
		while(UnityEngine.PlayerPrefs.HasKey("MyCreated_"+ x + "_Name")){
			if(UnityEngine.PlayerPrefs.GetString("MyCreated_"+ x + "_Name") != string.Empty){
				string createdName = UnityEngine.PlayerPrefs.GetString("MyCreated_"+ x + "_Name");
				lclass.LevelName = createdName;
				lclass.Author = Name;
				lclass.LevelID = UnityEngine.PlayerPrefs.GetInt("MyCreated_" + createdName + "_ID");
				lclass.numElements = UnityEngine.PlayerPrefs.GetInt("MyCreated_" + createdName + "_Size");
				lclass.Rating = 0;
				if(lclass.LevelID != -1)
					levelIDString += lclass.LevelID + ",";
				myCreatedLevelList.Add(lclass);
			}
			x += 1;
		}
		if(levelIDString.Length > 0)
		{
			// Drops the trailing comma. For example, IDs 4 and 9 build "4,9," and this leaves
			// "4,9". The request is only sent if at least one ID was collected.
			levelIDString = levelIDString.Substring(0, levelIDString.Length-1);
			StartCoroutine(((DatabaseManager) transform.gameObject.GetComponent(typeof(DatabaseManager))).getScores(levelIDString));
		}
	}
	
	/// <summary>
	/// Reads MyPlayed_&lt;index&gt;_Name entries until the first missing index, then copies them
	/// into myPlayedLevelList in reverse, so the highest stored index comes first. The per-level
	/// keys use lowercase "_size" and "_stars" but capitalized "_Birth".
	/// </summary>
	public virtual void  loadPlayedLevels()
	{
		myPlayedLevelList.Clear();
		LevelClass lclass = new LevelClass(0, "Temp Name", "Temp Author", 0, 0, 0, 0, 0);
		int x = 0;
		while(UnityEngine.PlayerPrefs.HasKey("MyPlayed_" + x + "_Name")){
			// Writes to the class field LevelName, so after the loop it holds the name of the last
			// entry read.
			LevelName = UnityEngine.PlayerPrefs.GetString("MyPlayed_" + x + "_Name");
			lclass.LevelName = LevelName;
			lclass.Author = "Temp Name";
			lclass.LevelID = UnityEngine.PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_ID");
			lclass.numElements = UnityEngine.PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_size");
			lclass.numStars= UnityEngine.PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_stars");
			lclass.vote = UnityEngine.PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_vote");
			lclass.Birth = UnityEngine.PlayerPrefs.GetInt("MyPlayed_" + LevelName + "_Birth");
			TemporaryLevelList.Add(lclass);
			
			x += 1;
		}
		x = listCount(TemporaryLevelList) - 1;
		while(x >= 0)
		{
			myPlayedLevelList.Add(TemporaryLevelList[x]);
			x--;
		}
		// The staging list is emptied so the next call starts from nothing.
		TemporaryLevelList.Clear();
	}
}
