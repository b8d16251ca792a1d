/*
 * Looks up a prop with AIStateTransitionCheckUnlockProp.FindProp from the owner and the given
 * logic and stores it under the comparison key. If none is found it logs and leaves the key
 * unchanged.
 */
using UnityEngine;

public class AIStateCommandSetUnlockPropTarget : AIStateCommand {
	
	AbstractLogic		setInfo;
	string				comparisonTarget;
	
	public AIStateCommandSetUnlockPropTarget(AbstractLogic me,
	                                         AbstractLogic setProp,
	                                         string comparisonTarget) : base(me) {
		this.setInfo			= setProp;
		this.comparisonTarget	= comparisonTarget;
	}
	
	public override void Do() {
		PropLogic	findPropInfo	= AIStateTransitionCheckUnlockProp.FindProp(me, setInfo);
		
		if(findPropInfo != null ) {
			me.SetDictionaryObjectWithComparison(comparisonTarget, findPropInfo);
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("Cant find any prop" + me.name);
		}
	}
}
