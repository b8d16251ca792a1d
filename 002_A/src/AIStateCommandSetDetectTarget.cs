/*
 * Finds a jail with AIStateTransitionCheckDetectJail.FindJail from the agro target and the object
 * last stored under prisonDirection. It stores the result under both keys, or logs and changes
 * nothing when no jail is found.
 */
using UnityEngine;

public class AIStateCommandSetDetectTarget : AIStateCommand {
	AbstractLogic agroTarget;
	string comparisonTarget;
	string prisonDirection;
	
	public AIStateCommandSetDetectTarget(AbstractLogic me,
	                                     AbstractLogic agroTarget,
	                                     string comparisonTarget,
	                                     string prisonDirection)
	:base(me) {
		this.agroTarget	= agroTarget;
		this.comparisonTarget	= comparisonTarget;
		this.prisonDirection	= prisonDirection;
	}
	
	public override void Do() {
		AbstractLogic	fromTarget	= null;
		
		// prisonDirection is read here as the previous jail and then overwritten with the new one,
		// so the next call passes this jail to FindJail as fromTarget.
		object	fromTargetObject	= me.GetDictionaryObject(prisonDirection);
		if(fromTargetObject != null) fromTarget = (AbstractLogic)fromTargetObject;
		
		JailLogic	jail	= AIStateTransitionCheckDetectJail.FindJail(me, agroTarget, fromTarget);
		if(jail != null) {
			me.SetDictionaryObjectWithComparison(comparisonTarget, jail);
			me.SetDictionaryObjectWithComparison(prisonDirection, jail);
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("Cant find any prison" + me.name);
		}
	}
}
