/*
 * Asks AIStateTransitionCheckKillMob.FindMob for a mob of the configured type, using the owner and
 * the given logic, and stores it under the comparison key. If none is found it logs and leaves the
 * key unchanged.
 */
using UnityEngine;

public class AIStateCommandSetKillMobTarget : AIStateCommand {
	AbstractLogic setInfo;
	string 		comparisonTarget;
	
	MonsterLogic.MobType	mobType;
	
	public AIStateCommandSetKillMobTarget(AbstractLogic me,
	                                      AbstractLogic setMob,
	                                      string comparisonTarget,
	                                      MonsterLogic.MobType mobType)
	: base(me) {
		this.setInfo			= setMob;
		this.comparisonTarget	= comparisonTarget;
		this.mobType			= mobType;
	}
	
	public override void Do() {
		MonsterLogic findMobInfo	= AIStateTransitionCheckKillMob.FindMob(me, setInfo, mobType);
		
		if(findMobInfo != null) {
			me.SetDictionaryObjectWithComparison(comparisonTarget, findMobInfo);
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("Cant find any mob" + me.name);
		}
	}
}
