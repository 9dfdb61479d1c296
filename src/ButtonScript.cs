/*
 * Animates a button and its sibling WaterWall or GasWall, and removes that wall when a permitted
 * object enters the button's trigger. Start finds the sibling and the GUIManager; Update steps a
 * frame number back and forth to scroll the button texture and swap the wall's material;
 * OnTriggerEnter plays a sound, moves the button under structure and destroys the old parent.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	//mostly unused variables, functions involved in manual wall lever originally
	public bool HasBeenEnabled;
	public Material[] materials2;
	
	//timer Variables
	public float changeInterval = 0.001f;
	
	public int LastIndex;
	public int PatternNumber;
	public bool Direction;
	public Transform Sibling;
	public bool Pulse = true;
	
	public GUIManager GUIControllerObj;
	
	public float xSize;
	public float ySize;
	
	public float NextFrameTime;
	/*
	The illustrious button code which can control whether various walls are enabled or if a level gets completed
	*/
	public void Start () 
	{
		changeInterval = 0.4f;
		
		GUIControllerObj = (GameObject.Find("Main Camera").GetComponent(typeof(GUIManager)) as GUIManager);
	
		// The last WaterWall or GasWall child found becomes Sibling, which Start reads at once, so
		// the parent must have one.
		foreach (Transform trans in transform.parent.transform)
		{
			if (trans.name == "WaterWall")
				Sibling = (transform.parent.FindChild("WaterWall")).transform;
			else if (trans.name == "GasWall")
				Sibling = (transform.parent.FindChild("GasWall")).transform;
		}

		NextFrameTime = Time.time + changeInterval;
		ySize = Sibling.transform.localScale.y;
		xSize = Sibling.transform.localScale.x;
	}
	
	public void Update ()
   	{
   	if (Pulse)
   	{
   	
   	//sets texture to be alternated and other such fun things
	  	if (Time.time > NextFrameTime)
	  	{
	  	
	  		// Every 0.05 seconds the frame ping-pongs between 0 and 10; NextFrameTime is advanced
	  		// rather than reset, so late frames catch up.
	  		if (Direction)
	  		{
		  		PatternNumber += 1;
		  		NextFrameTime += 0.05f;
		  	}
		  	else
		  	{
		  		PatternNumber -= 1;
		  		NextFrameTime += 0.05f;
		  	}
		  	
		  	if (PatternNumber > 10)
		  	{
			  	PatternNumber = 10;
			  	Direction = false;
			}
		  	else if (PatternNumber < 0)
		  	{
			  	PatternNumber = 0;
			  	Direction = true;
			}
			
			
			// The button texture is a strip of 12 frames; frame n shows offset n/12.
			Vector2 size = new Vector2(1.0f/12.0f, 1.0f);
			
			
			renderer.material.mainTextureScale = size;
			renderer.material.mainTextureOffset = new Vector2((PatternNumber/12.0f), 0f);
			
			if (Sibling != null)
			{
				ySize = Sibling.transform.localScale.y;
				xSize = Sibling.transform.localScale.x;
		
				// Wall tiling follows its scale: x scale 2 gives 2*6/16 = 0.75, y scale 2 gives
				// 1.5.
				Vector2 size2 = new Vector2(1.0f *(xSize * 96f/16f)/16f, 1.0f * (ySize * 1.50f/2.0f));
			
				// The per-renderer copy from the previous material read is destroyed before the
				// shared one is assigned; materials2 needs at least 11 entries.
				Destroy(Sibling.renderer.material);
				Sibling.renderer.sharedMaterial = materials2[PatternNumber];
				Sibling.renderer.material.mainTextureScale = size2;
			} else
			{
					// With no wall left, pulsing stops on the last frame.
					Pulse = false;
					renderer.material.mainTextureOffset = new Vector2(11f/12.0f, 0f);
			}
 		} 
		}	
	}
	
	public void OnTriggerEnter (Collider other)
	{
		// Fires once and not in the Editor view; blue ice cannot open a gas wall and green ice
		// cannot open a water wall.
		if (HasBeenEnabled == false && GUIControllerObj.View != "Editor") 
		{
			if (other.name == "BlueIceBlock" && Sibling.name == "GasWall")
				return;
			else if (other.name == "GreenIceBlock" && Sibling.name == "WaterWall")
				return;
			
			((GameObject.Find("gameController").transform.FindChild("ButtonWall")).GetComponent(typeof(AudioSource)) as AudioSource).Play();
			GameObject objToDestroy;
			objToDestroy = transform.parent.gameObject;
			// The button moves under structure first, since destroying the parent also destroys
			// its children.
			transform.parent = GameObject.Find("structure").transform;
			Destroy(objToDestroy);
			
			HasBeenEnabled = true;
		}
 	}
}
