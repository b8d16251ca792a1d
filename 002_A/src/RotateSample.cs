/*
 * On start, rotates this object through iTween to a y angle of 270 over 2.5 seconds with an
 * ease-in-out-back curve, and offers a public OnComplete that logs the object it receives.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start(){
		// 타겟이미지의 RotateTo 사용
		iTween.RotateTo(gameObject, iTween.Hash(
		    																			"y",270,
		    																			"easeType",iTween.EaseType.easeInOutBack,
		    																			"unreadable_key_4","unreadable_value_5",
		    																			"unreadable_key_6","unreadable_value_7",
		    																			"time",2.5F,
		    																			"unreadable_key_10","unreadable_value_11",
		    																			"hash",this.gameObject
		    																			 ));
	}

	// 콜백함수1 : 없으면 디버그에러
	public void OnComplete(System.Object vals)
	{
		// A null argument casts without error, but an argument that is not a GameObject throws.
		Debug.Log("RotateSample OnComplete() " + (GameObject)vals);
	}
}
