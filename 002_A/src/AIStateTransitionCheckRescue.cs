/*
 * Detects a nearby jail that a partner could attack. CanTransition calls FindJail no more than
 * once per checkInterval and reports whether one was found. FindJail scans jails near myLogic's
 * position and returns the first that is alive, not closed, not marked for a doctor, attackable,
 * unclaimed by other partners and reachable within attack range.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIStateTransitionCheckRescue : AIStateTransition {
	private AbstractLogic myLogic;
	private float checkInterval;
	private float lastCheckTime;

	public AIStateTransitionCheckRescue(AbstractLogic myLogic, float checkInterval) {
		this.myLogic = myLogic;
		this.checkInterval = checkInterval;
		this.lastCheckTime = Util.ToTimeFactor (0);
	}

	public static JailLogic FindJail(AbstractLogic logic, AbstractLogic myLogic) {

		Vector3 position = myLogic.GetMovableObject ().cachedTransform.position;
		List<NetworkObject> list = logic.stageObject.GetNearObjects (ComponentType.Jail, ref position, DISTANCE_TO_FIND_ENEMY, DO_NOT_CONSIDER_HEIGHT_WHEN_SEARCHING, LEVEL_RANGE_ATTACK, MonsterLogic.MobType.Null);
		if (list != null && list.Count > 0) {
			PartnerLogic partnerLogic = logic.GetComponent<PartnerLogic> ();
			if (partnerLogic == null)
				return null;
			MovableObject hisMovableObject = partnerLogic.GetMovableObject ();
			for (int i = 0; i < list.Count; ++i) {
				NetworkObject networkObject = list [i];
				JailLogic jailLogic = (JailLogic)(networkObject.GetLogic ());

				if (jailLogic.IsDead ())
					continue;
				
				// Closed jails are left out here, the opposite of
				// AIStateTransitionCheckDetectJail, which accepts only closed ones.
				if (jailLogic.IsClosedJail())
					continue;
				
				if (jailLogic.isForDoctor)
					continue;
				
				if (jailLogic.CanBeAttacked ()) {
					// The claim check uses the MONSTER key here rather than JAIL, so it is matched
					// in the same category as monster targets.
					if (!partnerLogic.GetPartnerStageLogic ().IsAlreadyAnotherPartnerDoing (StringMessageCommon.Key.MONSTER, jailLogic, partnerLogic)) {
						Vector3 startPos = logic.GetMovableObject ().cachedTransform.position;
						Vector3 endPos;
						if (!AIStateFindEnemyForPlayer.CanProperDestinationToTarget (partnerLogic, partnerLogic.GetAttackRange(), jailLogic, out endPos))
							continue;

						return jailLogic;
					}
				}
			}
		}

		return null;
	}
		
	protected override bool CanTransition() {
		float curTime = MainManager.Instance.GetTime();
		if (curTime - lastCheckTime > checkInterval) {
			lastCheckTime = curTime;
			JailLogic jailLogic = FindJail (GetMyLogic (), myLogic);
			if (jailLogic != null)
				return true;
		}
		return false;
	}
}
