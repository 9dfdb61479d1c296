/*
 * Builds a playable level from saved text lines. Each line in Levels[n] is split on ';' into the
 * prefab name, an "x,y" position, a z rotation in degrees and an "x,y" scale, followed by extra
 * fields for some kinds. GenerateLevel destroys the current "structure", instantiates a fresh one
 * from Resources and spawns every element under it with Spawn. ReadVector and parseFloat read the
 * numbers with the invariant culture. An Objective line spawns nothing and only sets
 * gameController.Objective.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {

	//the levels' lines as LevelEditor.Save writes them, slot 20 is the level being played or tested
	public List<string>[] Levels = new List<string>[21];
	
	/// <summary>
	/// Every slot gets an empty list, so generating a slot that was never filled spawns an empty
	/// structure instead of throwing on null.
	/// </summary>
	public LevelController() {
		for (int i = 0; i < Levels.Length; i++)
			Levels[i] = new List<string>();
	}
	
	//replaces the structure with level n, built to play
	public virtual void GenerateLevel(int n) {
		// Any previous structure goes with all of its children, so elements of two levels never
		// share one parent.
		Destroy(GameObject.Find("structure"));
		GameObject structure = (GameObject)Instantiate(Resources.Load("structure"), Vector3.zero, Quaternion.identity);
		structure.name = "structure";
		
		foreach (string line in Levels[n]) {
			// A line needs at least four fields or the indexing below throws. For example,
			// "Block;1.00,2.00;90;3.00,1.00" spawns a Block at (1,2,0), turned 90 degrees, with
			// scale (3,1,1.5), because Block's depth is forced below.
			String[] fullString = line.Split(";"[0]);
			String name = fullString[0];
			// The raw scale fields are kept because Fire and Ice carry a third and fourth number,
			// height and collider centre, which ReadVector ignores.
			String[] scaleString = fullString[3].Split(","[0]);
			Vector3 position = ReadVector(fullString[1], 0);
			Quaternion rotation = Quaternion.Euler(0, 0, UnityBuiltins.parseFloat(fullString[2]));
			Vector3 scale = ReadVector(fullString[3], 1);
			GameObject obj;
			
			// The x of the position is the number of drops needed; "Objective;40,0;0;0,0" gives
			// 40.
			if (name == "Objective") {
				((gameController)GetComponent(typeof(gameController))).Objective = (int)position.x;
			}
			else if (name == "Elevator") {
				// Field 4 is "endX,endY,time,separation": the first two give EndLoc, the third
				// gives mvmntTime, and half the separation becomes each child's y.
				String[] endString = fullString[4].Split(","[0]);
				// The Elevator prefab is named StartLoc and placed inside a new ElevatorPair under
				// the structure.
				obj = Spawn("Elevator", "StartLoc", Spawn("structure", "ElevatorPair", structure, Vector3.zero, Quaternion.identity), position, rotation);
				Elevator elevator = (Elevator)obj.GetComponent(typeof(Elevator));
				elevator.StartLoc = position;
				elevator.EndLoc = ReadVector(fullString[4], 0);
				elevator.mvmntTime = UnityBuiltins.parseFloat(endString[2]);
				foreach (Transform child in obj.transform) {
					child.localScale = scale;
					Vector3 childPosition = child.localPosition;
					// With separation 4, Top ends up at y 2 and Bottom at y -2.
					childPosition.y = UnityBuiltins.parseFloat(endString[3]) / 2;
					if (child.name == "Bottom")
						childPosition.y = -childPosition.y;
					child.localPosition = childPosition;
				}
			}
			else if (name == "PipeStart") {
				// Both pipe ends share one PipePair parent. Fields 4 to 7 give the far end's
				// prefab name, position, rotation and scale.
				GameObject PipePair = Spawn("structure", "PipePair", structure, Vector3.zero, Quaternion.identity);
				Spawn(name, name, PipePair, position, rotation).transform.localScale = scale;
				obj = Spawn(fullString[4], fullString[4], PipePair, ReadVector(fullString[5], 0), Quaternion.Euler(0, 0, UnityBuiltins.parseFloat(fullString[6])));
				obj.transform.localScale = ReadVector(fullString[7], 1);
			}
			else if (name == "WaterWallButton" || name == "GasWallButton") {
				// The pair root stays at the origin. The wall child then takes the saved position
				// and scale, and the Button child takes fields 5 to 7, so the two parts stand
				// apart.
				obj = Spawn(name, name, structure, Vector3.zero, rotation);
				// The wall child is named after the prefab without "Button", for example
				// WaterWall.
				Transform wall = obj.transform.Find(name.Replace("Button", ""));
				wall.position = position;
				wall.rotation = rotation;
				wall.localScale = scale;
				Transform button = obj.transform.Find("Button");
				// The button's z is set to 1 rather than 0.
				button.position = ReadVector(fullString[5], 1);
				button.rotation = Quaternion.Euler(0, 0, UnityBuiltins.parseFloat(fullString[6]));
				button.localScale = ReadVector(fullString[7], 1);
			}
			else {
				// BlockPit sits one unit further back than the position read, and Block gets a
				// depth of 1.5.
				if (name == "BlockPit")
					position.z += 1;
				if (name == "Block")
					scale.z = 1.5f;
				// A Star ignores its saved rotation and scale.
				if (name == "Star") {
					rotation = Quaternion.identity;
					scale = new Vector3(30, 30, 30);
				}
				obj = Spawn(name, name, structure, position, rotation);
				obj.transform.localScale = scale;
				
				// Field 4 is the speed and field 5 the direction; both are read as floats and
				// truncated.
				if (name == "Rotator2" || name == "Rotator4") {
					Rotation spinner = (Rotation)obj.transform.Find("Spinner").GetComponent(typeof(Rotation));
					spinner.RotationSpeed = (int)UnityBuiltins.parseFloat(fullString[4]);
					spinner.Direction = (int)UnityBuiltins.parseFloat(fullString[5]);
				}
				else if (name == "Fire" || name == "Ice") {
					//height and offset of the flames, then their particles as the editor sets them
					Transform zone = obj.transform.Find(name);
					// Height comes from the third scale number. The collider takes it as its y
					// size, the fourth number as its y centre, and the emitter rises at half of
					// it.
					float height = UnityBuiltins.parseFloat(scaleString[2]);
					BoxCollider bounds = (BoxCollider)zone.GetComponent(typeof(BoxCollider));
					Vector3 boundsSize = bounds.size;
					boundsSize.y = height;
					bounds.size = boundsSize;
					Vector3 boundsCenter = bounds.center;
					boundsCenter.y = UnityBuiltins.parseFloat(scaleString[3]);
					bounds.center = boundsCenter;
					ParticleEmitter emitter = (ParticleEmitter)zone.GetComponent(typeof(ParticleEmitter));
					Vector3 emitVelocity = emitter.localVelocity;
					emitVelocity.y = height / 2;
					emitter.localVelocity = emitVelocity;
					emitter.minEnergy = 2;
					emitter.maxEnergy = 2;
					// ConstructFire runs before the emission lines because it sets maxEmission
					// itself (500 in ComponentTests); the lines after replace that value.
					BuildFireMesh fireMesh = (BuildFireMesh)zone.GetComponent(typeof(BuildFireMesh));
					fireMesh.setLength = 5;
					fireMesh.emitPerUnit = 150;
					fireMesh.ConstructFire();
					// The rate scales with width and height. For scale.x 35 and height 3.8 it is 1
					// × 3.8 × 1.8 = 6.84.
					emitter.maxEmission = (scale.x / 35) * height * 1.8f;
					emitter.minEmission = (scale.x / 35) * height * 1.8f;
				}
			}
		}
	}
	
	/// <summary>
	/// The prefab is loaded by path from Resources. The copy gets its name so that later Find calls
	/// reach it, and it is parented to the given object.
	/// </summary>
	GameObject Spawn(string prefab, string name, GameObject parent, Vector3 position, Quaternion rotation) {
		GameObject obj = (GameObject)Instantiate(Resources.Load(prefab), position, rotation);
		obj.name = name;
		obj.transform.parent = parent.transform;
		return obj;
	}
	
	//reads "x,y" into a vector with the given z
	Vector3 ReadVector(string text, float z) {
		// Only the first two numbers are read; fewer than two throws.
		String[] numbers = text.Split(","[0]);
		return new Vector3(UnityBuiltins.parseFloat(numbers[0]), UnityBuiltins.parseFloat(numbers[1]), z);
	}
}
