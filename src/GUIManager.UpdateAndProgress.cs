/*
 * Runs the per-frame behaviour of the menu and level-editor layer and provides helpers for
 * outlined labels and star-based progress. Update toggles the ad banner, handles debug language
 * keys, fades two looping sounds, moves between named views on the back key, polls a stored
 * purchase result, and reads touches. Outside the Editor view, touches spawn water and scroll the
 * level pages; in it, they select, move, rotate and scale the level editor's targets. View, scroll
 * offset and tap timings live in fields across frames, so each branch reads values left by earlier
 * frames. getProgress must fill the five chapter arrays before countStars or checkUnlockChapters
 * read them.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Text;
using System.ComponentModel;

//This script focuses on UI management, transitions and touch input.
public partial class GUIManager : MonoBehaviour
{
	//called on every frame, responsivble for UI loop, editor loop and scroll view loop
	public void Update ()
	{
		
		// Checked only every fifth frame; the else binds to the inner if, so the banner is shown
		// on the Victory view and hidden on every other view.
		if (Time.frameCount % 5 == 0) if (View != "Victory") AdmobAd.Instance().HideBannerAd (); else AdmobAd.Instance().ShowBannerAd ();
		//for testing purposes only
		if (Input.GetKeyDown (KeyCode.R)) {
			Symbolic = true;
			switchDict ("Chinese");
		} else if (Input.GetKeyDown (KeyCode.T)) {
			Symbolic = true;
			switchDict ("Japanese");
		} else if (Input.GetKeyDown (KeyCode.Y)) {
			Symbolic = true;
			switchDict ("Korean");
		} else if (Input.GetKeyDown (KeyCode.U)) {
			Symbolic = true;
			switchDict ("Russian");
		} else if (Input.GetKeyDown (KeyCode.I)) {
			Symbolic = false;
			switchDict ("German");
		} else if (Input.GetKeyDown (KeyCode.O)) {
			Symbolic = false;
			switchDict ("French");
		} else if (Input.GetKeyDown (KeyCode.P)) {
			Symbolic = false;
			switchDict ("Portuguese");
		} else if (Input.GetKeyDown (KeyCode.G)) {
			Symbolic = false;
			switchDict ("English");
		} else if (Input.GetKeyDown (KeyCode.H)) {
			Symbolic = false;
			switchDict ("Spanish");
		}
		
		//steam and ice volume settings
		if (Time.frameCount % 2 == 0) {
			// Runs on even frames only and lowers each setting by 0.05 per step. From 0.12 it goes
			// 0.07, 0.02, -0.03; a value that drops below zero is snapped to 0 on the next even
			// frame.
			if (SteamSetting > 0) {
				SteamSetting -= .05f;
				gameControllerObj.transform.FindChild ("Steam").GetComponent<AudioSource> ().volume = SteamSetting;
			} else if (SteamSetting < 0) {
				SteamSetting = 0;
				gameControllerObj.transform.FindChild ("Steam").GetComponent<AudioSource> ().volume = 0;
			}
			if (CondenseSetting > 0) {
				CondenseSetting -= .05f;
				gameControllerObj.transform.FindChild ("Ice").GetComponent<AudioSource> ().volume = CondenseSetting;
			} else if (CondenseSetting < 0) {
				CondenseSetting = 0;
				gameControllerObj.transform.FindChild ("Ice").GetComponent<AudioSource> ().volume = 0;
			}  
		} 
			//performs exit control (back action)
		if (Input.GetKeyDown (KeyCode.Escape))
			//quits game on home page
			if (View == "Home")
			    Application.Quit ();
			//if options, go back to home
			else if (View == "Options")
			    View = "Home";
			//if play select, go back to home
			else if (View == "PlaySelect")
			    View = "Home";
			//if level select, go back to play select
			else if (View == "LevelSelect") {
				View = "PlaySelect";
				Time.timeScale = 0;
			}
			//if pause, unpause
			else if (View == "OriginalPause") {
				View = "Play";
				Time.timeScale = 1;
			}
				//if play, pause
			else if (View == "Play") {
				View = "OriginalPause";
				Time.timeScale = 0;
			}
				//if credits, go back to options
			else if (View == "Credits") {
				View = "Options";
				Time.timeScale = 0;
			}
				//if victory, go to level select
			else if (View == "Victory")
				View = "LevelSelect";
			//perform purchases if needed
			if (checkPurchase) {
				// The Escape chain ends at the Victory branch, so this block runs on every frame
				// while checkPurchase is set, not only when the back key is pressed. Only the
				// "Purchase" key decides the outcome. Any value not matched below, including an
				// empty one, leaves checkPurchase set, so it is read again next frame.
				string PurchaseState = PlayerPrefs.GetString ("Purchase");
				string C = PlayerPrefs.GetString ("PurchaseState");
				string D = PlayerPrefs.GetString ("PurchaseAttempt");
				//if canceled
				if (PurchaseState == "Canceled") {
					// Each handled case clears the stored key and stops polling, so one purchase
					// result is applied once.
					checkPurchase = false;
					PlayerPrefs.SetString ("Purchase", string.Empty);
				} else if (PurchaseState == "small_pack") {
					gameControllerInst.WaterSpawners += 10;
					PlayerPrefs.SetInt ("WaterSpawners", gameControllerInst.WaterSpawners);
					PlayerPrefs.SetString ("Purchase", string.Empty);
					checkPurchase = false;
				} else if (PurchaseState == "medium_pack") {
					gameControllerInst.WaterSpawners += 25;
					PlayerPrefs.SetInt ("WaterSpawners", gameControllerInst.WaterSpawners);
					PlayerPrefs.SetString ("Purchase", string.Empty);
					checkPurchase = false;
				} else if (PurchaseState == "large_pack") {
					gameControllerInst.WaterSpawners += 150;
					PlayerPrefs.SetInt ("WaterSpawners", gameControllerInst.WaterSpawners);
					PlayerPrefs.SetString ("Purchase", string.Empty);
					checkPurchase = false;
				} else if (PurchaseState == "infinite_pack") {
					// The infinite pack stores -100 rather than adding to the count, and it is
					// saved the same way as the other packs.
					gameControllerInst.WaterSpawners = -100;
					PlayerPrefs.SetInt ("WaterSpawners", gameControllerInst.WaterSpawners);
					PlayerPrefs.SetString ("Purchase", string.Empty);
					checkPurchase = false;
				} else if (PurchaseState == "buy_all_levels") {
					unlockAllLevels ();
					PlayerPrefs.SetString ("Purchase", string.Empty);
					checkPurchase = false;
				}
			}
		//get touch count
		int touchCount = Input.touchCount;
		// Stays false unless a stationary touch or a LevelSelect drag happens this frame. While
		// false, the snap logic at the end of Update pulls scrollPosition toward a page.
		bool touched = false;
		if (View != "Editor") {
			if (touchCount > 0) {
				// Outside the editor only the first touch is read, and further fingers are
				// ignored.
				Touch touch = Input.GetTouch (0);
				//if touch begins
				if (touch.phase == TouchPhase.Began) {
					CurrentX = (int)touch.position.x;
					PreviousX = CurrentX;
					//if water
					if ((spawnWater) && Time.time > nextWaterTime) {
						Vector3 TouchPos = camera.ScreenToWorldPoint (touch.position);
						// ScreenToWorldPoint returns the camera's depth in z, so z is set to 0 to
						// put the stream on the play plane.
						TouchPos.z = 0;
						GameObject waterStream = (GameObject)Instantiate (Resources.Load ("WaterStream"), TouchPos, Quaternion.identity);
						Destroy (waterStream, 2);
						nextWaterTime = Time.time + .1f;
						
					}
				} else if (touch.phase == TouchPhase.Moved) {
					CurrentX = (int)touch.position.x;
					// endDelta is the horizontal pixel change since the last frame, and the page
					// scroll follows the finger by that amount.
					endDelta = CurrentX - PreviousX;
					PreviousX = CurrentX;
					if (View == "LevelSelect") {
						scrollPosition += endDelta;
						touched = true;
					}
					if (!SwipeLock) {
						// A single-frame drag over 70 px also jumps a whole page of 551 in the
						// drag direction. For endDelta = -90, the scroll moves -90 and then -551.
						// SwipeLock blocks further jumps until the snap logic settles on a page.
						if (Math.Abs (endDelta) > 70 && View == "LevelSelect") {
							scrollPosition += (endDelta / Math.Abs (endDelta)) * 551;
							SwipeLock = true;
						}
					}
					if ((spawnWater) && Time.time > nextWaterTime) {
						Vector3 TouchPos = camera.ScreenToWorldPoint (touch.position);
						TouchPos.z = 0;
						GameObject waterStream = (GameObject)Instantiate (Resources.Load ("WaterStream"), TouchPos, Quaternion.identity);
						Destroy (waterStream, 2);
						nextWaterTime = Time.time + .1f;
						
					}
				}else if(touch.phase == TouchPhase.Stationary){
					touched = true;
					if ((spawnWater) && Time.time > nextWaterTime) {
						Vector3 TouchPos = camera.ScreenToWorldPoint (touch.position);
						TouchPos.z = 0;
						GameObject waterStream = (GameObject)Instantiate (Resources.Load ("WaterStream"), TouchPos, Quaternion.identity);
						Destroy (waterStream, 2);
						nextWaterTime = Time.time + .1f;
						
					}
				}
			}
		}
		//only apply to editor
		if (View == "Editor")
			if (touchCount == 2) {
				Touch firstTouch = Input.GetTouch (0);
				Touch secondTouch = Input.GetTouch (1);
				// The ray through the point between the two fingers picks the world point the
				// pinch centres on.
				Vector2 midpoint = new Vector2 ((firstTouch.position.x + secondTouch.position.x) / 2, (firstTouch.position.y + secondTouch.position.y) / 2);
				Ray ray = Camera.main.ScreenPointToRay (midpoint);
				RaycastHit hit;
				float FirstTouchRotation;
				//if touch just started, figure out mid point, amd also save scale and rotation values, set lastmidpoint
				if (firstTouch.phase == TouchPhase.Began || secondTouch.phase == TouchPhase.Began) {

					// Starting values are captured only when the ray hits something; otherwise
					// lastRotation and lastScale keep their values from the previous gesture.
					if (Physics.Raycast (ray, out hit)) {
						LastMidPoint = hit.point;
						if (levelEditorInst.Target1 != null) {
							levelEditorInst.unroundedPosition = levelEditorInst.Target1.transform.position;
							// For StartLoc the scale is taken from its child "Top" instead of the
							// object itself, and EndLoc below is handled the same way.
							if (levelEditorInst.Target1.name != "StartLoc")
								levelEditorInst.unroundedScale = levelEditorInst.Target1.transform.localScale;
							else if (levelEditorInst.Target1.name == "StartLoc")
								levelEditorInst.unroundedScale = levelEditorInst.Target1.transform.Find ("Top").transform.localScale;
						}
						if (levelEditorInst.Target2 != null) {
							levelEditorInst.unroundedPosition2 = levelEditorInst.Target2.transform.position;
							if (levelEditorInst.Target2.name != "EndLoc")
								levelEditorInst.unroundedScale2 = levelEditorInst.Target2.transform.localScale;
							else if (levelEditorInst.Target2.name == "EndLoc")
								levelEditorInst.unroundedScale2 = levelEditorInst.Target2.transform.Find ("Top").transform.localScale;
						}
						// The slope between the fingers goes through Atan and is turned into
						// degrees using 3.14, so the result lies within about ±90.
						FirstTouchRotation = Mathf.Atan ((secondTouch.position.y - firstTouch.position.y) / (secondTouch.position.x - firstTouch.position.x)) * 180 / 3.14f;
						lastRotation = FirstTouchRotation;
						float StartingDistance = Vector2.Distance (firstTouch.position, secondTouch.position);
						lastScale = StartingDistance;
					}
				}
				//calculate rotation
				if (firstTouch.position.x > secondTouch.position.x) //flips rotation if object is going around a full 360. 
					FirstTouchRotation = Mathf.Atan ((secondTouch.position.y - firstTouch.position.y) / (secondTouch.position.x - firstTouch.position.x)) * 180 / 3.14f;
				else //normal 
					FirstTouchRotation = Mathf.Atan ((firstTouch.position.y - secondTouch.position.y) / (firstTouch.position.x - secondTouch.position.x)) * 180 / 3.14f;
				// Atan jumps from about +90 to -90 when the finger line passes vertical, and that
				// gives a step near 180 that this check drops. Only steps under 70 degrees rotate
				// the target, but lastRotation is always updated, so the next step is measured
				// from the new angle.
				if (Mathf.Abs (FirstTouchRotation - lastRotation) < 70) //make sure rotation is not flipping too quickly
					levelEditorInst.translateRotation (FirstTouchRotation - lastRotation);
				lastRotation = FirstTouchRotation;
				float CurrentDistance = Vector2.Distance (firstTouch.position, secondTouch.position); //translate scale
				// The change in finger distance in screen pixels is passed with the current angle;
				// spreading the fingers gives a positive value.
				levelEditorInst.translateScale (CurrentDistance - lastScale, FirstTouchRotation); //scale
				lastScale = CurrentDistance;
			} else if (touchCount == 1) { //if there is one touch
				Touch touch = Input.GetTouch (0); //get touch
				if (touch.phase == TouchPhase.Began) { //if the touch has just began
					if (levelEditorInst.Target1 != null) //record current positions for all possible objects on the mousedown
						levelEditorInst.unroundedPosition = levelEditorInst.Target1.transform.position;
					if (levelEditorInst.Target2 != null)
						levelEditorInst.unroundedPosition2 = levelEditorInst.Target2.transform.position;
					// A new single touch resets the movement measures. selected = 1 marks a touch
					// that has not moved yet, and MagDelta will add up the path length in pixels.
					touchHasEnded = false;
					selected = 1;
					CurrentY = (int)touch.position.y;
					PreviousY = CurrentY;
					timeTouchPhaseStart = Time.time;
					MagDelta = 0;
					LastTouchPosition = touch.position;
					//Manage double taps store times
					if (SecondTap) {
						SecondTapStart = Time.time;
					} else {
						FirstTapStart = Time.time;
						FirstTapLocStart = touch.position;
					}

					// Screen coordinates are rescaled to the reference resolution so the fixed
					// limits below hold on any screen. With width 1920 and optimalWidth 1280, a
					// touch at x 300 gives TapWidth 200, which lies inside the button column.
					float TapHeight = touch.position.y / height * optimalHeight;

					float TapWidth = touch.position.x / width * optimalWidth;
					//I know that there is a ton of numbers being written, but this is because of aspect ratio changes
					//button press

					if (!(TapWidth >= 260 || TapHeight <= 50 || TapHeight >= 635 || ItemsSlide < 1)) { //if the tap is in the button area
						levelEditorInst.Target2 = emptyGameObject;
						PressButton (touch.position.y, touch.position.x);
						Instatiation = true;
					} else if (!(TapWidth <= 1000 || TapHeight >= 300)) { //if the tap is in the inspections area
						InspectorLockout = true;
					}
					Ray ray = Camera.main.ScreenPointToRay (touch.position);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit))
						LastHit = hit.point;
				} else if (touch.phase == TouchPhase.Canceled)
					selected = -1;
				else if (touch.phase == TouchPhase.Moved) {//if touch has moved...
					// Any movement clears selected, so on release only the MagDelta threshold can
					// still count the touch as a tap.
					selected = -1;
					CurrentY = (int)touch.position.y;
					endDelta2 = CurrentY - PreviousY;
					PreviousY = CurrentY;
					totalDelta2 += endDelta2;
					MagDelta = (int)(MagDelta + (touch.position - LastTouchPosition).magnitude);
					LastTouchPosition = touch.position;
					//translate movements based on screen and ray settings
					if (Instatiation) {
						Ray ray = Camera.main.ScreenPointToRay (touch.position);
						RaycastHit hit;
						if (Physics.Raycast (ray, out hit))
							levelEditorInst.updatePosition (hit.point.x, hit.point.y);
					} else if (!InspectorLockout) {
						Ray ray = Camera.main.ScreenPointToRay (touch.position);
						RaycastHit hit;
						if (Physics.Raycast (ray, out hit)) {
							// Hits 15 or more world units from the previous one are not applied,
							// yet LastHit is still updated. The drag then continues from the new
							// point instead of leaping there.
							if (Vector2.Distance (hit.point, LastHit) < 15) //Fix for "Flinging"
								levelEditorInst.translatePosition (hit.point.x - LastHit.x, hit.point.y - LastHit.y);
							LastHit = hit.point;
						}
					}
				} else if (touch.phase == TouchPhase.Ended) {
					//object selections
					touchHasEnded = true;
					InspectorLockout = false;
					FirstTapEnd = Time.time;
					FirstTapLocEnd = touch.position;
					// A second tap ending within 0.5 s of the first tap's start, and within 200 px
					// of where it began, clears both targets. FirstTapStart is then pushed a
					// second before FirstTapEnd, so the check below cannot turn this tap into the
					// first half of another double tap.
					if (SecondTap) {
						SecondTapEnd = Time.time;
						if (SecondTapEnd - FirstTapStart < .5f)
							if ((touch.position - FirstTapLocStart).magnitude < 200) {
								levelEditorInst.Target1 = emptyGameObject;
								levelEditorInst.Target2 = emptyGameObject;
							}
						SecondTap = false;
						FirstTapStart = FirstTapEnd - 1;
					}
					// A tap shorter than 0.5 s that moved under 100 px arms SecondTap. The check
					// after the touch handling disarms it if no second tap begins within 0.3 s of
					// the release.
					if (!SecondTap)
						if (FirstTapEnd - FirstTapStart < .5f)
							if ((FirstTapLocEnd - FirstTapLocStart).magnitude < 100) {
								SecondTap = true;
								
							} else
								SecondTap = false;
					// A touch counts as a tap if it never reached the Moved phase or its path
					// stayed under 20 px.
					if (selected > -1 || MagDelta < 20) //has not moved too far
					{
						if (ItemsSlide >= 1 && Instatiation) 
							levelEditorInst.BumptoCenter ();
						//depending on object area being pressed...
						else if (!(touch.position.x / width * optimalWidth <= 358) && ItemsSlide >= 1 || ItemsSlide <= 0) {
							
							Ray ray = Camera.main.ScreenPointToRay (touch.position);
							RaycastHit hit;
							// A sphere cast of radius 1.5 is used rather than a thin ray, so small
							// parts can be picked without an exact hit.
							if (Physics.SphereCast (ray, 1.5f, out hit)) {
								
								if (hit.transform.name != "Background" && hit.transform.name != "Grid")
									if (hit.transform.parent.name == "StartLoc" || hit.transform.parent.name == "EndLoc") {
										levelEditorInst.Target1 = hit.transform.parent.transform.parent.transform.Find ("StartLoc").gameObject;
										levelEditorInst.Target2 = hit.transform.parent.transform.parent.transform.Find ("EndLoc").gameObject;
										if (hit.transform.parent.name == "StartLoc")
											levelEditorInst.ElevatorSelected = 1;
										else
											levelEditorInst.ElevatorSelected = 2;
										levelEditorInst.ElevatorSpeedString = ((Elevator)(hit.transform.parent.transform.GetComponent (typeof(Elevator)))).mvmntTime.ToString ("n2");
										// The separation shown is twice the absolute local y of
										// the "Top" child, formatted with two decimals like the
										// speed.
										levelEditorInst.StringSeparation = (2 * Mathf.Abs (hit.transform.parent.Find ("Top").transform.localPosition.y)).ToString ("n2");
										
									} else {
										
										// A button is paired with its sibling gas wall if one
										// exists, otherwise with its water wall. Selecting a wall
										// marks ElevatorSelected as 2.
										if (hit.transform.parent.name != "structure" && (hit.transform.name == "Button" || hit.transform.name == "GasWall" || hit.transform.name == "WaterWall")) {
												
												levelEditorInst.Target1 = hit.transform.parent.transform.Find ("Button").gameObject;
												if (hit.transform.parent.transform.Find ("GasWall") != null)
													levelEditorInst.Target2 = hit.transform.parent.transform.Find ("GasWall").gameObject;
												else
													levelEditorInst.Target2 = hit.transform.parent.transform.Find ("WaterWall").gameObject;
												if (hit.transform.name == "Button")
													levelEditorInst.ElevatorSelected = 1;
												else
													levelEditorInst.ElevatorSelected = 2;
											} else if (hit.transform.name == "PipeStart" || hit.transform.name == "PipeEnd") {
												
												// Pipe ends are found on the grandparent, so both
												// ends of the picked pipe are selected together.
												levelEditorInst.Target1 = hit.transform.parent.transform.parent.Find ("PipeStart").gameObject;
												levelEditorInst.Target2 = hit.transform.parent.transform.parent.Find ("PipeEnd").gameObject;
												if (hit.transform.name == "PipeStart")
													levelEditorInst.ElevatorSelected = 1;
												else
													levelEditorInst.ElevatorSelected = 2;
											} else if (hit.transform.parent.name == "structure") {
												// For plain level pieces, the code climbs at most
												// three levels to find the object directly under
												// "structure" and selects it alone, with Target2 set
												// to the empty object.
												levelEditorInst.Target1 = hit.transform.gameObject;
												levelEditorInst.Target2 = emptyGameObject;
											} else if (hit.transform.parent.transform.parent.name == "structure") {
												levelEditorInst.Target1 = hit.transform.parent.transform.gameObject;
												levelEditorInst.Target2 = emptyGameObject;
											} else if (hit.transform.parent.transform.parent.transform.parent.name == "structure") {
												levelEditorInst.Target1 = hit.transform.parent.transform.parent.transform.gameObject;
												levelEditorInst.Target2 = emptyGameObject;
											}
									}
								// A picked spinner loads its speed into the editor, and a
								// Direction of 0 maps to RotationDirection true.
								if (hit.transform.name == "Spinner") {
									levelEditorInst.RotationSpeed = ((Rotation)(hit.transform.GetComponent (typeof(Rotation)))).RotationSpeed;
									if (((Rotation)(hit.transform.GetComponent (typeof(Rotation)))).Direction == 0)
										levelEditorInst.RotationDirection = true;
									else
										levelEditorInst.RotationDirection = false;
								}
							}
						}
					}
					// Per-gesture state is cleared on every release, tap or drag, before the
					// shaders are refreshed.
					ActiveButton = string.Empty;
					Instatiation = false;
					totalDelta2 = 0;
					levelEditorInst.UpdateShaders ();
				}
			}
		if (SecondTap)
			if (!(Time.time - FirstTapEnd <= .3f))
				SecondTap = false;
		// Pages rest at 0, -1100 and -2200, and each frame without a touch moves the scroll 70
		// toward the nearest page. Each snap window is 80 wide, larger than the 70 step, so the
		// value always lands inside one. For example, -600 falls to -670 and continues to -1090,
		// which snaps to -1100 and releases SwipeLock.
		if (!touched) {
			if (scrollPosition >= 40)
				scrollPosition -= 70;
			else if ((scrollPosition <= -40 && scrollPosition > -550))
				scrollPosition += 70;
			else if (scrollPosition > -40 && scrollPosition < 40) {
				scrollPosition = 0;
				SwipeLock = false;
			} else if (scrollPosition >= -1060)
				scrollPosition -= 70;
			else if (scrollPosition <= -1140 && scrollPosition > -1650)
				scrollPosition += 70;
			else if (scrollPosition > -1140 && scrollPosition < -1060) {
				scrollPosition = -1100;
				SwipeLock = false;
			} else if (scrollPosition >= -2160)
				scrollPosition -= 70;
			else if (scrollPosition <= -2240)
				scrollPosition += 70;
			else if (scrollPosition > -2240 && scrollPosition < -2160) {
				scrollPosition = -2200;
				SwipeLock = false;
			}
		
		}
			
	}
	//draws a label ontop of another.
	public void WhiteInspectorOutline (string words, int xLocation, int yLocation, int width, int height)
	{
		// The text is drawn eight times, offset one pixel toward each neighbouring direction with
		// the current skin, leaving the outline around the spot at xLocation, yLocation.
		GUI.Label (new Rect (xLocation + 1, yLocation + 0, width, height), words);
		GUI.Label (new Rect (xLocation + 1, yLocation - 1, width, height), words);
		GUI.Label (new Rect (xLocation - 1, yLocation - 1, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation + 1, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation - 1, width, height), words);
		GUI.Label (new Rect (xLocation + 1, yLocation + 1, width, height), words);
		GUI.Label (new Rect (xLocation - 1, yLocation + 1, width, height), words);
		GUI.Label (new Rect (xLocation - 1, yLocation + 0, width, height), words);
	}

	/// <summary>
	/// Draws the same eight-label outline with two-pixel offsets using the IceChapter skin, and
	/// that skin stays set afterwards.
	/// </summary>
	public void WhiteChapterOutline (string words, int xLocation, int yLocation, int width, int height)
	{
		GUI.skin = IceChapter;
		GUI.Label (new Rect (xLocation + 2, yLocation + 0, width, height), words);
		GUI.Label (new Rect (xLocation + 2, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation + 2, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation + 0, width, height), words);
	}
	
	//draws a label ontop of another.
	public void WhiteButtonOutline (string words, int xLocation, int yLocation, int width, int height)
	{
		// Uses MenuWhiteSkin for the two-pixel outline, then restores ButtonSkin so later buttons
		// draw with it.
		GUI.skin = MenuWhiteSkin;
		GUI.Label (new Rect (xLocation + 2, yLocation + 0, width, height), words);
		GUI.Label (new Rect (xLocation + 2, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation + 0, yLocation - 2, width, height), words);
		GUI.Label (new Rect (xLocation + 2, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation + 2, width, height), words);
		GUI.Label (new Rect (xLocation - 2, yLocation + 0, width, height), words);
		GUI.skin = ButtonSkin;
	}
	
	//unlocks a chapter if player has enough stars
	public void checkUnlockChapters ()
	{
		// A first level holding -1 means the chapter is locked. Once TotalStars reaches the
		// chapter's threshold, the entry is set to 0 in memory only, and nothing is saved here.
		if (TotalStars >= Chapter1Unlock && Chapter1Stars [0] == -1)
			Chapter1Stars [0] = 0;
		if (TotalStars >= Chapter2Unlock && Chapter2Stars [0] == -1)
			Chapter2Stars [0] = 0;
		if (TotalStars >= Chapter3Unlock && Chapter3Stars [0] == -1)
			Chapter3Stars [0] = 0;
		if (TotalStars >= Chapter4Unlock && Chapter4Stars [0] == -1)
			Chapter4Stars [0] = 0;
		if (TotalStars >= Chapter5Unlock && Chapter5Stars [0] == -1)
			Chapter5Stars [0] = 0;
	}
	
	//totals the stars earned in each chapter
	public void countStars ()
	{
		// Entries of 0 or below (locked levels and levels with no stars) are skipped. For entries
		// 3, 2, -1, the chapter total is 5. Each chapter total is reset first, while TotalStars is
		// only added to.
		TotalChapter1Stars = 0;
		for (int i = 0; i != 20; ++i) {
			if (Chapter1Stars [i] > 0) {
				TotalChapter1Stars += Chapter1Stars [i];
				TotalStars += Chapter1Stars [i];
			}
		}
		TotalChapter2Stars = 0;
		for (int i = 0; i != 20; ++i) {
			if (Chapter2Stars [i] > 0) {
				TotalChapter2Stars += Chapter2Stars [i];
				TotalStars += Chapter2Stars [i];
			}
		}
		TotalChapter3Stars = 0;
		for (int i = 0; i != 20; ++i) {
			if (Chapter3Stars [i] > 0) {
				TotalChapter3Stars += Chapter3Stars [i];
				TotalStars += Chapter3Stars [i];
			}
		}
		TotalChapter4Stars = 0;
		for (int i = 0; i != 20; ++i) {
			if (Chapter4Stars [i] > 0) {
				TotalChapter4Stars += Chapter4Stars [i];
				TotalStars += Chapter4Stars [i];
			}
		}
		TotalChapter5Stars = 0;
		for (int i = 0; i != 20; ++i) {
			if (Chapter5Stars [i] > 0) {
				TotalChapter5Stars += Chapter5Stars [i];
				TotalStars += Chapter5Stars [i];
			}
		}
	}
	//loads progress into arrays
	public void getProgress ()
	{
		// Each entry is read from the key "Stars<chapter>.<index>". A missing key is stored as -1
		// right away, so later loads always find all 20 keys of each chapter.
		Chapter1Stars = new int[20];
		for (int i = 0; i != 20; ++i) {
			if (PlayerPrefs.HasKey ("Stars1." + i))
				Chapter1Stars [i] = PlayerPrefs.GetInt ("Stars1." + i);
			else {
				Chapter1Stars [i] = -1;
				PlayerPrefs.SetInt ("Stars1." + i, -1);
			}
		}
		Chapter2Stars = new int[20];
		for (int i = 0; i != 20; ++i) {
			if (PlayerPrefs.HasKey ("Stars2." + i))
				Chapter2Stars [i] = PlayerPrefs.GetInt ("Stars2." + i);
			else {
				Chapter2Stars [i] = -1;
				PlayerPrefs.SetInt ("Stars2." + i, -1);
			}
		}
		Chapter3Stars = new int[20];
		for (int i = 0; i != 20; ++i) {
			if (PlayerPrefs.HasKey ("Stars3." + i))
				Chapter3Stars [i] = PlayerPrefs.GetInt ("Stars3." + i);
			else {
				Chapter3Stars [i] = -1;
				PlayerPrefs.SetInt ("Stars3." + i, -1);
			}
		}
		Chapter4Stars = new int[20];
		for (int i = 0; i != 20; ++i) {
			if (PlayerPrefs.HasKey ("Stars4." + i))
				Chapter4Stars [i] = PlayerPrefs.GetInt ("Stars4." + i);
			else {
				Chapter4Stars [i] = -1;
				PlayerPrefs.SetInt ("Stars4." + i, -1);
			}
		}
		Chapter5Stars = new int[20];
		for (int i = 0; i != 20; ++i) {
			if (PlayerPrefs.HasKey ("Stars5." + i))
				Chapter5Stars [i] = PlayerPrefs.GetInt ("Stars5." + i);
			else {
				Chapter5Stars [i] = -1;
				PlayerPrefs.SetInt ("Stars5." + i, -1);
			}
		}
		// Without OwnsGame, the first level of chapters 2 and 3 is opened in memory. The saved
		// keys keep their stored values.
		if (!OwnsGame) {
			if (Chapter2Stars [0] < 0)
				Chapter2Stars [0] = 0;
			if (Chapter3Stars [0] < 0)
				Chapter3Stars [0] = 0;
		} 
	}
}
