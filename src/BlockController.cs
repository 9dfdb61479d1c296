/*
 * Slides a block in one of four directions until it meets something on Mask, then freezes its
 * rigidbody. A Move call casts a ray, picks a Destination (just short of a wall, onto a Gum or
 * BlockPit object, or 50 units away when nothing is hit) and sets a direction flag. FixedUpdate
 * then interpolates the position from initialPosition toward Destination over time. While a flag
 * is set and no gum or pit is targeted, FixedUpdate calls the same Move method again each step to
 * refresh the target, and short edge rays stop the block early when something other than gum or a
 * pit touches its leading face. On arrival it plays one sound through gameController and, for a
 * pit, destroys the pit and turns the block dark and transparent.
 */
using UnityEngine;

public class BlockController : MonoBehaviour 
{
	/*
	 * This script controls the blocks general movent this includes 
	 * slowly sliding into a position while removing the animation and 
	 * sliding collider
	 */
	
	//Start Script Variables
	
	//Block Movent Variables
	private bool IsMoving = false;
	private bool PreviousIsMoving = false;
	
	//Able to see if you are a user controllable block at the moment
	public bool Controller;
	/// <summary>
	/// Direction flags, each -1, 0 or 1: set by the Move methods, cleared on arrival or when
	/// blocked, and read at the end of FixedUpdate to repeat the move.
	/// </summary>
	public int HorizontalMovement = 0;
	public int VerticalMovement = 0;
	/// <summary>
	/// Layers seen by every raycast here, both the long target ray and the short edge probes.
	/// </summary>
	public LayerMask Mask;
 
 	//This is what helps us line the block slowly into place
	private RaycastHit hit;
    /// <summary>
    /// Target of the current slide; it equals the position while at rest, which is how FixedUpdate
    /// tells moving from stopped.
    /// </summary>
    public Vector3 Destination = new Vector3(0, 0, 0);
    private Vector3 Source = new Vector3(0, 0, 0);
    private Ray ray;
    /// <summary>
    /// Time the slide began; elapsed time since then, times speed, gives the distance travelled.
    /// </summary>
    public float StartTime = 0;
    /// <summary>
    /// Straight-line distance from initialPosition to Destination, the divisor that turns distance
    /// covered into a lerp fraction.
    /// </summary>
    public float JourneyLength = 0;
    public float DistanceCovered = 0;
    /// <summary>
    /// Units per second; Start replaces this with 45.
    /// </summary>
    private float speed = 30;
    public bool Locked = false; 
    
    /// <summary>
    /// Set when a move targets a BlockPit or Gum object; they stop the repeated Move calls and
    /// trigger the arrival handling in FixedUpdate.
    /// </summary>
    private bool Pited = false;
    private bool Gumed = false;
    
    private GameObject myPit;
    private GameObject myGum;
    
    //AUDIO
    public string SoundToPlay = "";
    /// <summary>
    /// Holder of the BlockGum, BlockPit and BlockWall audio children; found by name in Start, so it
    /// must exist by then.
    /// </summary>
    private GameObject gameControllerObj;
	
	/// <summary>
	/// Zero means not yet set: the first Move call records the position and StartTime, and later
	/// calls keep them, so the slide interpolates from this point.
	/// </summary>
	public Vector3 initialPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// Half the block's x scale, used to stop its face rather than its centre at a wall and to size
	/// the edge probes.
	/// </summary>
	public float halfDistance;
	
	//End of Variables, Start of Script
	
	public void Start()
	{
		speed = 45;
		Source = transform.position;
		// Destination equal to the position keeps FixedUpdate in its stopped branch until a Move
		// call.
		Destination = transform.position;
		
		gameControllerObj = GameObject.Find("gameController");
		
		halfDistance = (transform.localScale.x / 2);
	}
	
	/// <summary>
	/// Sets up a leftward slide; MoveRight, MoveUp and MoveDown repeat the same steps for their own
	/// axis and sign.
	/// </summary>
	public void MoveLeft ()
	{
	    ray.direction = new Vector3(-1, 0, 0);
		ray.origin = transform.position;
			    
		//Enables translation
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionX;
		
		// Only the first call in a slide resets the start point and clock; repeated calls from
		// FixedUpdate leave them alone so the lerp keeps progressing.
		if (initialPosition == Vector3.zero)
		{
			initialPosition = transform.position;
			StartTime = Time.time;
		}
		
		// Looks up to 100 units ahead for anything on Mask.
		if (Physics.Raycast (ray, out hit, 100, Mask))
		{
			if (hit.collider.name == "Gum" || hit.collider.name == "BlockPit")
			{
 				// Gum or pit: aim at the object's centre, one unit lower in z so the block ends in
 				// front of it.
 				Destination = hit.collider.transform.position;
				Destination.z = Destination.z - 1;
				HorizontalMovement = -1;
			
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
				
				Locked = true;
				
				SoundToPlay = "Gum";
				
				// The pit sound overrides the gum sound set just above, and the hit object is kept
				// so FixedUpdate can destroy it on arrival.
				if (hit.collider.name == "BlockPit")
				{
					SoundToPlay = "Pit";
					Pited = true;
					myPit = hit.collider.gameObject;
				} else
				{
					Gumed = true;
					myGum = hit.collider.gameObject;
				}
			}
			else if (!Gumed && !Pited)
			{
				// A wall hit only counts when no gum or pit is already targeted, so it cannot
				// replace that target.
				SoundToPlay = "Wall";
				Destination = hit.point;
				// Moving left, the hit point lies on the wall's right face; adding halfDistance
				// places the centre so the block's left face touches it. Example: a hit at x 3
				// with halfDistance 1 gives x 4.
				Destination.x = Destination.x + halfDistance;
				HorizontalMovement = -1;
				
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
			}
		} else
		{
			// Nothing within 100 units: aim 50 units further along the axis.
			Destination = transform.position;
			Destination.x = Destination.x - 50;
			HorizontalMovement = -1;
		
			JourneyLength = Vector3.Distance(initialPosition, Destination);
			DistanceCovered = 0;
			Source = transform.position;
		}
	}
		
	/// <summary>
	/// Mirror of MoveLeft along +x; the wall offset subtracts halfDistance because the hit lies on
	/// the wall's left face.
	/// </summary>
	public void MoveRight ()
	{
		if (initialPosition == Vector3.zero)
		{
			initialPosition = transform.position;
			StartTime = Time.time;
		}
		ray.direction = new Vector3(1, 0, 0);
		ray.origin = transform.position;
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionX;
		
		if (Physics.Raycast (ray, out hit, 100, Mask))
		{
			if (hit.collider.name == "Gum" || hit.collider.name == "BlockPit")
			{
 				Destination = hit.collider.transform.position;
				Destination.z = Destination.z - 1;
				HorizontalMovement = 1;
			
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
				
				Locked = true;
				
				SoundToPlay = "Gum";

				if (hit.collider.name == "BlockPit")
				{
					SoundToPlay = "Pit";
					Pited = true;					
					myPit = hit.collider.gameObject;
				} else
				{
					Gumed = true;
					myGum = hit.collider.gameObject;
				}
			}
			else if (!Gumed && !Pited)
			{
				SoundToPlay = "Wall";
				Destination = hit.point;
				Destination.x = Destination.x - halfDistance;
				HorizontalMovement = 1;
				
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
			}
		} else
		{
			Destination = transform.position;
			Destination.x = Destination.x + 50;
			HorizontalMovement = 1;
		
			JourneyLength = Vector3.Distance(initialPosition, Destination);
			DistanceCovered = 0;
			Source = transform.position;
		}
	}
	
	/// <summary>
	/// Mirror of MoveLeft along +y, unfreezing Y instead of X.
	/// </summary>
	public void MoveUp()
	{
		if (initialPosition == Vector3.zero)
		{
			initialPosition = transform.position;
			StartTime = Time.time;
		}
		ray.direction = new Vector3(0, 1, 0);
		ray.origin = transform.position;
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		
		if (Physics.Raycast (ray, out hit, 100, Mask))
		{			
			if (hit.collider.name == "Gum" || hit.collider.name == "BlockPit")
			{
 				Destination = hit.collider.transform.position;
				VerticalMovement = 1;
				Destination.z = Destination.z - 1;
			
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
				
				Locked = true;
				
				SoundToPlay = "Gum";
				
				if (hit.collider.name == "BlockPit")
				{
					SoundToPlay = "Pit";
					Pited = true;
					myPit = hit.collider.gameObject;
				} else
				{
					Gumed = true;
					myGum = hit.collider.gameObject;
				}
			}
			else if (!Gumed && !Pited)
			{
				SoundToPlay = "Wall";
				Destination = hit.point;
				Destination.y = Destination.y - halfDistance;
				VerticalMovement = 1;
				
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
			}
		} else
		{
			Destination = transform.position;
			Destination.y = Destination.y + 50;
			VerticalMovement = 1;
		
			JourneyLength = Vector3.Distance(initialPosition, Destination);
			DistanceCovered = 0;
			Source = transform.position;
		}
	}
	
	/// <summary>
	/// Mirror of MoveUp along -y; the wall offset adds halfDistance so the bottom face sits on the
	/// hit point.
	/// </summary>
	public void MoveDown()
	{
		if (initialPosition == Vector3.zero)
		{
			initialPosition = transform.position;
			StartTime = Time.time;
		}
		ray.direction = new Vector3(0, -1, 0);
		ray.origin = transform.position;
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
		
		if (Physics.Raycast (ray, out hit, 100, Mask))
		{
			if (hit.collider.name == "Gum" || hit.collider.name == "BlockPit")
			{
 				Destination = hit.collider.transform.position;
				Destination.z = Destination.z - 1;
				VerticalMovement = -1;
			
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
				
				Locked = true;
				
				SoundToPlay = "Gum";
				
				if (hit.collider.name == "BlockPit")
				{
					SoundToPlay = "Pit";
					Pited = true;
					myPit = hit.collider.gameObject;
				} else
				{
					Gumed = true;
					myGum = hit.collider.gameObject;
				}
			}
			else if (!Gumed && !Pited)
			{
				SoundToPlay = "Wall";
				Destination = hit.point;
				Destination.y = Destination.y + halfDistance;
				VerticalMovement = -1;
				
				JourneyLength = Vector3.Distance(initialPosition, Destination);
				DistanceCovered = 0;
				Source = transform.position;
			}
		} else
		{
			Destination = transform.position;
			Destination.y = Destination.y - 50;
			VerticalMovement = -1;
		
			JourneyLength = Vector3.Distance(initialPosition, Destination);
			DistanceCovered = 0;
			Source = transform.position;
		}
	}
	
	public void FixedUpdate ()
	{
		float fract;
		
 		// Moving: the fraction is elapsed time times speed over JourneyLength, and Vector3.Lerp
 		// clamps it to 1, so the block lands exactly on Destination. Example: speed 45 and
 		// JourneyLength 9 arrive after 0.2 seconds.
 		if (transform.position != Destination)
		{
			DistanceCovered = (Time.time - StartTime) * speed;
 			fract = DistanceCovered / JourneyLength;
			transform.position = Vector3.Lerp(initialPosition, Destination, fract);
		} else 
		{
			HorizontalMovement = 0;
			VerticalMovement = 0;
			// At rest all constraints are frozen so physics cannot push the block; the Move
			// methods unfreeze only their own axis.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
 		}
		
		// Pit arrival runs once: the flag is cleared, the block is made dark and transparent, the
		// pit is destroyed and Destination moves 2 in z. Because the lerp fraction is already at
		// least 1, the next step puts the block straight there, one unit past the pit's z.
		if (Pited && (transform.position == Destination))
		{
			Pited = false;
			transform.renderer.material.shader = Shader.Find("Transparent/Specular");
			transform.renderer.material.SetColor("_Color", new Color32(46, 46, 46, 255));
			transform.renderer.material.SetColor("_SpecColor", new Color32(49, 49, 49, 255));
			Destroy (myPit);
			Destination.z += 2;
			VerticalMovement = 0;
			HorizontalMovement = 0;			
		} else if (Gumed && (transform.position == Destination))
		{
			// Gum arrival: the gum is destroyed and the block frozen in place over it.
			Gumed = false;
			Destroy (myGum);
			VerticalMovement = 0;
			HorizontalMovement = 0;	
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
				
		// Plays the gameController child named Block plus the sound name once on arrival, then
		// clears the name so it does not repeat.
		if (SoundToPlay != "" && transform.position == Destination) 
		{
			((gameControllerObj.transform.FindChild("Block" + SoundToPlay)).GetComponent(typeof(AudioSource)) as AudioSource).Play();
			
			SoundToPlay = "";
		}
		
		Vector3 top = transform.position;
		// Probe start points are inset from the centre by halfDistance minus 0.4 toward each side.
		// Example: scale 2 gives halfDistance 1, so they sit 0.6 from the centre, and the 1.1 unit
		// probes reach 0.1 past the face.
		top.y += (halfDistance - 0.4f);
		
		Vector3 bottom = transform.position;
		bottom.y -= (halfDistance - 0.4f);
		
		Vector3 left = transform.position;
 		left.x -= (halfDistance - 0.4f);
 
		Vector3 right = transform.position;
 		right.x += (halfDistance - 0.4f);
 	
 		RaycastHit hit1 = default(RaycastHit);
 		RaycastHit hit2 = default(RaycastHit);
 		RaycastHit hit3 = default(RaycastHit);
 		bool returnToElement;
 	
		//Checks what is coming and what to do about it
 		if (HorizontalMovement == -1 &&
 				(Physics.Raycast(transform.position, new Vector3(-1, 0, 0), out hit1, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(top, new Vector3(-1, 0, 0), out hit1, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(bottom, new Vector3(-1, 0, 0), out hit1, halfDistance + 0.1f, Mask ))) 
 		{
			// Only a probe that hits something other than Gum or BlockPit stops the block; gum and
			// pit hits let it keep moving into them.
			returnToElement = false;
			if (hit1.collider != null)
			{
				if (hit1.collider.name == "Gum" || hit1.collider.name == "BlockPit")
 					returnToElement = true; 				
 			} else if (hit2.collider != null)
 			{
				if (hit2.collider.name == "Gum" || hit2.collider.name == "BlockPit")
 					returnToElement = true;
 			} else if (hit3.collider != null)
 				if (hit3.collider.name == "Gum" || hit3.collider.name == "BlockPit")
 					returnToElement = true;
 			
 			// Blocked: clearing the flags and setting Destination to the current position ends the
 			// slide here and skips the repeat call below.
 			if (returnToElement == false)
 			{ 				
				HorizontalMovement = 0;
				VerticalMovement = 0;
				Destination = transform.position;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
 		} 		
 		else if (HorizontalMovement == 1 &&
 				(Physics.Raycast(transform.position, new Vector3(1, 0, 0), out hit1, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(top, new Vector3(1, 0, 0), out hit2, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(bottom, new Vector3(1, 0, 0), out hit3, halfDistance + 0.1f, Mask ))) 
 		{
 			// Same check for rightward, then upward and downward slides, probing from the centre
 			// and the two edge points across the direction of travel.
 			returnToElement = false;
 			if (hit1.collider != null)
 			{
				if (hit1.collider.name == "Gum" || hit1.collider.name == "BlockPit")
 					returnToElement = true; 				
 			} else if (hit2.collider != null)
 			{
				if (hit2.collider.name == "Gum" || hit2.collider.name == "BlockPit")
 					returnToElement = true;
 			} else if (hit3.collider != null)
 				if (hit3.collider.name == "Gum" || hit3.collider.name == "BlockPit")
 					returnToElement = true;
 			
 			if (returnToElement == false)
 			{
 				HorizontalMovement = 0;
				VerticalMovement = 0;
				Destination = transform.position;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
 		}	
 		else if (VerticalMovement == 1 &&
 				(Physics.Raycast(transform.position, new Vector3(0, 1, 0), out hit1, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(left, new Vector3(0, 1, 0), out hit2, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(right, new Vector3(0, 1, 0), out hit3, halfDistance + 0.1f, Mask ))) 
 		{
 			returnToElement = false;
 			if (hit1.collider != null)
 			{
				if (hit1.collider.name == "Gum" || hit1.collider.name == "BlockPit")
 					returnToElement = true; 				
 			} else if (hit2.collider != null)
 			{
				if (hit2.collider.name == "Gum" || hit2.collider.name == "BlockPit")
 					returnToElement = true;
 			} else if (hit3.collider != null)
 				if (hit3.collider.name == "Gum" || hit3.collider.name == "BlockPit")
 					returnToElement = true;
 			
 			if (returnToElement == false)
 			{
				HorizontalMovement = 0;
				VerticalMovement = 0;
				Destination = transform.position;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
 		} 		
 		else if (VerticalMovement == -1 &&
 				(Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit1, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(left, new Vector3(0, -1, 0), out hit2, halfDistance + 0.1f, Mask ) ||
 					Physics.Raycast(right, new Vector3(0, -1, 0), out hit3, halfDistance + 0.1f, Mask ))) 
 		{
			returnToElement = false;
			if (hit1.collider != null)
			{
				if (hit1.collider.name == "Gum" || hit1.collider.name == "BlockPit")
 					returnToElement = true; 				
 			} else if (hit2.collider != null)
 			{
				if (hit2.collider.name == "Gum" || hit2.collider.name == "BlockPit")
 					returnToElement = true;
 			} else if (hit3.collider != null)
 				if (hit3.collider.name == "Gum" || hit3.collider.name == "BlockPit")
 					returnToElement = true;
 			
 			if (returnToElement == false)
 			{
				HorizontalMovement = 0;
				VerticalMovement = 0;
				Destination = transform.position;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
 		}

 			
 		// While a direction is still set and no gum or pit is targeted, the matching Move call is
 		// repeated every step to recast and refresh Destination; the first test that matches wins,
 		// so only one axis moves at a time.
 		if (HorizontalMovement == -1 && !Gumed && !Pited) MoveLeft ();
		else if (HorizontalMovement == 1 && !Gumed && !Pited) MoveRight ();
		else if (VerticalMovement == 1 && !Gumed && !Pited) MoveUp ();
		else if (VerticalMovement == -1 && !Gumed && !Pited) MoveDown ();
	}
}
