/*
 * Reacts when an object named Sphere enters this trigger outside the Editor view: the sphere is
 * stopped, its gravity inverted, tinted, moved to layer 8 and set emitting, while its child
 * emitter stops and the steam sound takes the effects volume.
 */
using UnityEngine;


[System.Serializable]
public class FireZone : MonoBehaviour {

	public Color col;
	public GUIManager GUIControllerObj;
	public GameObject gameControllerObj;

	// Use this for initialization
	public  void Start () {
		// Both lookups are by object name, so those objects must exist before any trigger fires.
		GUIControllerObj=(GUIManager)GameObject.Find("Main Camera").GetComponent(typeof(GUIManager));
		gameControllerObj = GameObject.Find("gameController");
		col = new Color(0.278f,0.125f,1,0);
	}
	
	
	
	public  void OnTriggerEnter(Collider other){
		if(GUIControllerObj.View!="Editor")
		{
			// Since emit is set true below, each sphere reacts only once.
			if (other.name == "Sphere" && other.particleEmitter.emit==false)
			{
				Transform otherCollider=other.transform;
				otherCollider.rigidbody.velocity = new Vector3(0,0,0);
				GUIControllerObj.SteamSetting = GUIControllerObj.FXSetting;
				((AudioSource)gameControllerObj.transform.FindChild("Steam").GetComponent(typeof(AudioSource))).volume = GUIControllerObj.FXSetting;
				other.gameObject.layer=8;
				otherCollider.GetComponent<GravityControl>().InvertGravity=true;
				other.renderer.material .SetColor ("_TintColor", col);
				other.particleEmitter.emit= true;
				((ParticleEmitter)other.transform.FindChild("GameObject").GetComponent(typeof(ParticleEmitter))).emit = false;
			}
		}
		
	}
}
