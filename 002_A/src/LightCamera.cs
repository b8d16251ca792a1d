/*
 * Turns this object each frame to face the same way as the main camera; Reset records the local
 * position and rotation.
 */
using UnityEngine;



public class LightCamera : MonoBehaviour {
	// Use this for initialization
	Vector3 defaultPosition = Vector3.zero;
	Quaternion defaultRotation = Quaternion.identity;
	void Start () {
		Reset ();
	}
	public void Reset () {
		defaultPosition = this.transform.localPosition;
		defaultRotation = this.transform.rotation;
	}
	void Update () {
		// Copies only the facing direction, so the position is left unchanged.
		gameObject.transform.forward = Camera.main.transform.forward;
	}


}
