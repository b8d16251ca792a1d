using UnityEngine;

/// <summary>
/// Uses the barricade stored under a dictionary key: if it has a BarricadeWithKey that is not dead,
/// KarmaShowBarricade is called with the owner and the item type. A dead one is only logged.
/// </summary>
public class AIStateCommandUnlockTarget : AIStateCommand {
	string			comparisonTarget;
	InGameItemType	itemType;
	
	public AIStateCommandUnlockTarget(AbstractLogic me, string comparisonTarget, InGameItemType itemType) : base(me) {
		this.comparisonTarget	= comparisonTarget;
		this.itemType			= itemType;
	}
	
	public override void Do() {
		object	barricadeObject	= me.GetDictionaryObject( comparisonTarget );
		
		if(barricadeObject != null) {
			AbstractLogic		barricade		= (AbstractLogic)barricadeObject;
			BarricadeWithKey	barricadeLogic	= barricade.GetComponent<BarricadeWithKey>();
			if(barricadeLogic != null) {
				// The check is IsDead, unlike the status checks in the rescue and prop commands.
				if(barricadeLogic.IsDead() == false) {
					barricadeLogic.KarmaShowBarricade(me, itemType);
				} else {
					AbstractSingleton<Logger>.Instance.DE_LOG("Already broken : " + barricade.name);
				}
			}
		}
	}
}
