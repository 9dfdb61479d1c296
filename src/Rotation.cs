/*
 * Spins about z at RotationSpeed quarter turns a second, clockwise when Direction is 0 and
 * counterclockwise otherwise.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

	public int RotationSpeed = 1;
	//0 turns clockwise, 1 counterclockwise
	public int Direction;
	
	public void Update () {
		Vector3 angles = transform.eulerAngles;
		if (Direction == 0)
			angles.z -= RotationSpeed * 90 * Time.deltaTime;
		else
			angles.z += RotationSpeed * 90 * Time.deltaTime;
		transform.eulerAngles = angles;
	}
}
