/*
 * Rescues the jail stored under a dictionary key if its JailLogic reports no status; a jail with a
 * status is only logged. A missing object or component does nothing.
 */
using UnityEngine;

public class AIStateCommandRescueTarget : AIStateCommand {
	string comparisonTarget;
	
	public AIStateCommandRescueTarget(AbstractLogic me, string comparisonTarget) : base(me) {
		this.comparisonTarget	= comparisonTarget;
	}
	
	public override void Do() {
		object	jailObject	= me.GetDictionaryObject( comparisonTarget );
		
		if( jailObject != null ) {
			AbstractLogic	jail	= (AbstractLogic)jailObject;
			JailLogic		jailLogic	= jail.GetComponent<JailLogic>();
			if(jailLogic != null) {
				if(jailLogic.IsHavingStatus() == false) {
					jailLogic.DoRescue(me);
				} else {
					AbstractSingleton<Logger>.Instance.DE_LOG("Already broken : " + jail.name);
				}
			}
		}
	}
}
