/*
 * Lets a level editor place, move, rotate and scale the selected piece (Target1, plus Target2 for
 * paired pieces such as elevators, pipes and wall buttons), then write every placed piece out as
 * text lines. Update runs each frame on a camera: it rebuilds a snap grid from the visible world
 * area and pushes inspector-edited values (rotator speed, elevator separation and travel time)
 * into the selected piece. The grid lists that Update fills are read by roundPosition, which
 * translatePosition calls. The translate methods add each delta to stored unrounded values and
 * snap only the copy they display, so small drags add up instead of being lost. Save turns the
 * children of the "structure" object into semicolon and comma records and stores them in
 * PlayerPrefs, loads them into a level slot for testing, or uploads them. UpdateShaders resets
 * every placed piece's material and then highlights the current selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class LevelEditor : MonoBehaviour
{
	
	//Public and Private Vars
	public string LevelName = string.Empty;
	/// <summary>
	/// Written by Save as the "MyCreated_&lt;name&gt;_ID" PlayerPrefs entry.
	/// </summary>
	public int LevelID;
	public int LevelSize = -1;
	/// <summary>
	/// Each Lock flag makes the matching update/translate methods return without touching either
	/// target.
	/// </summary>
	public bool LockPosition;
	public bool LockRotation;
	public bool LockScale;
	/// <summary>
	/// 1, 2 and 3 pick grids of 48x32, 24x16 and 12x8 cells over the visible area.
	/// translatePosition snaps only when this is above 0.
	/// </summary>
	public int GridSnap = 2;
	/// <summary>
	/// When true, scaling shows Mathf.RoundToInt of the accumulated scale. RoundToInt sends .5 to
	/// the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
	/// </summary>
	public bool SizeSnap = true;
	public bool AngleSnap = true;
	/// <summary>
	/// Parsed every fifth frame while an elevator is selected. Its children are placed at plus and
	/// minus half this value, so "1.50" puts them at 0.75 and -0.75.
	/// </summary>
	public string StringSeparation = "1.50";
	/// <summary>
	/// Save writes the objective as WaterToWin scaled by 80 percent and rounded up, so 50 becomes
	/// 40.
	/// </summary>
	public string StringWaterToWin = "50";
	public int WaterToWin = 50;
	public GameObject Target1;
	public GameObject Target2;
	/// <summary>
	/// Chooses which half of a pair the translate methods act on: 2 means Target2.
	/// translateRotation and the Button and PipeStart scale branches treat any value other than 1
	/// as Target2.
	/// </summary>
	public int ElevatorSelected = 1;
	/// <summary>
	/// Parsed into Elevator.mvmntTime on both elevator ends. Unparsable text leaves the current
	/// travel time in place.
	/// </summary>
	public string ElevatorSpeedString = string.Empty;
	/// <summary>
	/// true maps to Rotation.Direction 0 and false to 1. Save writes that number back out.
	/// </summary>
	public bool RotationDirection = true;
	/// <summary>
	/// Copied to the selected rotator's Spinner every frame, so a change here shows without any
	/// other call.
	/// </summary>
	public int RotationSpeed = 1;
	
	public int WaterCount;
	public int StarCount;
	public int EndCount;
	
	/// <summary>
	/// While a Fire or Ice piece is selected, Update recomputes this each frame as the collider
	/// height minus 1.8, which is the inverse of the sizing done in translateScale.
	/// </summary>
	public float FireHeight =0; 
	
	/// <summary>
	/// Cached in Start. Save in "test" mode reads the level list through it, so Start must have run
	/// first.
	/// </summary>
	private GUIManager GUIManagerInst;
	/// <summary>
	/// Used only as out targets for float.TryParse in Update. A failed parse sets them to 0, but
	/// they are read only after a successful parse.
	/// </summary>
	private float FloatSeparation;
	private float FloatTravelTime;
	
	/// <summary>
	/// Accumulated, unsnapped scale. translateScale adds deltas here and shows either this value or
	/// its rounding, so slow drags still add up to a whole step.
	/// </summary>
	public Vector2 unroundedScale = new Vector2(0,0);
	public Vector2 unroundedScale2 = new Vector2(0,0);
	/// <summary>
	/// Accumulated, unsnapped position of Target1. updatePosition resets it and translatePosition
	/// adds to it. roundPosition also pulls it back to the grid edge when it runs past the edge.
	/// </summary>
	public Vector2 unroundedPosition = new Vector2(0,0);
	/// <summary>
	/// Last snapped position shown for Target1. The second pair of fields does the same job for
	/// Target2.
	/// </summary>
	private Vector2 roundedPosition = new Vector2(0,0);
	public Vector2 unroundedPosition2 = new Vector2(0,0);
	private Vector2 roundedPosition2 = new Vector2(0,0);
	
	//Grid Snap
	public float SnapDistanceX;
	/// <summary>
	/// SnapDistanceX/Y hold one cell's world size: the visible world width and height divided by
	/// the cell counts that GridSnap selects.
	/// </summary>
	public float SnapDistanceY;
	/// <summary>
	/// Grid line coordinates in world units, numXGrids+1 and numYGrids+1 entries from the
	/// bottom-left corner. They are rebuilt every Update, and roundPosition indexes them up to
	/// numXGrids/numYGrids.
	/// </summary>
	public List<float> validXPositions = new List<float>();
	public List<float> validYPositions = new List<float>();
	/// <summary>
	/// Cell counts from the last GridSnap case that matched. They stay at their previous values
	/// when GridSnap is outside 1 to 3.
	/// </summary>
	public int numXGrids;
	public int numYGrids;
	
	/// <summary>
	/// World size of one cell, measured from a whole-pixel step on screen. roundPosition uses half
	/// of it as the rounding threshold.
	/// </summary>
	public float deltaX;
	public float deltaY;
	
	
	// Use this for setup
	public virtual void Start ()
	{
		// Clears the level identity on start, whatever the inspector held. The GUIManager lookup
		// needs a "Main Camera" object that carries that component.
		LevelName = string.Empty;
		LevelID = 0;
		LevelSize = 0;
		GUIManagerInst = (GUIManager)GameObject.Find("Main Camera").GetComponent(typeof(GUIManager));
	}
	
	// Update frames
	public virtual void Update ()
	{
		// Cell counts per screen for each GridSnap setting. Each pair keeps a 3:2 ratio and halves
		// from small to large.
		float SmallGridNumWidth = 48;
		float SmallGridNumHeight = 32;
		
		float NormalGridNumWidth = 24;
		float NormalGridNumHeight = 16;
		
		float LargeGridNumWidth = 12;
		float LargeGridNumHeight = 8;
		
	
		//Grid Snap
		Vector3 bottomLeft = camera.ScreenToWorldPoint(new Vector3(0, 0, camera.nearClipPlane));
		// World corners of the view at the near clip plane. The script uses its own camera, so it
		// must sit on a GameObject with a Camera.
		Vector3 topRight = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, camera.nearClipPlane));
		
		// Full visible width and height in world units, divided into cells below.
		SnapDistanceX =  topRight.x - bottomLeft.x;
		SnapDistanceY =  topRight.y - bottomLeft.y;

		// Any value other than 1, 2 or 3 (including 0, which turns snapping off) leaves
		// SnapDistanceX/Y at the full view span and keeps the cell counts from before.
		switch (GridSnap) {
			case 1:
				SnapDistanceX = SnapDistanceX / SmallGridNumWidth;
				SnapDistanceY = SnapDistanceY / SmallGridNumHeight;
				numXGrids = 48;
				numYGrids = 32;
				break;
			case 2:
				SnapDistanceX = SnapDistanceX / NormalGridNumWidth;
				SnapDistanceY = SnapDistanceY / NormalGridNumHeight;	
				numXGrids = 24;
				numYGrids = 16;
				break;
			case 3:
				SnapDistanceX = SnapDistanceX / LargeGridNumWidth;
				SnapDistanceY = SnapDistanceY / LargeGridNumHeight;
				numXGrids = 12;
				numYGrids = 8;
				break;
		}
		
		//-------------------------			

		validXPositions.Clear();
		validYPositions.Clear();
		// Cell size is measured by converting a screen offset of pixelWidth/numXGrids pixels. That
		// is integer division, so a 1024-pixel-wide view with 24 cells uses 42 pixels per cell.
		Vector3 temp = camera.ScreenToWorldPoint(new Vector3((camera.pixelWidth/numXGrids), (camera.pixelHeight/numYGrids), camera.nearClipPlane));

		// deltaX/deltaY are the world size of that pixel step. Grid line i sits at bottomLeft +
		// i*delta.
		deltaX = temp.x - bottomLeft.x;
		deltaY = temp.y - bottomLeft.y;

		// The bound is inclusive, so both screen edges get a line. GridSnap 2 gives 25 x positions
		// and 17 y positions.
		for (int i=0; i<=numXGrids; i++) {
			validXPositions.Add(bottomLeft.x + i*deltaX );
		}
		
		for (int i=0; i<=numYGrids; i++) {
			validYPositions.Add(bottomLeft.y + i*deltaY );
		}
		//--------------------------
		
		if(Target1 != null)
			if(Target1.name == "Rotator4" || Target1.name == "Rotator2")
			{
				((Rotation)Target1.transform.Find("Spinner").GetComponent(typeof(Rotation))).RotationSpeed = RotationSpeed;
				// Rotator selection: speed and direction are written to the Spinner child's
				// Rotation component every frame.
				if(RotationDirection)
					((Rotation)Target1.transform.Find("Spinner").GetComponent(typeof(Rotation))).Direction = 0;
				else
					((Rotation)Target1.transform.Find("Spinner").GetComponent(typeof(Rotation))).Direction = 1;
			}
			else if(Target1.name == "StartLoc")
			{
				// Elevator selection: the separation and travel-time text is parsed only every
				// fifth frame. Target2 (the other elevator end) must be set, because both ends are
				// updated together.
				if(Time.frameCount % 5 == 0)
				{
					if(float.TryParse(StringSeparation, out FloatSeparation))
					{
						// Children named "Bottom" go to minus half the separation and every other
						// child to plus half, so Top minus Bottom equals the typed separation.
						// Save writes that difference back out.
						foreach(Transform child in Target1.transform)
		           	 	{
				            if(child.name == "Bottom")
				            {
				            	SetLocalPositionY(child.transform, (-FloatSeparation)/2);
				            }
				            else
				            {
				            	SetLocalPositionY(child.transform, (FloatSeparation)/2);
				           	}
	               		}
						foreach(Transform child in Target2.transform)
		           	 	{
				            if(child.name == "Bottom")
				            {
				            	SetLocalPositionY(child.transform, (-FloatSeparation)/2);
				            }
				            else
				            {
				            	SetLocalPositionY(child.transform, (FloatSeparation)/2);
				           	}
	               		}	
					}
					// Both ends get the same travel time, and Save later reads it from the
					// StartLoc end.
					if(float.TryParse(ElevatorSpeedString, out FloatTravelTime))
					{
						((Elevator)Target1.transform.GetComponent(typeof(Elevator))).mvmntTime = FloatTravelTime;
						((Elevator)Target2.transform.GetComponent(typeof(Elevator))).mvmntTime = FloatTravelTime;
					}
				}
				
			}
			else if(Target1.name == "Fire" ||Target1.name == "Ice")
				FireHeight = ((BoxCollider)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(BoxCollider))).size.y -1.8f;
			else if(Target1.name == "Button")
			{
				
			}
	}

	/// <summary>
	/// Moves the selection to the world point under the centre of the view. Target2 is placed 5
	/// units right and 5 up.
	/// </summary>
	public virtual void BumptoCenter()
	{
			Ray ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
			RaycastHit hit;
			hit =  new RaycastHit();
			// The raycast result is not checked. If nothing is hit, hit keeps its default value,
			// so its point is the world origin.
			Physics.Raycast(ray, out hit);
					
			if(Target1 != null)
				Target1.transform.position = new Vector3(hit.point.x,hit.point.y, 0);
			if(Target2 != null)
				Target2.transform.position = new Vector3(hit.point.x+5,hit.point.y+5, 0);
	}
	
	/// <summary>
	/// Places the targets at an absolute point without snapping, and resets the unrounded bases so
	/// later translatePosition deltas start from here. Target2 is offset by (7, 8).
	/// </summary>
	public virtual void updatePosition (float xLocation, float yLocation)
	{
		if (!LockPosition) {
			//Move target object to mouse position
			if(Target1 != null){
				Target1.transform.position = new Vector3(xLocation, yLocation, 0);
				unroundedPosition = new Vector2(xLocation, yLocation);
			}
			if(Target2 != null)
			{
				Target2.transform.position = new Vector3(xLocation+7, yLocation+8, 0);
				unroundedPosition2 = new Vector2(xLocation+7, yLocation+8);
			}
		}
	}
	
	/// <summary>
	/// The deltaX/deltaY parameters hide the fields of the same name here. roundPosition still
	/// reads the fields, which hold the cell size.
	/// </summary>
	public virtual void translatePosition (float deltaX, float deltaY)
	{
		if (!LockPosition) {

			//Move target object to mouse position
			if(ElevatorSelected != 2)
			{
				if(Target1 != null) {
					// Deltas go onto the unrounded base rather than the snapped position.
					// Otherwise every move shorter than half a cell would be rounded away and the
					// piece would never move.
					unroundedPosition += new Vector2(deltaX, deltaY);
					if(GridSnap > 0)
						roundedPosition = roundPosition(unroundedPosition);
					else
						roundedPosition = unroundedPosition;
					// The Vector2 widens to a Vector3 with z set to 0, so a snapped piece always
					// lies on the z = 0 plane.
					Target1.transform.position = roundedPosition;

				}
			}else if(Target2 != null) {
				// ElevatorSelected 2 moves only Target2. If Target2 is missing, the selection
				// falls back to 1 and this call moves nothing.
				unroundedPosition2 += new Vector2(deltaX, deltaY);
				if(GridSnap > 0)
					roundedPosition2 = roundPosition(unroundedPosition2);
				else
					roundedPosition2 = unroundedPosition2;
				Target2.transform.position = roundedPosition2;
			}
			else ElevatorSelected = 1;
		}

	}
		
	/// <summary>
	/// Snaps each axis to the nearest grid line. The scan takes the first line i where line +
	/// delta/2 is above the input. With lines at 0, 1, 2 and a delta of 1, 1.4 gives 1 and 1.6
	/// gives 2. Inputs past either end are clamped to the end line. The clamp is also written back
	/// into the unrounded field of the active target, so reversing the drag responds at once.
	/// Update must already have built the lists with the current cell counts.
	/// </summary>
	public virtual Vector2 roundPosition (Vector2 inputUnroundedPosition)
	{		
		Vector2 tempVector = new Vector2();
		
		//Iterate through all valid positions along x-axis
		for (int i=0; i<=numXGrids; i++)
		{
			//If input position is less than first position
			if(inputUnroundedPosition.x < validXPositions[0])
			{
				// Below the first line the loop does not break; every pass repeats the same clamp,
				// so the result stays the first line.
				tempVector.x = validXPositions[0];
				if(ElevatorSelected != 2)
					unroundedPosition.x = tempVector.x;
				else
					unroundedPosition2.x = tempVector.x;
			}
			//else if current grid position is less than or equal to rounding distance of current position
			else if((validXPositions[i]+deltaX/2) <= inputUnroundedPosition.x)
			{
				//Don't do anything- valid position hasn't been found yet					
			}
			else
			{
				// This is the first line whose upper rounding boundary lies past the input, so it
				// is the nearest one.
				tempVector.x = validXPositions[i];
				break;
			}
			//else if input position exceeds max position
			if(inputUnroundedPosition.x > validXPositions[numXGrids])
			{
				// Reached only when the input passes the last line by more than half a cell. An
				// input closer to the last line is caught by the break above.
				tempVector.x = validXPositions[numXGrids];
				if(ElevatorSelected != 2)
					unroundedPosition.x = tempVector.x;
				else
					unroundedPosition2.x = tempVector.x;
			}
		}
		//check along y-axis positions
		for (int i=0; i<=numYGrids; i++)
		{
		    //if input position is less than first position
			if(inputUnroundedPosition.y < validYPositions[0])
			{
				// The y axis repeats the x logic with validYPositions, deltaY and numYGrids.
				tempVector.y = validYPositions[0];
				if(ElevatorSelected != 2)
					unroundedPosition.y = tempVector.y;
				else
					unroundedPosition2.y = tempVector.y;
			}
			//else if current grid position is less than or equal to rounding distance of current position
			else if((validYPositions[i]+deltaY/2) <= inputUnroundedPosition.y)
			{
				//Don't do anything- valid position hasn't been found yet					
			}
			else
			{
				tempVector.y = validYPositions[i];
				break;
			}
			//else if input position exceeds max position
			if(inputUnroundedPosition.y > validYPositions[numYGrids])
			{
				tempVector.y = validYPositions[numYGrids];
				if(ElevatorSelected != 2)
					unroundedPosition.y = tempVector.y;
				else
					unroundedPosition2.y = tempVector.y;
			}
		}
		
		return tempVector;	
	}
		
	
	
	/// <summary>
	/// Sets an absolute z angle on both targets. Unlike translateRotation, it does not exclude any
	/// piece names.
	/// </summary>
	public virtual void updateRotation (float rotationArgument)
	{
	
		if (!LockRotation) {
			if(Target1 != null)
				SetEulerAngleZ(Target1.transform, rotationArgument);
			if(Target2 != null)
				SetEulerAngleZ(Target2.transform, rotationArgument);
		}
	}

//Rotations Updates*********************************************
	public virtual void translateRotation (float deltaRotation)
	{
		// A lone piece rotates by the delta unless its name is in the excluded list, so those
		// pieces keep their angle. For pairs, an elevator (StartLoc) turns both ends together.
		// Other pairs turn only the half chosen by ElevatorSelected. The final else belongs to the
		// StartLoc test, so both branches apply only when Target2 is set.
		if (!LockRotation) {			
				if(Target1 != null && Target2 == null && Target1.name != "Gum" && Target1.name != "Star" && Target1.name != "BlockPit" && Target1.name != "Water" && Target1.name != "BlueIceBlock" && Target1.name != "GreenIceBlock")
					SetEulerAngleZ(Target1.transform, Target1.transform.eulerAngles.z + deltaRotation);
				if(Target2 != null)
					if(Target1.name == "StartLoc")
					{
					SetEulerAngleZ(Target1.transform, Target1.transform.eulerAngles.z + deltaRotation);
					SetEulerAngleZ(Target2.transform, Target2.transform.eulerAngles.z + deltaRotation);
				}
			else if(ElevatorSelected == 1)
					SetEulerAngleZ(Target1.transform, Target1.transform.eulerAngles.z + deltaRotation);
				else
					SetEulerAngleZ(Target2.transform, Target2.transform.eulerAngles.z + deltaRotation);
		}
	}
	
	
//Scaling Updates***********************************************	
	public virtual void translateScale (float deltaSize, float inputAngle)
	{
		// Grows or shrinks the selection by deltaSize, with per-piece rules. Most pieces use 0.05
		// scale per unit (Fire width uses 0.2, rotators use 0.02) and each has its own minimum.
		// inputAngle is compared with the edited half's z angle to choose which axis changes.
		if (!LockScale){
			if(Target1 != null)
			{
			float selectedAngle;
			if(Target2 != null)
			{
				// For pairs, the angle comes from whichever half ElevatorSelected chooses,
				// matching the half the branches below resize.
				if(ElevatorSelected == 1)
					selectedAngle = Target1.transform.eulerAngles.z;
				else
					selectedAngle = Target2.transform.eulerAngles.z;
				}
					else
				selectedAngle = Target1.transform.eulerAngles.z;
				
				string Ydirection = "y";
				// With d the absolute angle difference, "y" is chosen when d is within 45 degrees
				// of 0, 180 or 360, and "x" otherwise. For example, an object at 90 with input 0
				// gives d = 90, so "x". eulerAngles reads back in the 0 to 360 range, so d stays
				// below 360 as long as inputAngle is in that range too.
				if((Mathf.Abs(selectedAngle - inputAngle) <= 45 || Mathf.Abs(selectedAngle - inputAngle) >= 135) && (Mathf.Abs(selectedAngle - inputAngle) <= 225 || Mathf.Abs(selectedAngle - inputAngle) >= 315))
				{
					Ydirection = "y";
				}
				else{
					Ydirection = "x";
				}
				
				// These pieces scale evenly on both axes with a minimum of 2. Only x is checked,
				// and both axes are then set together. unroundedScale itself is not clamped, so
				// after shrinking past the minimum it has to grow back above 2 before the shown
				// size changes.
				if(Target1.name == "BlockPit" || Target1.name == "Gum" || Target1.name == "BlueIceBlock" || Target1.name == "GreenIceBlock" || Target1.name == "End")
				{
					// Example: a deltaSize of 10 adds 0.5 to both axes.
					unroundedScale = unroundedScale + (0.05f * deltaSize)*new Vector2(1, 1);
					if(SizeSnap)
					{
						SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
						SetLocalScaleY(Target1.transform, Mathf.RoundToInt(unroundedScale.y));
						if(Target1.transform.localScale.x < 2)
						{
							SetLocalScaleY(Target1.transform, 2);
							SetLocalScaleX(Target1.transform, 2);
						}
					}
					else{
						SetLocalScaleX(Target1.transform, unroundedScale.x);
						SetLocalScaleY(Target1.transform, unroundedScale.y);
						if(Target1.transform.localScale.x < 2)
						{
							SetLocalScaleY(Target1.transform, 2);
							SetLocalScaleX(Target1.transform, 2);
						}
					}
					
				}
				else if(Target1.name == "Button")
				{
					// ElevatorSelected 1 resizes the button evenly with a minimum of 2. Otherwise
					// only one axis of Target2 (the wall) changes, with a minimum of 1 on each
					// axis.
					if(ElevatorSelected == 1)
					{
					
						unroundedScale = unroundedScale + 0.05f * deltaSize *new Vector2(1, 1);
						if(SizeSnap)
						{
							SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
							SetLocalScaleY(Target1.transform, Mathf.RoundToInt(unroundedScale.y));
							if(Target1.transform.localScale.x < 2)
							{
								SetLocalScaleY(Target1.transform, 2);
								SetLocalScaleX(Target1.transform, 2);
							}
						}
						else{
							SetLocalScaleX(Target1.transform, unroundedScale.x);
							SetLocalScaleY(Target1.transform, unroundedScale.y);
							if(Target1.transform.localScale.x < 2)
							{
								SetLocalScaleY(Target1.transform, 2);
								SetLocalScaleX(Target1.transform, 2);
							}
						}
					}
					else 
					{
						if(Ydirection == "x")
						{
							// The wall uses its own accumulator, unroundedScale2, so resizing the
							// wall does not disturb the button's accumulated size.
							unroundedScale2.x = unroundedScale2.x + 0.05f * deltaSize;
							if(SizeSnap)
							{
								SetLocalScaleX(Target2.transform, Mathf.RoundToInt(unroundedScale2.x));
								
							}
							else
							{
								SetLocalScaleX(Target2.transform, unroundedScale2.x);
								
							}
						}
						else
						{
							unroundedScale2.y = unroundedScale2.y + 0.05f * deltaSize;
							if(SizeSnap)
							{
								SetLocalScaleY(Target2.transform, Mathf.RoundToInt(unroundedScale2.y));
								
							}
							else
							{
								SetLocalScaleY(Target2.transform, unroundedScale2.y);
							}
						}
						// Both axes are clamped after either one changes, since a single Transform
						// holds both values.
						if(Target2.transform.localScale.x < 1)
							SetLocalScaleX(Target2.transform, 1);
						if(Target2.transform.localScale.y < 1)
							SetLocalScaleY(Target2.transform, 1);
					}
				}
				else if(Target1.name == "StartLoc")
				{
					// An elevator resizes the Top and Bottom children of both ends along one axis,
					// so all four stay the same size. A minimum of 1 is tested on Target1's Top
					// and applied to all four.
					if(Ydirection == "y")
					{
						unroundedScale.y = unroundedScale.y + 0.05f * deltaSize;
						if(SizeSnap)
						{
							SetLocalScaleY(Target2.transform.Find("Top").transform, Mathf.RoundToInt(unroundedScale.y));
							SetLocalScaleY(Target1.transform.Find("Bottom").transform, Mathf.RoundToInt(unroundedScale.y));
							SetLocalScaleY(Target1.transform.Find("Top").transform, Mathf.RoundToInt(unroundedScale.y));
							SetLocalScaleY(Target2.transform.Find("Bottom").transform, Mathf.RoundToInt(unroundedScale.y));
						}
						else
						{
							SetLocalScaleY(Target1.transform.Find("Top").transform, unroundedScale.y);
							SetLocalScaleY(Target1.transform.Find("Bottom").transform, unroundedScale.y);
							SetLocalScaleY(Target2.transform.Find("Top").transform, unroundedScale.y);
							SetLocalScaleY(Target2.transform.Find("Bottom").transform, unroundedScale.y);
						}
						if(Target1.transform.Find("Top").transform.localScale.y < 1)						
						{
							SetLocalScaleY(Target1.transform.Find("Top").transform, 1);
							SetLocalScaleY(Target1.transform.Find("Bottom").transform, 1);
							SetLocalScaleY(Target2.transform.Find("Top").transform, 1);
							SetLocalScaleY(Target2.transform.Find("Bottom").transform, 1);
						}
							
					}
					else
					{
						unroundedScale.x = unroundedScale.x + 0.05f * deltaSize;
						if(SizeSnap)
						{
							SetLocalScaleX(Target2.transform.Find("Top").transform, Mathf.RoundToInt(unroundedScale.x));
							SetLocalScaleX(Target1.transform.Find("Bottom").transform, Mathf.RoundToInt(unroundedScale.x));
							SetLocalScaleX(Target1.transform.Find("Top").transform, Mathf.RoundToInt(unroundedScale.x));
							SetLocalScaleX(Target2.transform.Find("Bottom").transform, Mathf.RoundToInt(unroundedScale.x));
						}
						else
						{
							SetLocalScaleX(Target1.transform.Find("Top").transform, unroundedScale.x);
							SetLocalScaleX(Target1.transform.Find("Bottom").transform, unroundedScale.x);
							SetLocalScaleX(Target2.transform.Find("Top").transform, unroundedScale.x);
							SetLocalScaleX(Target2.transform.Find("Bottom").transform, unroundedScale.x);
						}
						if(Target1.transform.Find("Top").transform.localScale.x < 1)						
						{
							SetLocalScaleX(Target1.transform.Find("Top").transform, 1);
							SetLocalScaleX(Target1.transform.Find("Bottom").transform, 1);
							SetLocalScaleX(Target2.transform.Find("Top").transform, 1);
							SetLocalScaleX(Target2.transform.Find("Bottom").transform, 1);
						}
					}
				}
				else if(Target1.name == "WaterWall" || Target1.name == "GasWall")
				{
					// Walls resize one axis with a minimum of 1. The texture is then tiled in
					// proportion to size, (scale.x/4, scale.y/2), so an 8 by 4 wall gets a tiling
					// of 2 by 2.
					if(Ydirection == "x")
						{
							unroundedScale.x = unroundedScale.x + 0.05f * deltaSize;
							if(SizeSnap)
							{
								SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
								
							}
							else
							{
								SetLocalScaleX(Target1.transform, unroundedScale.x);
								
							}
						}
						else
						{
							unroundedScale.y = unroundedScale.y + 0.05f * deltaSize;
							if(SizeSnap)
							{
								SetLocalScaleY(Target1.transform, Mathf.RoundToInt(unroundedScale.y));
								
							}
							else
							{
								SetLocalScaleY(Target1.transform, unroundedScale.y);
							}
						}
					if(Target1.transform.localScale.x < 1)
							SetLocalScaleX(Target1.transform, 1);
						if(Target1.transform.localScale.y < 1)
							SetLocalScaleY(Target1.transform, 1);
					Target1.renderer.material.mainTextureScale = new Vector2(1 *Target1.transform.localScale.x/4,1 *Target1.transform.localScale.y/2);
					Target1.renderer.material.mainTextureScale= new Vector2(1 *Target1.transform.localScale.x/4,1 *Target1.transform.localScale.y/2);
				}
				else if(Target1.name == "Block" || Target1.name == "Pit")
				{
							// Blocks and pits resize one axis, and only the changed axis is
							// clamped to a minimum of 1.
							if(Ydirection == "x")
							{
								unroundedScale.x = unroundedScale.x + 0.05f * deltaSize;
								if(SizeSnap)
								{
									SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
								}
								else
								{
									SetLocalScaleX(Target1.transform, unroundedScale.x);
								}
								if(Target1.transform.localScale.x < 1)
									SetLocalScaleX(Target1.transform, 1);
							}
							else
							{
								unroundedScale.y = unroundedScale.y + 0.05f * deltaSize;
								if(SizeSnap)
								{
									SetLocalScaleY(Target1.transform, Mathf.RoundToInt(unroundedScale.y));
								}
								else
								{
									SetLocalScaleY(Target1.transform, unroundedScale.y);
								}
								if(Target1.transform.localScale.y < 1)
									SetLocalScaleY(Target1.transform, 1);
							}
						
						
				}
				else if(Target1.name == "Fire" || Target1.name == "Ice")
				{
					// Ice first resets its inner child's local height to a fixed offset before any
					// resizing.
					if(Target1.name == "Ice")
					{
						SetLocalPositionY(Target1.transform.Find(Target1.name).transform, 0.01015665f);
					}
					if(Ydirection == "x")
					{
						// Width grows four times faster than the other pieces and has a minimum of
						// 31. The fire mesh is rebuilt, and emission is set to width/35 *
						// FireHeight * 1.8, so a width of 35 and a FireHeight of 2 give 3.6
						// particles.
						unroundedScale.x = unroundedScale.x + 0.2f * deltaSize;
						if(SizeSnap)
						{
							SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
						}
						else
						{
							SetLocalScaleX(Target1.transform, unroundedScale.x);
						}
						if(Target1.transform.localScale.x < 31)
								SetLocalScaleX(Target1.transform, 31);
						((BuildFireMesh)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(BuildFireMesh))).setLength =5;
						((BuildFireMesh)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(BuildFireMesh))).emitPerUnit =150;
						((BuildFireMesh)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(BuildFireMesh))).ConstructFire();
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).maxEmission = (Target1.transform.localScale.x/35)*FireHeight*1.8f;
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).minEmission = (Target1.transform.localScale.x/35)*FireHeight*1.8f;
						
					}
					else
					{
						// Height changes FireHeight, with a minimum of 1. Particle speed becomes
						// half the height. The collider gets size FireHeight + 1.8 and centre
						// FireHeight/2 - 0.9, so its bottom stays at local -1.8 and its top at
						// FireHeight. For FireHeight 2, the size is 3.8 and the centre 0.1.
						FireHeight += 0.05f * deltaSize;
						
						if(FireHeight < 1)
							FireHeight = 1;
							
						ParticleEmitter fireEmitter = (ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter));
						Vector3 fireVelocity = fireEmitter.localVelocity;
						fireVelocity.y = FireHeight/2;
						fireEmitter.localVelocity = fireVelocity;
						BoxCollider fireCollider = (BoxCollider)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(BoxCollider));
						Vector3 fireSize = fireCollider.size;
						fireSize.y = FireHeight + 1.8f;
						fireCollider.size = fireSize;
						Vector3 fireCenter = fireCollider.center;
						fireCenter.y = (FireHeight/2) - 0.9f;
						fireCollider.center = fireCenter;
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).minEnergy = 2;
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).maxEnergy = 2;
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).maxEmission = (Target1.transform.localScale.x/35)*FireHeight*1.8f;
						((ParticleEmitter)Target1.transform.Find(Target1.name).transform.GetComponent(typeof(ParticleEmitter))).minEmission = (Target1.transform.localScale.x/35)*FireHeight*1.8f;
								
					}
				}
				else if(Target1.name == "Rotator2" || Target1.name == "Rotator4")
				{
					
					// Rotators scale evenly at 0.02 per unit with no size snapping, and have a
					// minimum of 0.3 tested on x.
					unroundedScale = unroundedScale + (0.02f * deltaSize)*new Vector2(1, 1);

					SetLocalScaleX(Target1.transform, unroundedScale.x);
					SetLocalScaleY(Target1.transform, unroundedScale.y);
					if(Target1.transform.localScale.x < 0.3f)
					{
						SetLocalScaleY(Target1.transform, 0.3f);
						SetLocalScaleX(Target1.transform, 0.3f);
					}
				}
				else if(Target1.name == "PipeStart")
				{
					// The pipe start (ElevatorSelected 1) or pipe end is resized evenly with a
					// minimum of 1, each half using its own accumulator.
					if(ElevatorSelected == 1)
					{
						unroundedScale = unroundedScale + 0.05f * deltaSize *new Vector2(1, 1);
						if(SizeSnap)
						{
							SetLocalScaleX(Target1.transform, Mathf.RoundToInt(unroundedScale.x));
							SetLocalScaleY(Target1.transform, Mathf.RoundToInt(unroundedScale.y));
							if(Target1.transform.localScale.x < 1)
							{
								SetLocalScaleY(Target1.transform, 1);
								SetLocalScaleX(Target1.transform, 1);
							}
						}
						else{
							SetLocalScaleX(Target1.transform, unroundedScale.x);
							SetLocalScaleY(Target1.transform, unroundedScale.y);
							if(Target1.transform.localScale.x < 1)
							{
								SetLocalScaleY(Target1.transform, 1);
								SetLocalScaleX(Target1.transform, 1);
							}
						}
					}
					else
					{
						unroundedScale2 = unroundedScale2 + 0.05f * deltaSize * new Vector2(1,1);
						if(SizeSnap)
						{
							SetLocalScaleX(Target2.transform, Mathf.RoundToInt(unroundedScale2.x));
							SetLocalScaleY(Target2.transform, Mathf.RoundToInt(unroundedScale2.y));
							if(Target2.transform.localScale.x < 1)
							{
								SetLocalScaleY(Target2.transform, 1);
								SetLocalScaleX(Target2.transform, 1);
							}
						}
						else{
							SetLocalScaleX(Target2.transform, unroundedScale2.x);
							SetLocalScaleY(Target2.transform, unroundedScale2.y);
							if(Target2.transform.localScale.x < 1)
							{
								SetLocalScaleY(Target2.transform, 1);
								SetLocalScaleX(Target2.transform, 1);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Transform.localScale returns a Vector3 struct copy, so changing one component needs this
	/// read, modify and write-back. The helpers below follow the same pattern.
	/// </summary>
	private static void SetLocalScaleX(Transform target, float value)
	{
		Vector3 scale = target.localScale;
		scale.x = value;
		target.localScale = scale;
	}

	private static void SetLocalScaleY(Transform target, float value)
	{
		Vector3 scale = target.localScale;
		scale.y = value;
		target.localScale = scale;
	}

	/// <summary>
	/// Writes a local position, so the value is relative to the parent, as used for elevator
	/// children and the Ice child.
	/// </summary>
	private static void SetLocalPositionY(Transform target, float value)
	{
		Vector3 position = target.localPosition;
		position.y = value;
		target.localPosition = position;
	}

	/// <summary>
	/// Writes through eulerAngles, which keeps x and y as read. Values read back afterwards come in
	/// the 0 to 360 range.
	/// </summary>
	private static void SetEulerAngleZ(Transform target, float value)
	{
		Vector3 angles = target.eulerAngles;
		angles.z = value;
		target.eulerAngles = angles;
	}

//Saving/Loading/Updating Updates************************************	

	public virtual void Save (string mode) {
		// Builds one text record per child of the "structure" object, then stores, tests or
		// uploads them according to mode: "save", "test" or "publish". Any other mode builds the
		// list and does nothing with it.
		GameObject structure = null;
		List<string> myData = new List<string>();
		myData.Clear();
		
		//contruct levelbuilder array
		structure = GameObject.Find("structure");
		
		// A "structure" object must exist when this runs. Numbers are formatted with the invariant
		// culture, so decimals use a point whatever the locale. Most fields use two decimals;
		// angles are often written unformatted.
		foreach (Transform child in structure.transform) {
			// Default record: name;x,y;angle;scaleX,scaleY. Pipe pairs write both ends on one
			// line. Elevators append the end position, travel time and Top-minus-Bottom separation
			// after commas. Fire and Ice append collider values. Wall-button pairs add a Button
			// part. Rotators add speed and direction. Loose "PipeEnd" and "PipeBend" children get
			// no record.
			if(child.name == "PipePair")
				myData.Add("PipeStart;" + ((child.transform.Find("PipeStart")).transform.position.x).ToString("F2", CultureInfo.InvariantCulture) + "," + ((child.transform.Find("PipeStart")).transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.Find("PipeStart")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + (child.transform.Find("PipeStart")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + (child.transform.Find("PipeStart")).transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture) + ";PipeEnd;" + ((child.transform.Find("PipeEnd")).transform.position.x).ToString("F2", CultureInfo.InvariantCulture) + "," + ((child.transform.Find("PipeEnd")).transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.Find("PipeEnd")).transform.eulerAngles.z.ToString("F2", CultureInfo.InvariantCulture)+ ";" + (child.transform.Find("PipeEnd")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture)+ "," + (child.transform.Find("PipeEnd")).transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture));
			else if(child.name == "ElevatorPair")
				myData.Add("Elevator;" + (child.transform.Find("StartLoc")).transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + (child.transform.Find("StartLoc")).transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.Find("StartLoc")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + ((child.transform.Find("StartLoc")).transform.FindChild("Top").transform.localScale.x).ToString("F2", CultureInfo.InvariantCulture) + "," + (((child.transform.Find("StartLoc")).transform.FindChild("Top").transform.localScale.y)).ToString("F2", CultureInfo.InvariantCulture) + ";" + ((child.transform.Find("EndLoc")).transform.position.x).ToString("F2", CultureInfo.InvariantCulture) + "," + (((child.transform.Find("EndLoc")).transform.position.y)).ToString("F2", CultureInfo.InvariantCulture) + "," + ((Elevator)(child.transform.Find("StartLoc").transform).GetComponent(typeof(Elevator))).mvmntTime.ToString("F2", CultureInfo.InvariantCulture) + "," +(((child.transform.Find("StartLoc").transform.FindChild("Top")).transform.localPosition.y - (child.transform.Find("StartLoc").transform.FindChild("Bottom")).transform.localPosition.y)).ToString("F2", CultureInfo.InvariantCulture)) ;
			else if(child.name == "Fire")
				myData.Add(child.name + ";" + child.transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + child.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + child.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture) + "," + (((BoxCollider)child.transform.FindChild("Fire").GetComponent(typeof(BoxCollider))).size.y + 1.8f).ToString("F2", CultureInfo.InvariantCulture) + "," + (((BoxCollider)child.transform.FindChild("Fire").GetComponent(typeof(BoxCollider))).center.y + .9f).ToString("F2", CultureInfo.InvariantCulture));
			else if(child.name == "Ice")
				myData.Add(child.name + ";" + child.transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + child.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + child.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture) + "," + (((BoxCollider)child.transform.FindChild("Ice").GetComponent(typeof(BoxCollider))).size.y).ToString("F2", CultureInfo.InvariantCulture) + "," + (((BoxCollider)child.transform.FindChild("Ice").GetComponent(typeof(BoxCollider))).center.y + .9f).ToString("F2", CultureInfo.InvariantCulture));
			else if(child.name == "GasWallButton")
				myData.Add(child.name + ";" + (child.transform.FindChild("GasWall")).transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + (child.transform.FindChild("GasWall").transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("GasWall")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("GasWall")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.FindChild("GasWall").localScale.y.ToString("F2", CultureInfo.InvariantCulture) + ";Button;" + ((child.transform.FindChild("Button")).transform.position.x).ToString("F2", CultureInfo.InvariantCulture) + "," + ((child.transform.FindChild("Button")).transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("Button")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("Button")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.FindChild("Button").localScale.y.ToString("F2", CultureInfo.InvariantCulture));
			else if(child.name == "WaterWallButton")
				myData.Add(child.name + ";" + (child.transform.FindChild("WaterWall")).transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + (child.transform.FindChild("WaterWall").transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("WaterWall")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("WaterWall")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.FindChild("WaterWall").localScale.y.ToString("F2", CultureInfo.InvariantCulture) + ";Button;" + ((child.transform.FindChild("Button")).transform.position.x).ToString("F2", CultureInfo.InvariantCulture) + "," + ((child.transform.FindChild("Button")).transform.position.y).ToString("F2", CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("Button")).transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + (child.transform.FindChild("Button")).transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.FindChild("Button").localScale.y.ToString("F2", CultureInfo.InvariantCulture));
			else if(child.name == "Rotator2" || child.name == "Rotator4")
				myData.Add(child.name + ";" + child.transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + child.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + child.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + ((Rotation)child.GetComponentInChildren(typeof(Rotation))).RotationSpeed + ";" + ((Rotation)child.GetComponentInChildren(typeof(Rotation))).Direction);	
			else if(child.name != "PipeEnd" && child.name != "PipeBend")
				myData.Add(child.name + ";" + child.transform.position.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) + ";" + child.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + ";" + child.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + "," + child.transform.localScale.y.ToString("F2", CultureInfo.InvariantCulture));
				
		}
			// Objective is 80 percent of WaterToWin, rounded up, with a floor of 1. For example,
			// 50 gives 40, 1 gives 1 and 0 is raised to 1.
			int objective= Mathf.CeilToInt((WaterToWin*80f)/100f);
		if (objective<1){objective=1;}
		// The objective uses the same field layout as a piece record, with the remaining fields
		// filled with zeros.
		myData.Add("Objective;" + objective + ",0;0;0,0");
		
		if(mode == "save")
		{
			// flag becomes 1 when LevelName is already in the name index. idx then holds either
			// that entry or the first free slot.
			int flag = 0;
			int idx = 0;
			string tmp = string.Empty;
			
			// The name index runs "MyCreated_0_Name", "MyCreated_1_Name" and so on, and scanning
			// stops at the first missing key.
			while (PlayerPrefs.HasKey ("MyCreated_" + idx + "_Name")) {
				tmp = PlayerPrefs.GetString("MyCreated_" + idx + "_Name");
				if(tmp == LevelName) {
					flag = 1;
					break;
				}
				idx = idx + 1;
			}
			// A new name is added at the first free index. An existing name keeps its entry, and
			// its lines below are overwritten.
			if (flag == 0)
				PlayerPrefs.SetString("MyCreated_" + idx + "_Name", LevelName);
			
			int lineIndex = 0;
			while (lineIndex < listCount(myData)) {
				// Lines are keyed by level name and line number, so saving under an existing name
				// replaces lines from 0 upward.
				PlayerPrefs.SetString("MyCreated_" + LevelName + "_" + lineIndex, myData[lineIndex]);
				lineIndex = lineIndex + 1;
			}
			PlayerPrefs.SetInt("MyCreated_" + LevelName + "_ID", LevelID);
			// Size records how many lines this save wrote. Higher-numbered lines left from a
			// longer earlier save are not removed.
			PlayerPrefs.SetInt("MyCreated_" + LevelName + "_Size", lineIndex);
		}
		else if(mode == "test")
		{
			//save current levelbuilder array to level 21
			structure.name = "EditorState";
			
			// Index 20 is the 21st level slot. After the rename above, later lookups of
			// "structure" (here and in UpdateShaders) no longer find this object.
			GUIManagerInst.levelControllerInst.Levels[20].Clear();

			int lineIndex = 0;
			while (lineIndex < listCount(myData)) {
				GUIManagerInst.levelControllerInst.Levels[20].Add(myData[lineIndex]);
				lineIndex = lineIndex + 1;
			}
						
			//don't draw editor state (for now)
			foreach (Transform child in structure.transform) {				
				// Each placed piece is pushed 15 units along z.
				child.position = new Vector3(child.position.x, child.position.y, child.position.z + 15);
			}
			
			//Generate level from levelbuilder array
			((LevelController)GameObject.Find("gameController").GetComponent(typeof(LevelController))).GenerateLevel(20);	
		}
		else if(mode == "publish")
			StartCoroutine(((DatabaseManager)GameObject.Find("Main Camera").GetComponent(typeof(DatabaseManager))).uploadLevel(myData));
	}

	/// <summary>
	/// Counts by enumerating, which for a List gives the same result as Count. An argument that is
	/// not IEnumerable makes the cast throw InvalidCastException.
	/// </summary>
	public virtual int listCount(object myList) {
		int i = 0;
		foreach (object item in (IEnumerable)myList) {
			i = i + 1;
		}
		
		return i;
	}
//Materials**********************************************************	
	public virtual void UpdateShaders() {
		// First resets each placed piece's shader and colours by its name. Then it repaints the
		// selection with the highlight colour (255, 0, 219), so the selected piece stands out from
		// the reset look.
		GameObject structure = null;
		
		Shader OPAQUE = Shader.Find("Specular");
		Shader TPSPEC= Shader.Find("Transparent/Specular");
		Shader OPBUMPED = Shader.Find("Mobile/Diffuse");
		Shader OPAQUESPEC = Shader.Find("Diffuse");
		Shader TPDIFF = Shader.Find("Transparent/Diffuse");
		Shader PDADD = Shader.Find("Particles/Additive");
		Shader TERBUMP = Shader.Find("Terrain/Four Layer Toon Modern");
		
		structure = GameObject.Find("structure");
		
		// If "structure" is missing, for example after a "test" run renamed it, the reset pass is
		// skipped but the selection is still highlighted.
		if(structure != null)
		
		foreach (Transform child in structure.transform) {
			if(child.name == "Block") {
				child.renderer.material.shader = OPAQUE;
				child.renderer.material.SetColor("_Color", new Color32(148, 167, 255, 255));
				child.renderer.material.SetColor("_SpecColor", new Color32(0, 171, 255, 128));
				child.renderer.material.SetFloat("_Shininess", 0.1f);	
			}
			else if(child.name == "Rotator2" || child.name == "Rotator4") {
				// On rotators only the Spinner child is recoloured.
				child.transform.Find("Spinner").renderer.material.shader = OPAQUE;
				child.transform.Find("Spinner").renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
				child.transform.Find("Spinner").renderer.material.SetColor("_SpecColor", new Color32(103, 103, 103, 0));
				child.transform.Find("Spinner").renderer.material.SetFloat("_Shininess", 0.3f);
			}
			else if(child.name == "BlueIceBlock" || child.name == "GreenIceBlock" || child.name == "BlockPit" || child.name == "GasWall" || child.name == "WaterWall" || child.name == "Gum") {
				child.renderer.material.shader = TPDIFF;
				child.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
			}
			else if(child.name == "Pit") {
				child.transform.Find("Pit").renderer.material.shader = TPDIFF;
				child.transform.Find("Pit").renderer.material.SetColor("_Color", new Color32(120, 120, 120, 255));
			}	
			else if(child.name == "ElevatorPair") {
				// Elevator and pipe pairs go down two levels: every child of every half is
				// recoloured.
				foreach (Transform child1 in child.transform) {
					foreach (Transform child2 in child1.transform) {
						child2.renderer.material.shader = OPAQUE;
						child2.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
						child2.renderer.material.SetColor("_SpecColor", new Color32(103, 103, 103, 0));
						child2.renderer.material.SetFloat("_Shininess", 0.1f);
					}
				}
			}
			else if(child.name == "PipePair") {
				foreach (Transform child1 in child.transform) {
					foreach (Transform child2 in child1.transform) {
						child2.renderer.material.shader = TPDIFF;
						child2.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
					}
				}		
			}
			else if(child.name == "GasWallButton" || child.name == "WaterWallButton") {
				foreach (Transform child1 in child.transform) {
						child1.renderer.material.shader = TPDIFF;
						child1.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));	
				}
				// Besides its child renderers, each wall-button pair resets the extra materials
				// listed in the button's ButtonScript.materials2.
				foreach(Material materialcheck2 in ((ButtonScript)child.Find("Button").transform.GetComponent(typeof(ButtonScript))).materials2) {
						materialcheck2.shader = TPDIFF;
						materialcheck2.SetColor("_Color", new Color32(255, 255, 255, 255));
				}
			}
			else if(child.name == "Star") {
				foreach (Transform child1 in child.transform) {
					if(child1.name == "Star") {
						child1.renderer.material.shader = OPAQUESPEC;
						child1.renderer.material.SetColor("_Color", new Color32(250, 255, 0, 255));
					}
					else {
						child1.renderer.material.shader = TPDIFF;
						child1.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
					}
				}		
			}
			else if(child.name == "End") {
				child.transform.Find("End").renderer.material.shader = TPDIFF;
				child.transform.Find("End").renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
			}
			else if(child.name == "Fire" || child.name == "Ice") {
				foreach (Transform child2 in child.transform) {
					// The child that shares the piece's name is skipped. That is the child
					// carrying the collider and particle emitter that translateScale adjusts.
					if(child2.name != child.name) {
						child2.renderer.material.shader = TPSPEC;
						child2.renderer.material.SetColor("_Color", new Color32(255, 255, 255, 255));
						child2.renderer.material.SetColor("_SpecColor", new Color32(255, 255, 255, 255));
						child2.renderer.material.SetFloat("_Shininess", 100);
					}
				}	
			}
			else if(child.name == "Water") {
				// Water pieces are three levels deep, and only their _TintColor is set; the shader
				// is left unchanged.
				foreach (Transform child1 in child.transform) {
					foreach (Transform child12 in child1.transform) {
						foreach (Transform child2 in child12.transform) {
							child2.renderer.material.SetColor("_TintColor", new Color32(45, 0, 255, 255));
						}
					}
				}	
			}
		}
		
		// Highlight pass. For elevators and pipes, Target2 is recoloured too and must be set.
		if(Target1 != null)
			if(Target1.name == "Block") {
				Target1.renderer.material.shader = OPAQUE;
				Target1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
				Target1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
				Target1.renderer.material.SetFloat("_Shininess", 0);
			}
			else if(Target1.name == "Rotator2" || Target1.name == "Rotator4") {
				Target1.transform.Find("Spinner").renderer.material.shader = OPAQUE;
				Target1.transform.Find("Spinner").renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
				Target1.transform.Find("Spinner").renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
				Target1.transform.Find("Spinner").renderer.material.SetFloat("_Shininess", 0);
			}
			else if(Target1.name == "BlueIceBlock" || Target1.name == "GreenIceBlock" || Target1.name == "BlockPit" || Target1.name == "GasWall" || Target1.name == "WaterWall" || Target1.name == "Gum") {
				Target1.renderer.material.shader = TPSPEC;
				Target1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
				Target1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
				Target1.renderer.material.SetFloat("_Shininess", 0);
			}
			else if(Target1.name == "Pit") {
				Target1.transform.Find("Pit").renderer.material.shader = TPSPEC;
				Target1.transform.Find("Pit").renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
				Target1.transform.Find("Pit").renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
				Target1.transform.Find("Pit").renderer.material.SetFloat("_Shininess", 0);
			}
			else if(Target1.name == "StartLoc") {
				foreach(Transform child1 in Target1.transform) {
					child1.renderer.material.shader = OPAQUE;
					child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
					child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
					child1.renderer.material.SetFloat("_Shininess", 0f);
				}
				foreach(Transform child2 in Target2.transform) {
					child2.renderer.material.shader = OPAQUE;
					child2.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
					child2.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
					child2.renderer.material.SetFloat("_Shininess", 0f);
				}
			}
			else if(Target1.name == "PipeStart") {
				foreach(Transform child1 in Target1.transform) {
					child1.renderer.material.shader = TPSPEC;
					child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
					child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
					child1.renderer.material.SetFloat("_Shininess", 0f);
				}
				foreach(Transform child2 in Target2.transform) {
					child2.renderer.material.shader = TPSPEC;
					child2.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
					child2.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
					child2.renderer.material.SetFloat("_Shininess", 0f);
				}
			}
			else if(Target1.name == "Button") {
					// A selected button recolours every child of its parent, so the wall it
					// controls is highlighted along with it.
					foreach(Transform child1 in Target1.transform.parent.transform) {
						child1.renderer.material.shader = TPDIFF;
						child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));	
						child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetFloat("_Shininess", 0f);
					}
				// The button's own extra materials get the highlight as well, matching the reset
				// pass above.
				foreach(Material materialcheck2 in ((ButtonScript)Target1.GetComponent(typeof(ButtonScript))).materials2) {
					materialcheck2.shader = TPDIFF;
						materialcheck2.SetColor("_Color", new Color32(255, 0, 219, 255));
					materialcheck2.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
						materialcheck2.SetFloat("_Shininess", 0f);
				}	
			}
			else if(Target1.name == "Star") {
				foreach(Transform child1 in Target1.transform) {
					if(child1.name == "Star") {
						child1.renderer.material.shader = OPAQUE;
						child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetFloat("_Shininess", 0);
					}
					else {
						child1.renderer.material.shader = TPSPEC;
						child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetFloat("_Shininess", 0);
					}
				}
			}
			else if(Target1.name == "End") {
				Target1.transform.Find("End").renderer.material.shader = TPSPEC;
				Target1.transform.Find("End").renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
				Target1.transform.Find("End").renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
				Target1.transform.Find("End").renderer.material.SetFloat("_Shininess", 0);
			}
			else if(Target1.name == "Fire" || Target1.name == "Ice") {
				foreach(Transform child1 in Target1.transform) {
					if(child1.name != Target1.name) {
						child1.renderer.material.shader = TPSPEC;
						child1.renderer.material.SetColor("_Color", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetColor("_SpecColor", new Color32(255, 0, 219, 255));
						child1.renderer.material.SetFloat("_Shininess", 0);
					}
				}
			}
			else if(Target1.name == "Water") {
				foreach(Transform child1 in Target1.transform) {
					foreach(Transform child12 in child1.transform) {
						foreach(Transform child2 in child12.transform) {
							// Water selection is shown by tint colour alone, the same way the
							// reset pass treats water.
							child2.renderer.material.SetColor("_TintColor", new Color32(248, 0, 255, 255));
						}
					}
				}
			}	
	}
}
