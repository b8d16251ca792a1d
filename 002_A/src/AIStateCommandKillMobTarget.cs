/*
 * Damages a mob stored under a dictionary key: if it has a MonsterLogic that reports no status,
 * damage is computed and the mob is knocked back by the owner; otherwise it is only logged.
 */
using UnityEngine;

public class AIStateCommandKillMobTarget : AIStateCommand {
	string			comparisonTarget;
	AbstractLogic	targetLogic;
	float			skillRatio;
	
	public AIStateCommandKillMobTarget(AbstractLogic me,
	                                   string comparisonTarget,
	                                   AbstractLogic targetLogic,
	                                   float skillRatio) 
	: base(me) {
		this.comparisonTarget	= comparisonTarget;
		this.targetLogic 		= targetLogic;
		this.skillRatio			= skillRatio;
	}
	
	public override void Do() {
		object	mobObject	= me.GetDictionaryObject(comparisonTarget);
		
		if(mobObject != null) {
			AbstractLogic	mob		= (AbstractLogic)mobObject;
			MonsterLogic	monsterLogic	= mob.GetComponent<MonsterLogic>();
			if(monsterLogic != null) {
				if(monsterLogic.IsHavingStatus() == false) {
					// The new skill record has only DamageRatio set here, so skillRatio is what
					// scales the hit.
					GameDB.Skills	skillSchema	= new GameDB.Skills();
					skillSchema.DamageRatio	= skillRatio;
					
					// Attacker stats come from targetLogic, not from me; me only serves as the
					// knockback source.
					int	finalDamage	= targetLogic.GetStatus().CalcDamage(monsterLogic.GetStatus(), ref skillSchema, HitType.NORMAL);
					
					monsterLogic.SetKnockback(me, finalDamage);
				} else {
					AbstractSingleton<Logger>.Instance.DE_LOG("No burn : " + mob.name);
				}
			}
		}
	}
}
