/*
 * Destroys any object entering the pit's trigger, except the two ice blocks.
 */
using UnityEngine;

public class BlockPitScript : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {

 		if (other.gameObject.name != "BlueIceBlock" && other.gameObject.name != "GreenIceBlock")
	 		Destroy(other.gameObject);

	}
}
