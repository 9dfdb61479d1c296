using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class GUIManager : MonoBehaviour
{
	/// <summary>
	/// Loads in the stored data for the level according to how the editor saved it.
	/// </summary>
	/// <param name='LevelName'>
	/// Level name of the level stored in playerprefs
	/// </param>
	public virtual void loadEditorData(String LevelName)
	{
		// Locate and destory the 'structure' game object for this level if it already exists.
		UnityEngine.Object.Destroy(GameObject.Find("structure"));
		// Instantiate a new 'structure' object that all loaded in objects will be children of.
		GameObject structureInst = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.identity);
		// Destroy takes effect at the end of the frame, so until then the old and new objects both
		// answer to "structure".
		structureInst.name = "structure";
		
		// Various utility variables used to load the level
		String currentPrefab = null;
		float posX = 0;
		float posY = 0;
		float angle = 0;
		float width = 0;
		float height = 0;
		int RotationSpeed = 0;
		int Direction = 0;
		GameObject SpawnObject;
		GameObject ElevatorPair = null;
		GameObject PipePair = null;
		
		// Used to set changes required for final level, mostly just water levels. Incremeents the dedicated counters by 1 each time a proper Water, Star or End object is loaded
		levelEditorInst.WaterCount = 0;
		levelEditorInst.StarCount = 0;
		levelEditorInst.EndCount = 0;
		
		// Load each stored object of the level by its index
		for (int i = 0; i < PlayerPrefs.GetInt ( ( "MyCreated_" + LevelName ) + "_Size" ); ++i)
		{
			// Parse data using lots of splits to retrieve the type of item, positions, angle and scale.
			String[] fullString = PlayerPrefs.GetString ( ( "MyCreated_" + LevelName ) + "_" + i ).Split(";"[0]);
			
			// Record i lives under "MyCreated_<name>_<i>" and the count under
			// "MyCreated_<name>_Size". Layout is "prefab;x,y;angle;w,h" plus type-specific fields;
			// fields 0 to 3 must exist in every record.
			currentPrefab = fullString[0];
			
			String[] posString = fullString[1].Split(","[0]);
			posX = UnityBuiltins.parseFloat(posString[0]);
			posY = UnityBuiltins.parseFloat(posString[1]);
			
			angle = UnityBuiltins.parseFloat(fullString[2]);
			
			// Fire and Ice append boundsHeight and boundsOffset as the third and fourth scale
			// values.
			String[] scaleString = fullString[3].Split(","[0]);
			width = UnityBuiltins.parseFloat(scaleString[0]);
			height = UnityBuiltins.parseFloat(scaleString[1]);
			
			// Counts the Water, Star and End objects in the level.
			if (currentPrefab == "Water")
				levelEditorInst.WaterCount++;
			else if (currentPrefab == "Star")
				levelEditorInst.StarCount++;
			else if (currentPrefab == "End")
				levelEditorInst.EndCount++;
			
			// This load section checks which type of object it is, then loads it in and sets the needed variables.
			if (currentPrefab == "Rotator4" || currentPrefab == "Rotator2")
			{
				// Spinner speed and direction are fields 4 and 5, truncated toward zero.
				RotationSpeed = (int)UnityBuiltins.parseFloat(fullString[4]);
				Direction = (int)UnityBuiltins.parseFloat(fullString[5]);
				
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				((Rotation)SpawnObject.transform.FindChild ("Spinner").GetComponent ( typeof(Rotation) )).RotationSpeed = RotationSpeed;
				((Rotation)SpawnObject.transform.FindChild ("Spinner").GetComponent ( typeof(Rotation) )).Direction = Direction;
				
				SpawnObject.transform.localScale = new Vector3(width, height, 1);
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
			}
			else if (currentPrefab == "Star")
			{
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));

				// Gives the star a random rotation on the Y axis
				int randomY = UnityEngine.Random.Range(0, 360);
				Vector3 SetRandomY;
				SetRandomY = SpawnObject.transform.eulerAngles; 
				SetRandomY.y = randomY; SpawnObject.transform.eulerAngles = SetRandomY;
				
				int Zrotate = -90;
				Vector3 CorrectRotate;
				CorrectRotate = SpawnObject.transform.eulerAngles; 
				CorrectRotate.z = Zrotate; SpawnObject.transform.eulerAngles = CorrectRotate;
				
				// Stars ignore the stored width and height and always use scale 30.
				SpawnObject.transform.localScale = new Vector3 ( 30, 30, 30);
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				// Gets all the children of the Star game object, ignoring the parent object itself, and changes their physics layer to the default
				foreach (Transform item in SpawnObject.transform)
				{
			    	// Only direct children move to the default layer.
			    	item.gameObject.layer = 0;
				}
					
				transform.eulerAngles = new Vector3(0,0,0);
				
				// Disables any attached scripts, which aren't needed
				foreach (MonoBehaviour script in SpawnObject.GetComponents<MonoBehaviour>()) {
			        script.enabled = false;
			    }
				
				SpawnObject.transform.eulerAngles = new Vector3(0,0,0);
			}
			else if (currentPrefab == "Fire")
			{
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				SpawnObject.transform.localScale = new Vector3(width, height, 1);
				
				// These are the extra scale values 2 and 3, so Fire records need four scale
				// numbers.
				float boundsHeight = UnityBuiltins.parseFloat(scaleString[2]);
				float boundsOffset = UnityBuiltins.parseFloat(scaleString[3]);
				
				// Edits the bounds and particle speed to match the stored length and offset
				((BoxCollider)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
				Vector3 boundsSize = ((BoxCollider)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BoxCollider) )).size;
				boundsSize.y = boundsHeight;
				((BoxCollider)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BoxCollider) )).size = boundsSize;
				Vector3 boundsCenter = ((BoxCollider)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BoxCollider) )).center;
				boundsCenter.y = boundsOffset;
				((BoxCollider)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BoxCollider) )).center = boundsCenter;
				
				Vector3 emitVelocity = ((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).localVelocity;
				// With energy 2 the particles cover about boundsHeight before expiring, ignoring
				// other forces: height 10 gives speed 5 for 2 s.
				emitVelocity.y = boundsHeight/2;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).localVelocity = emitVelocity;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).minEnergy = 2;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).maxEnergy = 2;
				
				// The emission rate below is written after ConstructFire(), so it is the last
				// value left on the emitter: width 35 and height 10 give 35/35 * 10 * 1.8 = 18 per
				// second.
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				// ConstructFire() will build the mesh needed to construct the fire particle background in game
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BuildFireMesh) )).setLength = 5;
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BuildFireMesh) )).emitPerUnit = 150;
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(BuildFireMesh) )).ConstructFire();
				
				// Allows the emission frequency to be greater or less to represent the width of the fire
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).maxEmission = (width / 35) * boundsHeight * 1.8f;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Fire" ).GetComponent( typeof(ParticleEmitter) )).minEmission = (width / 35) * boundsHeight * 1.8f;
				
				// Disables any attached scripts, which aren't needed
				foreach (MonoBehaviour script in SpawnObject.transform.FindChild ( "Fire" ).GetComponents<MonoBehaviour>()) {
			        // Only scripts on the "Fire" child are disabled; scripts on the root keep
			        // running.
			        script.enabled = false;
			    }
			}
			else if (currentPrefab == "Ice")
			{
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				SpawnObject.transform.localScale = new Vector3(width, height, 1);
				
				// Ice uses the same record layout and setup as Fire, with the child named "Ice".
				float boundsHeight = UnityBuiltins.parseFloat(scaleString[2]);
				float boundsOffset = UnityBuiltins.parseFloat(scaleString[3]);
				
				// Edits the bounds and particle speed to match the stored length and offset
				((BoxCollider)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
				Vector3 boundsSize = ((BoxCollider)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BoxCollider) )).size;
				boundsSize.y = boundsHeight;
				((BoxCollider)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BoxCollider) )).size = boundsSize;
				Vector3 boundsCenter = ((BoxCollider)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BoxCollider) )).center;
				boundsCenter.y = boundsOffset;
				((BoxCollider)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BoxCollider) )).center = boundsCenter;
				
				Vector3 emitVelocity = ((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).localVelocity;
				emitVelocity.y = boundsHeight/2;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).localVelocity = emitVelocity;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).minEnergy = 2;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).maxEnergy = 2;
				
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				// ConstructFire() will build the mesh needed to construct the fire particle background in game
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BuildFireMesh) )).setLength = 5;
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BuildFireMesh) )).emitPerUnit = 150;
				((BuildFireMesh)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(BuildFireMesh) )).ConstructFire();
				
				// Allows the emission frequency to be greater or less to represent the width of the fire
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).maxEmission = (width / 35) * boundsHeight * 1.8f;
				((ParticleEmitter)SpawnObject.transform.FindChild ( "Ice" ).GetComponent( typeof(ParticleEmitter) )).minEmission = (width / 35) * boundsHeight * 1.8f;
				
				// Disables any attached scripts, which aren't needed
				foreach (MonoBehaviour script in SpawnObject.transform.FindChild ( "Ice" ).GetComponents<MonoBehaviour>()) {
			        script.enabled = false;
			    }
			}
			else if (currentPrefab == "Objective")
			{
				((gameController)GameObject.Find ("gameController").GetComponent(typeof(gameController))).Objective = (int)posX;
			}
			else if (currentPrefab == "Elevator")
			{
				// Field 4 is "endX,endY,time,height"; height is index 3 although it is read first.
				String[] objectiveString = fullString[4].Split(","[0]);
				float elevatorHeight = UnityBuiltins.parseFloat(objectiveString[3]);
				float objectiveX = UnityBuiltins.parseFloat(objectiveString[0]);
				float objectiveY = UnityBuiltins.parseFloat(objectiveString[1]);
				float movementTime = UnityBuiltins.parseFloat(objectiveString[2]);
				
				// Creates a game object that the elevator pair will sit as a child within. used to keep layout clean.
				ElevatorPair = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.Euler ( new Vector3(0, 0, 0)));
				// Each elevator gets its own "ElevatorPair" holder under structure, built from the
				// structure prefab.
				ElevatorPair.name = "ElevatorPair";
				ElevatorPair.transform.parent = structureInst.transform;
				
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				// StartLoc and EndLoc are the same names PressButton gives the two ends.
				SpawnObject.name = "StartLoc";
				foreach (MonoBehaviour script in SpawnObject.GetComponents<MonoBehaviour>()) {
			        script.enabled = false;
			    }
				
				SpawnObject.transform.parent = ElevatorPair.transform;
				
				((Elevator)SpawnObject.GetComponent ( typeof(Elevator) )).EndLoc = new Vector3(objectiveX, objectiveY, 0);
				((Elevator)SpawnObject.GetComponent ( typeof(Elevator) )).StartLoc = new Vector3(posX, posY, 0);
				((Elevator)SpawnObject.GetComponent ( typeof(Elevator) )).mvmntTime = movementTime;
				
				// Only the StartLoc copy is given both end points; the EndLoc copy below gets only
				// the movement time.
				SpawnObject.transform.FindChild("Bottom").localScale = new Vector3(width, height, 1);
				SpawnObject.transform.FindChild("Top").localScale = new Vector3(width, height, 1);
				
				// Sets the heights of the end of each side of the elevator to the correct place so alignment is right 
				Vector3 SetY;
				SetY = SpawnObject.transform.FindChild("Top").transform.localPosition; 
				// Top and Bottom sit at ±height/2, so they end up height apart: 4 gives +2 and -2.
				// PressButton reads the gap back as 2×|Top.y|.
				SetY.y = elevatorHeight/2; SpawnObject.transform.FindChild("Top").transform.localPosition = SetY;
				
				Vector3 SetY2;
				SetY2 = SpawnObject.transform.FindChild("Bottom").transform.localPosition; 
				SetY2.y = -elevatorHeight/2; SpawnObject.transform.FindChild("Bottom").transform.localPosition = SetY2;
				
				// Creates a second part of the elevator
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(objectiveX, objectiveY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				// The second copy sits at the stored end point with the same angle.
				SpawnObject.name = "EndLoc";
				foreach (MonoBehaviour script in SpawnObject.GetComponents<MonoBehaviour>()) {
			        script.enabled = false;
			    }
				
				SpawnObject.transform.parent = ElevatorPair.transform;
				
				((Elevator)SpawnObject.GetComponent ( typeof(Elevator) )).mvmntTime = movementTime;
				
				SpawnObject.transform.FindChild("Bottom").localScale = new Vector3(width, height, 1);
				SpawnObject.transform.FindChild("Top").localScale = new Vector3(width, height, 1);
				
				// Sets the heights of the end of each side of the elevator to the correct place so alignment is right 
				Vector3 SetY3;
				SetY3 = SpawnObject.transform.FindChild("Top").transform.localPosition; 
				SetY3.y = elevatorHeight/2; SpawnObject.transform.FindChild("Top").transform.localPosition = SetY3;
				
				Vector3 SetY4;
				SetY4 = SpawnObject.transform.FindChild("Bottom").transform.localPosition; 
				SetY4.y = -elevatorHeight/2; SpawnObject.transform.FindChild("Bottom").transform.localPosition = SetY4;
			}
			else if (currentPrefab == "GasWallButton")
			{
				// The wall-button root stays at the origin; its wall and Button children are
				// placed one by one in world space.
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(0, 0, 0), Quaternion.Euler ( new Vector3(0, 0, angle)));
				
				SpawnObject.transform.Find("GasWall").transform.position = new Vector3(posX, posY, 0);
				SpawnObject.transform.Find("GasWall").transform.rotation = Quaternion.Euler ( new Vector3(0, 0, angle));
				SpawnObject.transform.Find("GasWall").transform.localScale = new Vector3(width, height, 1);
				
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				// Fields 4 to 7 describe the button the way fields 0 to 3 describe the wall. Field
				// 4 is read, but the button is the prefab's own child.
				currentPrefab = fullString[4];
				String[] objectivePos = fullString[5].Split(","[0]);
				posX = UnityBuiltins.parseFloat(objectivePos[0]);
				posY = UnityBuiltins.parseFloat(objectivePos[1]);
				
				angle = UnityBuiltins.parseFloat(fullString[6]);
				
				String[] objScales = fullString[7].Split(","[0]);
				width = UnityBuiltins.parseFloat(objScales[0]);
				height = UnityBuiltins.parseFloat(objScales[1]);
				
				// The button sits at z = 1, one unit off the wall's plane.
				SpawnObject.transform.Find("Button").transform.position = new Vector3(posX, posY, 1);
				SpawnObject.transform.Find("Button").transform.rotation = Quaternion.Euler ( new Vector3(0, 0, angle));
				SpawnObject.transform.Find("Button").transform.localScale = new Vector3(width, height, 1);
				SpawnObject.transform.Find("Button").transform.gameObject.layer = 0;
				((BoxCollider)SpawnObject.transform.FindChild ( "Button" ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
			}
			else if (currentPrefab == "WaterWallButton")
			{
				// WaterWallButton follows the same record layout as GasWallButton.
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(0, 0, 0), Quaternion.Euler ( new Vector3(0, 0, angle)));
				
				SpawnObject.transform.Find("WaterWall").transform.position = new Vector3(posX, posY, 0);
				SpawnObject.transform.Find("WaterWall").transform.rotation = Quaternion.Euler ( new Vector3(0, 0, angle));
				SpawnObject.transform.Find("WaterWall").transform.localScale = new Vector3(width, height, 1);
				
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				currentPrefab = fullString[4];
				String[] objectivePos = fullString[5].Split(","[0]);
				posX = UnityBuiltins.parseFloat(objectivePos[0]);
				posY = UnityBuiltins.parseFloat(objectivePos[1]);
				
				angle = UnityBuiltins.parseFloat(fullString[6]);
				
				String[] objScales = fullString[7].Split(","[0]);
				width = UnityBuiltins.parseFloat(objScales[0]);
				height = UnityBuiltins.parseFloat(objScales[1]);
				
				SpawnObject.transform.FindChild("Button").transform.position = new Vector3(posX, posY, 1);
				SpawnObject.transform.FindChild("Button").transform.rotation = Quaternion.Euler ( new Vector3(0, 0, angle));
				SpawnObject.transform.FindChild("Button").transform.localScale = new Vector3(width, height, 1);
				SpawnObject.transform.FindChild("Button").transform.gameObject.layer = 0;
				((BoxCollider)SpawnObject.transform.FindChild ( "Button" ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
			}
			else if (currentPrefab == "PipeStart")
			{
				// Both pipe ends are grouped under their own "PipePair" holder.
				PipePair = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load("structure"), new Vector3(0, 0, 0), Quaternion.Euler ( new Vector3(0, 0, 0)));
				PipePair.name = "PipePair";
				PipePair.transform.parent = structureInst.transform;
				
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load (currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				MonoBehaviour.print(width + " " + height);
				SpawnObject.transform.localScale = new Vector3(width, height, 1);
				SpawnObject.name = currentPrefab;
				((BoxCollider)SpawnObject.transform.FindChild(currentPrefab).GetComponent( typeof(BoxCollider) )).isTrigger = false;
				SpawnObject.transform.parent = PipePair.transform;
				
				// Disables any attached scripts, which aren't needed
				foreach (MonoBehaviour script in SpawnObject.transform.Find ( "PipeStart" ).transform.GetComponents<MonoBehaviour>()) {
			        script.enabled = false;
			    }
				
				// Fields 4 to 7 give the exit: field 4 names the prefab to load, which must have a
				// child "PipeEnd".
				currentPrefab = fullString[4];
				String[] objectivePos = fullString[5].Split(","[0]);
				posX = UnityBuiltins.parseFloat(objectivePos[0]);
				posY = UnityBuiltins.parseFloat(objectivePos[1]);
				
				angle = UnityBuiltins.parseFloat(fullString[6]);
				
				String[] objScales = fullString[7].Split(","[0]);
				width = UnityBuiltins.parseFloat(objScales[0]);
				height = UnityBuiltins.parseFloat(objScales[1]);
				
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(fullString[4]), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				SpawnObject.transform.localScale = new Vector3(width, height, 1);
				SpawnObject.name = fullString[4];
				((BoxCollider)SpawnObject.transform.FindChild ( "PipeEnd" ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
				SpawnObject.transform.parent = PipePair.transform;
			}
			else
			{
				// Basic object that needs no extra input, and is just the name, transform, bounds etc.
				SpawnObject = (GameObject)UnityEngine.Object.Instantiate ( Resources.Load(currentPrefab), new Vector3(posX, posY, 0), Quaternion.Euler ( new Vector3(0,0,angle)));
				
				// BlockPit is shifted one unit along z.
				if (currentPrefab == "BlockPit")
				{
					Vector3 raisedPos = SpawnObject.transform.position;
					raisedPos.z = SpawnObject.transform.position.z + 1;
					SpawnObject.transform.position = raisedPos;
				}
				else if (currentPrefab == "Pit" || currentPrefab == "End")
				{
					((BoxCollider)SpawnObject.transform.FindChild ( currentPrefab ).GetComponent( typeof(BoxCollider) )).isTrigger = false;
				}
				
				// Walls are 1.5 deep; every other basic object is 1.
				if (currentPrefab == "Block")
					SpawnObject.transform.localScale = new Vector3(width, height, 1.5f);
				else
					SpawnObject.transform.localScale = new Vector3(width, height, 1);
				
				SpawnObject.name = currentPrefab;
				SpawnObject.transform.parent = structureInst.transform;
				
				// Ice blocks keep their scripts off.
				if (currentPrefab == "BlueIceBlock" || currentPrefab == "GreenIceBlock")
				{
					// Disables any attached scripts, which aren't needed
					foreach (MonoBehaviour script in SpawnObject.GetComponents<MonoBehaviour>()) {
						script.enabled = false;
				    }
				}
				
				// Every grandchild of Water must carry a Rigidbody for this freeze.
				if (SpawnObject.name == "Water")
				{
					// Water is special and needs the Rigidbodies of its grandchildren fully frozen
					foreach (Transform item in SpawnObject.transform)
					{
						foreach(Transform perChild in item.transform)
						{
							((Rigidbody)perChild.GetComponent ( typeof(Rigidbody) )).constraints = RigidbodyConstraints.FreezeAll;
						}
					}
				}
				else
				{
					// Puts the children of the object on the Default physics layer
					foreach (Transform item in SpawnObject.transform)
					{
				    	// Only direct children move to the default layer.
				    	item.gameObject.layer = 0;
					}
				}
			}
		}
		
		// Sets the directions and views back to default
		ChangeListToChapter(1);
	}
}
