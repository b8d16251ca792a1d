/*
 * Looks up a jail with AIStateTransitionCheckRescue.FindJail from the owner and the given logic
 * and stores it under the comparison key. If none is found it logs and leaves the key unchanged.
 */
using UnityEngine;

public class AIStateCommandSetRescueTarget : AIStateCommand {
	AbstractLogic		setInfo;
	string				comparisonTarget;
	
	public AIStateCommandSetRescueTarget(AbstractLogic me,
	                                     AbstractLogic setJail,
	                                     string comparisonTarget)
	: base(me) {
		this.setInfo			= setJail;
		this.comparisonTarget	= comparisonTarget;
	}
	
	public override void Do() {
		JailLogic	findJailInfo	= AIStateTransitionCheckRescue.FindJail(me, setInfo);
		
		if( findJailInfo != null ) {
			me.SetDictionaryObjectWithComparison(comparisonTarget, findJailInfo);
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("Cant find any jail" + me.name);
		}
	}
}
