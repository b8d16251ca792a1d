/*
 * Decides whether a partner should switch to its jail-related AI state by periodically scanning
 * for a nearby closed jail it could head for. CanTransition limits the scan to once per
 * checkInterval, reads a stored value named by recentPartnerString from the logic's variables, and
 * calls FindJail, which returns the first jail in the nearby list that passes every filter. A
 * found jail triggers the transition only when the partner's index is zero or less.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIStateTransitionCheckDetectJail : AIStateTransition {
	private AbstractLogic myLogic;
	private float checkInterval;
	/// <summary>
	/// Time of the last scan; CanTransition overwrites it whenever a scan runs, whether or not a
	/// jail is found.
	/// </summary>
	private float lastCheckTime;
	private string recentPartnerString;

	public AIStateTransitionCheckDetectJail(AbstractLogic myLogic, float checkInterval, string recentPartnerString) {
		this.myLogic = myLogic;
		this.checkInterval = checkInterval;
		this.lastCheckTime = Util.ToTimeFactor (0);
		this.recentPartnerString = recentPartnerString;
	}

	public static JailLogic FindJail(AbstractLogic logic, AbstractLogic myLogic, AbstractLogic recentAttacker) {
		List<NetworkObject> list = Network.Instance.GetNearObjects (myLogic.GetMovableObject ().cachedTransform.position, DISTANCE_TO_FIND_JAIL, ComponentType.Jail, true);
		if (list != null && list.Count > 0) {
			PartnerLogic partnerLogic = logic.GetComponent<PartnerLogic> ();
			if (partnerLogic == null)
				return null;
			MovableObject hisMovableObject = partnerLogic.GetMovableObject ();
			for (int i = 0; i < list.Count; ++i) {
				NetworkObject networkObject = list [i];
				JailLogic jailLogic = (JailLogic)(networkObject.GetLogic ());

				if (!jailLogic.IsClosedJail ())
					continue;

				if (jailLogic.CanBeAttacked ())
					continue;
				
				if (jailLogic.IsDead ())
					continue;
				
				// Skips jails that another partner on the stage is already handling under the JAIL
				// key.
				if (partnerLogic.GetPartnerStageLogic ().IsAlreadyAnotherPartnerDoing (StringMessageCommon.Key.JAIL, jailLogic, partnerLogic))
					continue;

				// now jailLogic.CanBeAttacked() return false. 
				// now jailLogic.IsDead() return false.

				// endPos이 서있지 못한 trigger 디자인일 경우 pass.
				Vector3 startPos = logic.GetMovableObject ().cachedTransform.position;
				Vector3 endPos;
				if (!AIStateFindEnemyForPlayer.CanProperDestinationToTarget (partnerLogic, partnerLogic.GetAttackRange(), jailLogic, out endPos))
					continue;

				return jailLogic;
			}
		}

		return null;
	}

	protected override bool CanTransition() {
		float curTime = MainManager.Instance.GetTime();
		// The comparison is strict: with checkInterval 1 and a last scan at 10, a call at 11 skips
		// the scan and a call at 11.1 runs it.
		if (curTime - lastCheckTime > checkInterval) {
			lastCheckTime = curTime;
			AbstractLogic recentAttacker = null;
			object obj = GetMyLogic ().GetVariable (recentPartnerString);
			if (obj != null)
				recentAttacker = (AbstractLogic)obj;

			JailLogic jailLogic = FindJail (GetMyLogic (), myLogic, recentAttacker);
			if (jailLogic != null) {
				PartnerLogic partnerLogic = GetMyLogic ().GetComponent<PartnerLogic> ();
				if (partnerLogic != null) {
					// Only a partner whose index is 0 or below takes the transition; any other
					// partner gets false here even though a jail was found.
					if (partnerLogic.GetMyIndex () <= 0)
						return true;
				}
				return false;
			}
		}
		return false;
	}
}
