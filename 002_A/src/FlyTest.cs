/*
 * Moves the target object along named iTween paths while this camera faces an object called
 * lookTarget. Start runs a linear 4-second path, and OnComplete switches on CameraSmoothRotate.
 * ChangeMoveType turns rotation off and stops the look-at for good. It then places the target at
 * the new path's first point with a fixed tilt and runs a 3-second path. OnCompletePath turns
 * rotation back on half a second later.
 */
using UnityEngine;
using System.Collections;

public class FlyTest : MonoBehaviour {
	
	public GameObject target;
	
	GameObject lookTarget;
	GameObject	tempLookTarget;
	
	public string _path = "TitleScene_MobiusPattern_Path_Right";
	
	void Start()
	{
		tempLookTarget = GameObject.Find("lookTarget");
		lookTarget = GameObject.Find("lookTarget");
		
		iTween.MoveTo (target, iTween.Hash(
			"path", iTweenPath.GetPath(_path),
			"time", 4.0f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "OnComplete"));
	}
	
	public void OnComplete()
	{
		//카메라 움직임 
		CameraSmoothRotate csr = GetComponent<CameraSmoothRotate>();
		csr.gameObject.SetActive(true);
		csr.Enabled = true;
		
		Debug.Log("spllinegogogog..." + csr.name);
	}
	
	//항상 
	void LateUpdate()
	{
		// Unity's null check skips LookAt when no lookTarget was found, and after ChangeMoveType
		// clears it.
		if(tempLookTarget)
			transform.LookAt(tempLookTarget.transform);
	}
	
	public void ChangeMoveType(string path, float lookAtAngle)
	{
		CameraSmoothRotate csr = GetComponent<CameraSmoothRotate>();
		csr.Enabled = false;
	
		tempLookTarget = null;
		
		//임시로 다른 우주선 처리.
		target.transform.position = (Vector3)(iTweenPath.GetPath(path)).GetValue(0);
		Quaternion angleQ = Quaternion.Euler(90f, lookAtAngle, 0f);
		
		target.transform.rotation = angleQ;
		
		iTween.MoveTo (target, iTween.Hash(
			"path", iTweenPath.GetPath(path),
			"time", 3.0f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "OnCompletePath"));
	}
	
	public void OnCompletePath()
	{
		StartCoroutine(Wait(Time.time + 0.5f));
	}
	
	IEnumerator Wait(float nextTime)
	{
		while (true)
		{
			// Polls Time.time once per frame until the deadline passed in from OnCompletePath is
			// reached.
			if (Time.time < nextTime)
			{
				yield return null;
			}
			else
			{				
				//카메라 움직임 
				CameraSmoothRotate csr = GetComponent<CameraSmoothRotate>();
				csr.Enabled = true;
				break;
			}
		}
	}
}
