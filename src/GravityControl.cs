/*
 * Replaces the built-in gravity on the body with a force applied every physics step. The force can
 * be flipped to a half-strength upward pull. Falling speed is capped, and a child particle emitter
 * is switched on once a set time has passed.
 */
using System;
using UnityEngine;
[Serializable]
public class GravityControl : MonoBehaviour {
	public bool InvertGravity;
	public ParticleEmitter Emitter;
	public int speedCap = 15;
	public int Speed;
	public float ActivateEmitter;
	public bool checkTime;
	// Use this for initialization
	public virtual void Start() {
		rigidbody.useGravity = false;
		Emitter = (ParticleEmitter)transform.FindChild("GameObject").GetComponent(typeof(ParticleEmitter));
	}
	public virtual void FixedUpdate() {
		if (InvertGravity)
			rigidbody.AddForce(-0.5f * Physics.gravity, ForceMode.Acceleration);
		else
			rigidbody.AddForce(Physics.gravity, ForceMode.Acceleration);
		Speed = (int)rigidbody.velocity.magnitude;
		
		// Speed is truncated, so the cap is approximate: magnitude 20.7 gives Speed 20 and a new
		// magnitude of 20.7 / 20 * 15 ≈ 15.5.
		if (InvertGravity == false && Speed > speedCap)
			rigidbody.velocity = rigidbody.velocity / Speed * speedCap;
		
		if (checkTime == true) {
			if (Time.time > ActivateEmitter) {
				((ParticleEmitter)transform.FindChild("GameObject").GetComponent(typeof(ParticleEmitter))).emit = true;
				checkTime = false;
			}
		}
	}
}
