/*
 * Detects a nearby prop that a partner can attack. CanTransition runs FindProp at most once per
 * checkInterval and returns true when FindProp finds one. FindProp scans props near myLogic's
 * position and returns the first that is alive, attackable, has a regenTime of exactly zero, is
 * not already claimed by another partner and has a reachable attack position.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIStateTransitionCheckUnlockProp : AIStateTransition {
	private AbstractLogic myLogic;
	private float checkInterval;
	private float lastCheckTime;

	public AIStateTransitionCheckUnlockProp(AbstractLogic myLogic, float checkInterval) {
		this.myLogic = myLogic;
		this.checkInterval = checkInterval;
		this.lastCheckTime = Util.ToTimeFactor (0);
	}

	public static PropLogic FindProp(AbstractLogic logic, AbstractLogic myLogic) {

		Vector3 position = myLogic.GetMovableObject ().cachedTransform.position;
		List<NetworkObject> list = logic.stageObject.GetNearObjects (ComponentType.Prop, ref position, DISTANCE_TO_FIND_ENEMY, DO_NOT_CONSIDER_HEIGHT_WHEN_SEARCHING, LEVEL_RANGE_ATTACK, MonsterLogic.MobType.Null);
		if (list != null && list.Count > 0) {
			PartnerLogic partnerLogic = logic.GetComponent<PartnerLogic> ();
			if (partnerLogic == null)
				return null;
			MovableObject hisMovableObject = partnerLogic.GetMovableObject ();
			for (int i = 0; i < list.Count; ++i) {
				NetworkObject networkObject = list [i];

				PropLogic propLogic = (PropLogic)(networkObject.GetLogic ());

				if (propLogic.IsDead ())
					continue;
				
				if (propLogic.CanBeAttacked ()) {
					// Props with any nonzero regenTime, such as 5, are skipped; only an exact 0f
					// passes this float comparison.
					if (propLogic.regenTime == 0f) {
						if (!partnerLogic.GetPartnerStageLogic ().IsAlreadyAnotherPartnerDoing (StringMessageCommon.Key.MONSTER, propLogic, partnerLogic)) {
							Vector3 startPos = logic.GetMovableObject ().cachedTransform.position;
							Vector3 endPos;
							// A failed reachability test moves on to the next prop instead of
							// ending the search, so a later candidate can still be returned.
							if (!AIStateFindEnemyForPlayer.CanProperDestinationToTarget (partnerLogic, partnerLogic.GetAttackRange(), propLogic, out endPos))
								continue;
							return propLogic;
						}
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
			PropLogic propLogic = FindProp (GetMyLogic (), myLogic);
			if (propLogic != null)
				return true;
		}
		return false;
	}
}
