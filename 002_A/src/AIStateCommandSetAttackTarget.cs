/*
 * Chooses an attack target, stores its logic under a dictionary key and can announce the choice as
 * an AGGRO packet. The first constructor always searches for an enemy within the given aggro
 * range. The second starts from a given network object and lets a TargetType redirect, widen or
 * cancel that choice. When no object is chosen, AIStateFindEnemyForPlayer.GetTarget searches
 * around the owner.
 */
using UnityEngine;

public class AIStateCommandSetAttackTarget : AIStateCommand {
	/// <summary>
	/// Owner and CURRENT equal TARGETS_ATTACK_TARGET, and SPECIFIED_PLAYER equals NORMAL, so they
	/// land in the same switch case.
	/// </summary>
	public enum TargetType {
		NORMAL,
		TARGETS_ATTACK_TARGET,
		SKILL_TARGET,
		// names the builders use: the owner's or one's own current target, the given player
		// as it is, the nearest enemy at any range or within one's attack range, and no target
		// or a reset one before the given object is stored
		Nearest,
		AR_OF_SELF,
		NO_TARGET,
		RESET,
		Owner				= TARGETS_ATTACK_TARGET,
		CURRENT				= TARGETS_ATTACK_TARGET,
		SPECIFIED_PLAYER	= NORMAL,
	}
	
	/// <summary>
	/// Radius of the fallback search; the targeted constructor sets 999999, which puts no practical
	/// limit on it.
	/// </summary>
	float agrroRange;
	string comparisonTarget;
	bool bBroadcast;
	
	/// <summary>
	/// Null for the first constructor, so Do skips the TargetType switch and always searches.
	/// </summary>
	NetworkObject	networkTarget;
	TargetType targetType;
	
	public AIStateCommandSetAttackTarget(AbstractLogic me,
	                                     float agrroRange,
	                                     string comparisonTarget,
	                                     bool bBroadcast = false)
	: base(me) {
		this.agrroRange	= agrroRange;
		this.comparisonTarget	= comparisonTarget;
		this.bBroadcast	= bBroadcast;
		
		networkTarget	= null;
	}
	public AIStateCommandSetAttackTarget(AbstractLogic me,
	                                     NetworkObject target,
	                                     bool bBroadcast = false,
	                                     TargetType type = TargetType.NORMAL,
	                                     string key = null)
	: base(me) {
		
		this.agrroRange	= 999999.0f;
		
		// A null or empty key becomes BACKUP_ATTACK_TARGET, so this constructor always has a key
		// to write to; the first constructor can keep a null key, which stores nothing.
		this.comparisonTarget	= string.IsNullOrEmpty(key) ? AIDictionaryKey.BACKUP_ATTACK_TARGET : key;
		this.bBroadcast	= bBroadcast;
		
		targetType = type;
		networkTarget = target;
	}
	
	public override void	Do() {
		NetworkObject	findOutTarget	= networkTarget;
		float			searchRange		= agrroRange;
		if(networkTarget != null) {
			switch(targetType) {
			// Preference order: the owner's enemy target, then the given object's enemy target,
			// then its attack target; if all are null the given object itself stays chosen.
			case TargetType.TARGETS_ATTACK_TARGET: {
				AbstractLogic AttackTarget = me.GetEnemyTarget();
				if(AttackTarget == null) AttackTarget = networkTarget.GetLogic().GetEnemyTarget();
				if(AttackTarget == null) AttackTarget = networkTarget.GetLogic().GetAttackTarget();
				if(AttackTarget != null) findOutTarget	= AttackTarget.GetNetworkObject();
			}
				break;
			case TargetType.SKILL_TARGET: {
				object	skillTargetObject	= me.GetDictionaryObject(AIDictionaryKey.BACKUP_SKILL_TARGET);
				// If no skill target is stored, the given object stays the choice.
				if(skillTargetObject != null) findOutTarget = ((AbstractLogic)skillTargetObject).GetNetworkObject();
			}
				break;
			// Clearing the choice forces the search using the full 999999 range.
			case TargetType.Nearest:
				findOutTarget	= null;
				break;
			// The same search, limited to the owner's own attack range.
			case TargetType.AR_OF_SELF:
				findOutTarget	= null;
				searchRange		= me.GetAttackRange();
				break;
			case TargetType.NO_TARGET:
				// Removes the key and returns before any search, store or packet.
				if(comparisonTarget != null) me.RemoveStateVariable(comparisonTarget);
				return;
			case TargetType.RESET:
				// The owner's target is cleared, but the given object is still stored below.
				me.ClearTarget(true);
				break;
			}
		}
		
		// The search uses the owner's NetworkObject, the range, its current enemy target and the
		// enemy layer mask, and two flags that are true when their TagNames constants are nonzero.
		NetworkObject	validTarget	= findOutTarget != null ? findOutTarget : AIStateFindEnemyForPlayer.GetTarget(me.GetComponent<NetworkObject>(),
		                                                                                               searchRange,
		                                                                                               me.GetEnemyTarget(),
		                                                                                               null,
		                                                                                               TagNames.ENEMY_SEARCH_LAYERMASK,
		                                                                                               TagNames.ENEMY_SEARCH_OBJECTIVE_IGNORE_LAYERMASK != 0,
		                                                                                               TagNames.ENEMY_SEARCH_ONLY_TARGETS_ENEMY != 0);
		                                                                                               
		if(comparisonTarget != null) {
			// If nothing is found, the key keeps its old value and no packet is sent.
			if(validTarget != null) {
				me.SetDictionaryObjectWithComparison(comparisonTarget, validTarget.GetLogic());
				if(bBroadcast) {
					// The payload is the key, a colon and the serialized network ID, so the
					// receiver gets both the key and the target.
					AIState.SendPacket(me.GetNetworkObject(), (int)Defines.NetworkEvent.EventIndex.AGGRO, comparisonTarget + ":" + NUID.Serialize(validTarget.networkID));
				}
			}
		}
	}
}
