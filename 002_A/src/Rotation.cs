using UnityEngine;

public class Rotation : MonoBehaviour
{
    public enum Axis { X, Y, Z}
    public bool ignoreTimeScale;
	public float angleSpeed = 360f;
	public Axis axis = Axis.Y;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Transform trf = transform;
		Vector3 vRot = Vector3.zero;
		// Adds angleSpeed degrees per second on the chosen axis; unscaled time keeps spinning
		// while the game is paused.
		vRot[(int)axis] = angleSpeed * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
		trf.Rotate(vRot);
	}
}
