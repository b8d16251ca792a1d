/*
 * Searches for a barricade matching the item type with AIStateTransitionCheckUnlock.Search and
 * stores it under two keys. If the barricade has a BarricadeWithKey, its trigger is stored under a
 * third key. If no barricade is found it logs and changes no key.
 */
using UnityEngine;

public class AIStateCommandSetUnlockTarget : AIStateCommand {
	AbstractLogic		setInfo;
	string				comparisonTarget;
	/// <summary>
	/// Receives the key's trigger, not the barricade.
	/// </summary>
	string				additionalComparisonTarget;
	
	/// <summary>
	/// Only passed to the search to choose which barricades qualify.
	/// </summary>
	InGameItemType		itemType;
	string				additionalComparisonTarget1;
	
	public AIStateCommandSetUnlockTarget(AbstractLogic me,
	                                     AbstractLogic setBarricade,
	                                     string comparisonTarget,
	                                     string additionalComparisonTarget,
	                                     InGameItemType itemType,
	                                     string additionalComparisonTarget1) : base(me) {
		this.setInfo			= setBarricade;
		this.comparisonTarget	= comparisonTarget;
		this.additionalComparisonTarget	= additionalComparisonTarget;
		
		this.itemType			= itemType;
		this.additionalComparisonTarget1	= additionalComparisonTarget1;
	}
	
	public override void Do() {
		Barricade	barricade	= AIStateTransitionCheckUnlock.Search(me, setInfo, itemType);
		
		if(barricade != null ) {
			me.SetDictionaryObjectWithComparison(comparisonTarget, barricade);
			me.SetDictionaryObjectWithComparison(additionalComparisonTarget1, barricade);
			BarricadeWithKey	key	= barricade.GetComponent<BarricadeWithKey>();
			// Without a BarricadeWithKey the trigger key keeps its previous value, so it may still
			// name an earlier barricade's trigger.
			if(key != null) {
				me.SetDictionaryObjectWithComparison(additionalComparisonTarget, key.trigger);
			}
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("Cant find any barricade" + me.name);
		}
	}
}
