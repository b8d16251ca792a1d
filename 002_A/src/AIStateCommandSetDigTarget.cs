/*
 * Takes the given logic's enemy target as the dig object and stores it under both the comparison
 * key and keyDig, but only when AIStateTransitionCheckDig.IsValidDigID accepts it.
 */
using UnityEngine;

public class AIStateCommandSetDigTarget : AIStateCommand {
	AbstractLogic		setInfo;
	string				comparisonTarget;
	
	string				additionalComparisonTarget;
	
	public AIStateCommandSetDigTarget(AbstractLogic me,
	                                  AbstractLogic setTarget,
	                                  string comparisonTarget,
	                                  string keyDig)
	: base(me) {
		this.setInfo			=		setTarget;
		this.comparisonTarget	=		comparisonTarget;
		this.additionalComparisonTarget	=	keyDig;
	}
	
	public override void Do() {
		AbstractLogic		digObject	= setInfo.GetEnemyTarget();
		// A rejected or missing object leaves both keys as they were and logs nothing.
		if(AIStateTransitionCheckDig.IsValidDigID( digObject ) == false) {
			return ;
		}
		me.SetDictionaryObjectWithComparison(comparisonTarget, digObject);
		me.SetDictionaryObjectWithComparison(additionalComparisonTarget, digObject);
	}
}
