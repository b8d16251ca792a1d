/*
 * Lets a partner's AI leave its current state when an attackable monster is within reach.
 * CanTransition runs FindMob at most once per checkInterval. FindMob queries the stage for nearby
 * monsters, filtered by lastMobType and level range, and returns the first one that is alive,
 * attackable, not already taken by another partner and has a reachable attack position.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIStateTransitionCheckKillMob : AIStateTransition {
	private AbstractLogic myLogic;
	private float checkInterval;
	/// <summary>
	/// Mob type passed unchanged to the stage query as a filter on every scan.
	/// </summary>
	private MonsterLogic.MobType lastMobType;
	private float lastCheckTime;

	public AIStateTransitionCheckKillMob(AbstractLogic myLogic, float checkInterval, MonsterLogic.MobType lastMobType) {
		this.myLogic = myLogic;
		this.checkInterval = checkInterval;
		this.lastCheckTime = Util.ToTimeFactor (0);
		this.lastMobType = lastMobType;
	}

	public static MonsterLogic FindMob(AbstractLogic logic, AbstractLogic myLogic, MonsterLogic.MobType lastMobType) {

		Vector3 position = myLogic.GetMovableObject ().cachedTransform.position;

		List<NetworkObject> list = logic.stageObject.GetNearObjects (ComponentType.Monster, ref position, DISTANCE_TO_FIND_ENEMY, DO_NOT_CONSIDER_HEIGHT_WHEN_SEARCHING, LEVEL_RANGE_MAKE_ATTACK,lastMobType);
		
		if (list != null && list.Count > 0) {
			PartnerLogic partnerLogic = logic.GetComponent<PartnerLogic> ();
			MovableObject hisMovableObject = partnerLogic.GetMovableObject ();
			for (int i = 0; i < list.Count; ++i) {
				NetworkObject networkObject = list [i];
				MonsterLogic monsterLogic = (MonsterLogic)(networkObject.GetLogic ());

				if (monsterLogic.IsDead ())
					continue;
				
				// now monsterLogic.IsDead() return false.
				if (monsterLogic.CanBeAttacked ()) {
					if (!partnerLogic.GetPartnerStageLogic ().IsAlreadyAnotherPartnerDoing (StringMessageCommon.Key.MONSTER, monsterLogic, partnerLogic)) {
						Vector3 startPos = logic.GetMovableObject ().cachedTransform.position;
						Vector3 endPos;
						if (!AIStateFindEnemyForPlayer.CanProperDestinationToTarget (partnerLogic, partnerLogic.GetAttackRange(), monsterLogic, out endPos))
							continue;
						return monsterLogic;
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
			MonsterLogic monsterLogic = FindMob (GetMyLogic (), myLogic, lastMobType);
			if (monsterLogic != null)
				return true;
		}
		return false;
	}
}
