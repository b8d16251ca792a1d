using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drag-to-spin for the object this sits on. A drag counts only if the press raycast hits this
/// object's own collider, and after release the spin coasts down to a stop.
/// </summary>
public class InventoryCharRotate : MonoBehaviour {
	public Camera mainCamera;
	public bool enableActionReaction{
		set{
			m_enableActionReaction = value;
			// Turning reactions on resets the choices to ADULT only. Turning them off keeps the
			// list, but the flag blocks its use.
			if(value)m_actionIndexList = new List<ActionIndex>{ActionIndex.ADULT};
		}
	}

	private Quaternion m_startRotation;
	private Vector3 m_prevPosition;
	private Vector3 m_startPosition;
	private Vector3 m_rotAxis;
	private float m_startTime;
	private bool m_isRotate;
	private float m_spinSpeed;
	private float m_offset;
	private float m_acceleration;
	private bool m_isValid;
		
	private bool m_enableActionReaction;
	private List<ActionIndex> m_actionIndexList;
	
	private const float ACCELERATION_TIME = 0.3f;
	
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			m_startRotation = transform.rotation;
			m_prevPosition = Input.mousePosition;
			m_startPosition = 	Input.mousePosition;
			m_startTime = Time.timeSinceLevelLoad;
			m_isRotate = false;
			m_spinSpeed = 	0;
			Ray ray = mainCamera.ScreenPointToRay(m_prevPosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100)){
				if(hit.collider){
					if(hit.collider.gameObject.Equals(gameObject)){
						m_isValid = true;
						if(m_enableActionReaction){
							ActionObject obj = hit.collider.GetComponent<ActionObject>();
							if(obj != null && m_actionIndexList != null){
								ActionIndex reactionIndex = m_actionIndexList[Random.Range(0, m_actionIndexList.Count)];
								obj.SetAction(reactionIndex);
							}
						}
					}
				}
			}
		}
		if(m_isValid){
			if(Input.GetMouseButton(0)){
				Vector3 mouseDelta = Input.mousePosition - m_prevPosition;
				if(!mouseDelta.Equals(Vector3.zero)){
					// Rotation is in degrees, 0.2 per pixel of drag measured from the press point.
					// For example, 50 pixels gives 10 degrees.
					float spinSpeed = mouseDelta.magnitude * 0.2f;
					mouseDelta = mouseDelta.normalized;
					mouseDelta = mainCamera.gameObject.transform.TransformDirection(mouseDelta);
					// Only the camera-space horizontal part of the drag is kept. The axis is its
					// cross product with the camera's forward direction.
					mouseDelta.y = 0;
					mouseDelta.z = 0;	
					Vector3 axis = Vector3.Cross(mouseDelta, mainCamera.gameObject.transform.forward);
					transform.rotation = Quaternion.AngleAxis(spinSpeed, axis) * m_startRotation;
					Vector3 angle = transform.eulerAngles;
					// Clearing x and z leaves only the yaw, so the model never tips over.
					angle.x = angle.z = 0;
					transform.eulerAngles = angle;
					m_rotAxis = axis;
					// This is the average speed since the press, in degrees per second, and it
					// sets the coasting speed after release.
					m_spinSpeed = spinSpeed / (Time.timeSinceLevelLoad - m_startTime);
				}
			}
			if(Input.GetMouseButtonUp(0)){
				m_isValid = false;
				m_startRotation = transform.rotation;
				
				m_isRotate = true;
				m_offset = 	0;
				// The deceleration is the release speed times 0.3. At that rate the spin stops
				// after about 3.3 seconds.
				m_acceleration = 	-m_spinSpeed * ACCELERATION_TIME;
			}
		}
		if(m_isRotate){
			// While the game is paused, the coasting spin holds still.
			if(Time.timeScale>0){
				m_offset += m_spinSpeed * Time.deltaTime;	
				m_spinSpeed += m_acceleration * Time.deltaTime;
				if(m_spinSpeed <= 0){
					m_isRotate = false;
					return;
				}
				transform.rotation = Quaternion.AngleAxis(m_offset, m_rotAxis) * m_startRotation;		
				Vector3 angle = transform.eulerAngles;
				angle.x = angle.z = 0;
				transform.eulerAngles = angle;
			}
		}
	}

	/// <summary>
	/// Turns the press-and-drag spin on or off.
	/// </summary>
	public void ClickToRotate(bool on)
	{
		enabled = on;
	}
}
