/*
 * Opens the drawer of the prop stored under a dictionary key if its PropLogic reports no status; a
 * prop with a status is only logged. A missing object or component does nothing.
 */
using UnityEngine;

public class AIStateCommandUnlockPropTarget : AIStateCommand {
	string comparisonTarget;
	
	public AIStateCommandUnlockPropTarget(AbstractLogic me, string comparisonTarget) : base(me) {
		this.comparisonTarget	= comparisonTarget;
	}
	
	public override void Do() {
		object	propObject	= me.GetDictionaryObject( comparisonTarget );
		
		if(propObject != null) {
			AbstractLogic	prop	= (AbstractLogic)propObject;
			PropLogic		propLogic	= prop.GetComponent<PropLogic>();
			if(propLogic != null) {
				if(propLogic.IsHavingStatus() == false) {
					propLogic.OpenDrawer(me);
				} else {
					AbstractSingleton<Logger>.Instance.DE_LOG("Already broken : " + prop.name);
				}
			}
		}
	}
}
