/*
 * A trigger zone that, outside the editor view, turns an entering object named Sphere into its ice
 * form. It resets the object's gravity to normal, moves it to layer 4, tints it, and switches
 * emission off on the object's own particle emitter and on for its child's. The object is stopped
 * and the ice sound plays only when it was emitting.
 */
using System;
using UnityEngine;
[Serializable]
public class IceZone : MonoBehaviour {
	public Color col;
	public GUIManager GUIControllerObj;
	public GameObject gameControllerObj;
	public virtual void Start() {
		col = new Color(0.278f, 0.125f, 1, 1);
		GUIControllerObj = (GUIManager)GameObject.Find("Main Camera").GetComponent(typeof(GUIManager));
		gameControllerObj = GameObject.Find("gameController");
	}
	public virtual void OnTriggerEnter(Collider other) {
		if (GUIControllerObj.View != "Editor" && other.name == "Sphere") {
			if (other.particleEmitter.emit == true) {
				other.transform.rigidbody.velocity = new Vector3(0, 0, 0);
				GUIControllerObj.CondenseSetting = GUIControllerObj.FXSetting;
				((AudioSource)gameControllerObj.transform.FindChild("Ice").GetComponent(typeof(AudioSource))).volume = GUIControllerObj.FXSetting;
			}
			other.gameObject.layer = 4;
			((GravityControl)other.transform.GetComponent(typeof(GravityControl))).InvertGravity = false;
			other.renderer.material.SetColor("_TintColor", col);
			other.particleEmitter.emit = false;
			((ParticleEmitter)other.transform.FindChild("GameObject").GetComponent(typeof(ParticleEmitter))).emit = true;
		}
	}
}
