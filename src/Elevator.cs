/*
 * Moves this object back and forth between StartLoc and EndLoc forever: Start runs as a coroutine
 * that waits for each MoveObject leg to finish before starting the next.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Elevator : MonoBehaviour {
	
	public Vector3 StartLoc= new Vector3(0,0,0);
	public Vector3 EndLoc = new Vector3(2,0,0);
	public float mvmntTime=3;
	
	public  IEnumerator Start(){
		while (true) {
			// moves elevator the start location to end location
			yield return StartCoroutine(MoveObject(transform, StartLoc, EndLoc, mvmntTime));
			// moves elevator from endlocation back to start
			yield return StartCoroutine(MoveObject(transform, EndLoc, StartLoc, mvmntTime));
		}
	}
	
	public  IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		var i= 0.0f;
		var rate= (1.0f)/time;
		while (i < 1.0f) {
			// With mvmntTime 3, i grows by deltaTime/3 each frame and passes 1 after about three
			// seconds; Lerp clamps any overshoot to endPos.
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
}
