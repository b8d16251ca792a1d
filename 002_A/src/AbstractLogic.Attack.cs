/*
 * Resolves one attack or skill use: it takes the next queued action and its targets, rolls a hit
 * type for each target, spends MP for skills, starts the skill, then either sends the result over
 * the network or applies it locally through ReceiveAttack. The shared fields newHitTypeList and
 * newNetworkObjectIDs are refilled on every call and kept index-aligned, so entry i of one matches
 * entry i of the other. The method returns false when a state check fails or the caller may not
 * act, and true otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// With checkState false, both logic-state checks are skipped.
	/// </summary>
	protected bool Attack(bool checkState = true, List<AbstractLogic> targets = null)
	{
		if (checkState && !IsLogicStateEnable(LogicState.OnAttack))
		{
			return false;
		}
		// targets is passed by ref, so after this call it holds whatever list the queued action
		// carries; the rest of the method branches on whether it is null.
		ActionIndex action = DequeueAction(ref targets);
		Vector3 src = transform.position;
		int skillIndex = actionSkillMap.GetSkillIndexFromAction(action);
		GameDB.Skills skill;
		bool hasSkill = TryGetSkill(skillIndex, out skill);
		// A targetless action clears any current attack target. It may only go on for the local
		// player's character, or for a Skill-class object with no UI control. For a skill action
		// the origin moves 3 units ahead: at (0,0,0) facing +Z, src becomes (0,0,3).
		if (targets == null)
		{
			if (attackTarget != null)
			{
				if (Logger.ENABLE_LOG)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("[INFO] The Logic reset the target. " + base.name + "'s Target. -> " + attackTarget.name);
				}
				ResetAttackTarget(false);
			}
			if (networkObject.IsMyCharacter() || (networkObject.classType == GameDB.MotionType.Skill && !inGameUIControl))
			{
				if (ActionObject.IsUsingSkill(action))
				{
					src = transform.position + transform.forward * 3f;
				}
			}
			else
			{
				return false;
			}
		}
		// This check comes after the target handling, so a call rejected here may already have
		// reset the attack target.
		if (checkState && !IsLogicStateChangeable(LogicState.OnSetSkill))
		{
			return false;
		}
		SetActionIndex(action);
		// For a move, the local character records a move toward its position plus the touch-pad
		// direction, or drops the recorded move when the pad is not pressed. Other actions with
		// targets move toward the first target only.
		if (action == ActionIndex.MOVE)
		{
			if (inGameUIControl != null && networkObject.IsMyCharacter())
			{
				Vector3 upDirection;
				if (inGameUIControl.GetPressDownTouchPadDirectionOnWorld(out upDirection))
				{
					movableObject.FrameRecordMoveMoment(transform.position + upDirection, true);
				}
				else
				{
					movableObject.FrameRemoveMoveMoment();
				}
			}
		}
		else if (movableObject != null && targets != null)
		{
			movableObject.FrameRecordMoveMoment(targets[0].transform.position, false);
		}
		// Both lists are reused rather than reallocated and are cleared first, so no entries from
		// the previous attack carry over.
		if (newHitTypeList == null)
		{
			newHitTypeList = new List<HitType>();
		}
		else
		{
			newHitTypeList.Clear();
		}
		if (newNetworkObjectIDs == null)
		{
			newNetworkObjectIDs = new List<int>();
		}
		else
		{
			newNetworkObjectIDs.Clear();
		}
		// With no targets, one placeholder pair (INVALID id, NONE hit) is added, so the lists are
		// never empty.
		if (targets == null)
		{
			newNetworkObjectIDs.Add(NUID.INVALID);
			newHitTypeList.Add(HitType.NONE);
		}
		else
		{
			int i = 0;
			for (int count = targets.Count; i < count; i++)
			{
				AbstractLogic abstractLogic = targets[i];
				HitType hitType = HitType.DEFAULT;
				if (ActionObject.IsSkillAttack(action))
				{
					// Accuracy roll: with AttackProb 70, a roll of 82.4 gives MISS and 41.0 keeps
					// DEFAULT. An AttackProb of exactly 100, or running in the editor, skips the
					// roll.
					if (skill.AttackProb != 100f && !AbstractSingleton<MainManager>.Instance.editor)
					{
						float attackRoll = UnityEngine.Random.Range(0f, 100f);
						hitType = ((!(attackRoll <= skill.AttackProb)) ? HitType.MISS : HitType.DEFAULT);
						if (Logger.ENABLE_LOG)
						{
							Logger instance = AbstractSingleton<Logger>.Instance;
							// The log reads like "name  HIT > MISS(82.4<=70)": the roll, then the
							// threshold it was compared with.
							object[] obj = new object[8]
							{
								"[Skill] AttackProb : ",
								base.name,
								"  HIT > ",
								hitType,
								"(",
								attackRoll,
								"<=",
								null
							};
							obj[7] = skill.AttackProb;
							instance.DE_LOG(string.Concat(obj));
						}
					}
					// The defense check can turn even a MISS into DEFENSE.
					if (checkDefenseHitType(ref skill))
					{
						HitType defenseHitType = DefencesHitType.GetDefenseHitType(abstractLogic.GetParameter(), ref skill);
						if (defenseHitType == HitType.DEFENSE)
						{
							hitType = HitType.DEFENSE;
						}
					}
				}
				else
				{
					// Non-skill actions take their starting hit type from the target's parameters
					// instead of an accuracy roll.
					hitType = DefencesHitType.GetBasicAttackDefaultHitType(abstractLogic.GetParameter(), ref skill);
				}
				Parameter parameter = abstractLogic.GetParameter();
				// Knockdown and knockback only upgrade a plain DEFAULT hit. Knockdown is checked
				// first, so a skill flagged for both never rolls knockback. Both chances come from
				// the target's Parameter, and the target's immunity blocks the upgrade.
				if (hitType == HitType.DEFAULT && skill.KnockDown)
				{
					float knockDownRoll = UnityEngine.Random.Range(0f, 100f);
					float kD_Prob = parameter.KD_Prob;
					if (knockDownRoll <= kD_Prob && !parameter.isImmuneGroup(AbnormalStateFlag.KnockDown))
					{
						hitType = HitType.KNOCKDOWN;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance2 = AbstractSingleton<Logger>.Instance;
						object[] obj2 = new object[8]
						{
							"[Skill] KnockDown : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							knockDownRoll,
							"<=",
							null
						};
						obj2[7] = kD_Prob;
						instance2.DE_LOG(string.Concat(obj2));
					}
				}
				else if (hitType == HitType.DEFAULT && skill.KnockBack)
				{
					float knockBackRoll = UnityEngine.Random.Range(0f, 100f);
					float kB_Prob = parameter.KB_Prob;
					if (knockBackRoll <= kB_Prob && !parameter.isImmuneGroup(AbnormalStateFlag.KnockBack))
					{
						hitType = HitType.KNOCKBACK;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance3 = AbstractSingleton<Logger>.Instance;
						object[] obj3 = new object[8]
						{
							"[Skill] KnockBack : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							knockBackRoll,
							"<=",
							null
						};
						obj3[7] = kB_Prob;
						instance3.DE_LOG(string.Concat(obj3));
					}
				}
				// The status branches below are exclusive, so at most one runs per target, in this
				// priority order. A successful stun roll upgrades the result: DEFAULT to
				// KNOCKDOWN, KNOCKBACK to KNOCKDOWN_KNOCKBACK, KNOCKDOWN to KNOCKDOWN_KNOCKDOWN.
				// Any other hit type, such as MISS, stays as it is.
				if (hitType != HitType.DEFENSE && skill.hasFlags(GameDB.Skills.FlagTarget.stun))
				{
					float stunKnockDownRoll = UnityEngine.Random.Range(0f, 100f);
					float stun_Prob = parameter.Stun_Prob;
					if (stunKnockDownRoll <= stun_Prob && !parameter.isImmuneGroup(AbnormalStateFlag.Stun))
					{
						switch (hitType)
						{
						case HitType.DEFAULT:
							hitType = HitType.KNOCKDOWN;
							break;
						case HitType.KNOCKBACK:
							hitType = HitType.KNOCKDOWN_KNOCKBACK;
							break;
						case HitType.KNOCKDOWN:
							hitType = HitType.KNOCKDOWN_KNOCKDOWN;
							break;
						}
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance4 = AbstractSingleton<Logger>.Instance;
						object[] obj4 = new object[8]
						{
							"[Skill] Stun[KnockDown] : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							stunKnockDownRoll,
							"<=",
							null
						};
						obj4[7] = stun_Prob;
						instance4.DE_LOG(string.Concat(obj4));
					}
				}
				else if (hitType != HitType.DEFENSE && (skill.skillEffectFlags & 0x10) != 0)
				{
					// Taming works the other way: a failed roll or immunity forces DEFAULT and
					// replaces whatever hit type was set before, even MISS. A success leaves the
					// current value untouched.
					float tamingRoll = UnityEngine.Random.Range(0f, 100f);
					float taming_Prob = parameter.Taming_Prob;
					if (tamingRoll > taming_Prob || parameter.isImmuneGroup(AbnormalStateFlag.Taming))
					{
						hitType = HitType.DEFAULT;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance5 = AbstractSingleton<Logger>.Instance;
						object[] obj5 = new object[8]
						{
							"[Skill] SkillEffectFlags.taming : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							tamingRoll,
							"<=",
							null
						};
						obj5[7] = taming_Prob;
						instance5.DE_LOG(string.Concat(obj5));
					}
				}
				else if (hitType != HitType.DEFENSE && (skill.skillEffectFlags & 0x20) != 0)
				{
					// A successful fear roll sets FEAR over any non-DEFENSE result, including MISS
					// or a knockdown.
					float fearRoll = UnityEngine.Random.Range(0f, 100f);
					float fear_Prob = parameter.Fear_Prob;
					if (fearRoll <= fear_Prob && !parameter.isImmuneGroup(AbnormalStateFlag.Fear))
					{
						hitType = HitType.FEAR;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance6 = AbstractSingleton<Logger>.Instance;
						object[] obj6 = new object[8]
						{
							"[Skill] SkillEffectFlags.fear : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							fearRoll,
							"<=",
							null
						};
						obj6[7] = fear_Prob;
						instance6.DE_LOG(string.Concat(obj6));
					}
				}
				else if (hitType != HitType.DEFENSE && skill.hasFlags(GameDB.Skills.FlagTarget.slow))
				{
					// Like taming, a failed slow roll or immunity forces DEFAULT, while a success
					// keeps the current hit type.
					float slowRoll = UnityEngine.Random.Range(0f, 100f);
					float slow_Prob = parameter.Slow_Prob;
					if (slowRoll > slow_Prob || parameter.isImmuneGroup(AbnormalStateFlag.Slow))
					{
						hitType = HitType.DEFAULT;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance7 = AbstractSingleton<Logger>.Instance;
						object[] obj7 = new object[8]
						{
							"[Skill] Flag_Target.slow : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							slowRoll,
							"<=",
							null
						};
						obj7[7] = slow_Prob;
						instance7.DE_LOG(string.Concat(obj7));
					}
				}
				else if (hitType != HitType.DEFENSE && skill.hasFlags(GameDB.Skills.FlagTarget.stun))
				{
					float stunRoll = UnityEngine.Random.Range(0f, 100f);
					float stun_Prob2 = parameter.Stun_Prob;
					if (stunRoll > stun_Prob2 || parameter.isImmuneGroup(AbnormalStateFlag.Stun))
					{
						hitType = HitType.DEFAULT;
					}
					if (Logger.ENABLE_LOG)
					{
						Logger instance8 = AbstractSingleton<Logger>.Instance;
						object[] obj8 = new object[8]
						{
							"[Skill] Flag_Target.stun : ",
							base.name,
							"  RESULT > ",
							hitType,
							"(",
							stunRoll,
							"<=",
							null
						};
						obj8[7] = stun_Prob2;
						instance8.DE_LOG(string.Concat(obj8));
					}
				}
				// Both entries are added together, which keeps the two lists aligned per target.
				newHitTypeList.Add(hitType);
				newNetworkObjectIDs.Add(NUID.GetObjectID(targets[i].GetNetworkObject().networkID));
			}
		}
		// MP is spent only for skill actions, after all hit types are decided.
		if (ActionObject.IsUsingSkill(action))
		{
			bool consumed = consumeCurrentMP("MP", AbstractSingleton<MainManager>.Instance.UI_MP_type_SkillUsing());
		}
		DoSkill(action, targets, skill.CastType == GameDB.Skills.eCastType.Duration);
		// On the network path, the local character sends from src, which may be the shifted
		// origin. Other objects are sent only by the host, from their current position, and a
		// non-host returns false without applying anything. A successful send returns true and
		// skips ReceiveAttack here.
		if (inGameUIControl)
		{
			if (!AbstractSingleton<MainManager>.Instance.clientOnly)
			{
				if (networkObject.IsMyCharacter())
				{
					if (Network.Instance.SendComponentSkill(networkObject.classType, NUID.GetObjectID(networkObject.networkID), src, (int)action, newNetworkObjectIDs, newHitTypeList))
					{
						return true;
					}
				}
				else if (networkObject.classType != GameDB.MotionType.DESIRE_WAIT)
				{
					if (Network.Instance.isHost)
					{
						if (Network.Instance.SendComponentSkill(networkObject.classType, NUID.GetObjectID(networkObject.networkID), transform.position, (int)action, newNetworkObjectIDs, newHitTypeList))
						{
							return true;
						}
					}
					else
					{
						return false;
					}
				}
			}
		}
		// Reached when there is no UI control, in client-only mode, for DESIRE_WAIT objects, or
		// when a send fails. The result is then applied locally with the same hit-type list.
		ReceiveAttack(src, transform.rotation, (int)action, targets, newHitTypeList);
		return true;
	}
}
