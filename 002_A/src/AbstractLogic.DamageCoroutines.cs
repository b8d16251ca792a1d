/*
 * Two coroutines walk a list of cumulative delay times and wait out the gap before each hit; one
 * requests a GUI stage object per hit, the other splits damage across the hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class AbstractLogic : MonoBehaviour {
	public IEnumerator DamageCoroutine (List<float> delayTime, StageObject.GUIType guiType) {
		int count = delayTime.Count;
		for ( int i = 0; i < count; ++i ) {
			if ( delayTime.Count <= i ) {
				break;
			}
			float time = 0;
			if ( i == 0 ) {
				time = (delayTime[i]);
			} else {
				// Times are cumulative, so {0.2, 0.5} waits 0.2 then 0.3.
				time = (delayTime[i] - delayTime[i - 1]);
			}
			// Equal or decreasing times give no wait, so the hit fires this frame.
			if ( time > 0 ) {
				yield return new WaitForSeconds(time);
			}
			RequestGuiStageObject(guiType);
		}
	}
	public IEnumerator DamageField (List<float> delayTime, int damage, int isHit, float dieTime) {
		int count = delayTime.Count;
		// Integer division drops the remainder here.
		int damagePer = damage / delayTime.Count;
		int total = 0;
		for ( int i = 0; i < count; ++i ) {
			if ( delayTime.Count <= i ) {
				break;
			}
			float time = 0;
			if ( i == 0 ) {
				time = (delayTime[i]);
			} else {
				time = (delayTime[i] - delayTime[i - 1]);
			}
			if ( time > 0 ) {
				yield return new WaitForSeconds(time);
			}
			if ( i == count - 1 ) {
				// The last hit takes what is left, so 10 damage over 3 hits gives 3, 3, 4.
				damagePer = damage - total;
			}
			ShowDamageBody(damagePer, isHit, dieTime);
			total += damagePer;
		}
	}
}
