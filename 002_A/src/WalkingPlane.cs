/*
 * Scrolls an object along direction at speed, and wraps it back whenever it gets resetDistance
 * away from its recorded start position.
 */
using UnityEngine;

public class WalkingPlane : MonoBehaviour {
	public float speed = 0.5f;
	public float resetDistance = 50.0f;
	public Vector3 direction = new Vector3(-1.0f, 0.0f, 0.0f);

	Vector3 endPlanePosition;
	
	void Start ()
	{
		endPlanePosition = transform.position;
	}
	
	public void ResetWalkingPlanePos(Vector3 _startPlanePosition)
	{
		transform.position = _startPlanePosition;
		endPlanePosition = _startPlanePosition;
	}
	
	void Update ()
	{
		Vector3 movement = direction * speed * Time.deltaTime;
		transform.position += movement;
		
		float distance = Vector3.Distance(transform.position, endPlanePosition);
		if (distance >= resetDistance) {
			// The overshoot is kept so the loop stays smooth: with resetDistance 50 and a distance
			// of 50.2, the object lands 0.2 along direction from the start.
			transform.position = endPlanePosition + direction * (distance - resetDistance);
		}
	}
}
