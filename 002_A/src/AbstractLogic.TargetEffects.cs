/*
 * Handles the hit side of skills: a range and facing test for targets, cancelling the running
 * skill, applying prop, moving and global effects by starting the MultipleHitExec coroutine, and
 * choosing which ActionObject plays each target effect. Global effects are kept in globalEffects
 * with at most one entry per GlobalEffect type; applying a type again first removes the old entry
 * and its skill effect. The Show helpers pick a player in a fixed order: a linked object when the
 * resource has effectLink, then the target's own ActionObject, then this object's _actionObject at
 * a temporary position. ShowMultipleHitTargetEffect runs the first-target and per-target helpers
 * and plays a HIT action on the target when neither shows anything.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDB;

public partial class AbstractLogic : MonoBehaviour
{
	protected bool CheckInRange(ref SFullSkillData data, Transform selfTrans, float targetAngle, ref Vector3 lastPos, ref Vector3 curPos)
	{
		// A zero or negative AR becomes range + 1, so AR 0 still accepts targets within 1 unit.
		float range = data.skillData.AR;

		if (range < float.Epsilon)
		{
			range += 1f;
		}

		// v points from the predicted position to this object; a height gap over 0.2 is shrunk by
		// 0.2, so y = -1.0 counts as 0.8, while gaps up to 0.2 are kept whole.
		Vector3 v = selfTrans.position - curPos; // 予測する現在位置
		if (Mathf.Abs(v.y) > 0.2f)
		{
			v.y = Mathf.Abs(v.y) - 0.2f;
		}

		float dist = v.magnitude;
		if (dist <= range)
		{
			// With _fIgnoreRange the facing test is skipped; flying targets pass only while this
			// object is within 0.1 of lastPos (squared 0.01), and flying walls use AR2 as that
			// radius.
			if (_fIgnoreRange)
			{
				if ((data.skillData.TargetEffect == (int)Skills.FlagTarget.FlyingTarget) ||
					(data.skillData.TargetEffect == (int)Skills.FlagTarget.FlyingTargetNoRot))
				{
					return Vector3.SqrMagnitude(lastPos - selfTrans.position) < 0.01f;
				}
				else if ( (data.skillData.TargetEffect == (int)Skills.FlagTarget.FlyingWall) ||
					(data.skillData.TargetEffect == (int)Skills.FlagTarget.FlyingNextWall) )
				{
					float range2 = data.skillData.AR2;
					return Vector3.SqrMagnitude(lastPos - selfTrans.position) < range2 * range2;
				}
				return true;
			}

			// Facing test: targetAngle 60 gives cos 0.5, so v must lie within 60 degrees of
			// forward; a zero-length v cannot be normalized and is accepted outright.
			if (dist >= float.Epsilon)
			{
				if (Vector3.Dot(GetSelfTransform().forward, v.normalized) >= Mathf.Cos(targetAngle * Mathf.PI / 180f))
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Cancels only when attackAction is the skill in progress, clearing it and setting
	/// m_IsBreakSkill; any other action returns false and changes nothing.
	/// </summary>
	private bool CheckCancelSkill(ActionIndex attackAction)
	{
		if (m_SkillOnGoing == attackAction)
		{
			m_SkillOnGoing = ActionIndex.NONE;
			m_IsBreakSkill = true;

			if(Logger.ENABLE_LOG)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("Cancel Skill in "+name+" action="+attackAction);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the attack effect on the target at this object's position, adds the skill effect as a
	/// Target with no element, then runs the hit coroutine as HitActioned; fullSkillData is a
	/// parameter copy, so the ref passed on refers to it.
	/// </summary>
	public void ApplyPropEffect(GameObject targetObject, SFullSkillData fullSkillData)
	{
		if(Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ApplyProp in "+name+" res="+fullSkillData.attackData.effectResource);
		}

		// ヒットアクション
		ActionObject hitActionObject = targetObject.GetComponent<ActionObject>();
		if (hitActionObject != null)
		{
			// エフェクトを指定しているなら
			if (!string.IsNullOrEmpty(fullSkillData.attackData.effectResource))
			{
				SAttackResource attackData = fullSkillData.attackData;
				SetAttackResourceTempPositionBody(ref attackData, GetSelfTransform().position);

				hitActionObject.ShowSkillEffectBody(ref attackData, ActionDurationType.SpecifiedTime, 0f, null);
			}
		}

		// Runs even when the target has no ActionObject or no effect resource is set.
		AddSkillEffect(ref fullSkillData.skillData, Skills.FlagTarget.Target, ElementType.None);
		StartCoroutine(MultipleHitExec(targetObject, ActionIndex.NONE, ref fullSkillData,
			HitType.HitActioned, null, null));
	}

	/// <summary>
	/// Plays no effect here; only the hit coroutine runs, tagged MovingHited.
	/// </summary>
	public void ApplyMovingSkillEffect(GameObject targetObject, SFullSkillData fullSkillData)
	{
		if(Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ApplyMovingSkillEffect in "+name+" target="+targetObject.name);
		}
		StartCoroutine(MultipleHitExec(targetObject, ActionIndex.NONE, ref fullSkillData, HitType.MovingHited, null, null));
	}

	public void ApplyGlobalEffect(GlobalEffect effectType, ref SFullSkillData fullSkillData)
	{
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ApplyGlobalEffect " + effectType + " in " + name + ", Effect = " + fullSkillData.attackData.effectResource);
		}
		// Created on first use; RemoveGlobalEffect reads the dictionary without this check.
		if (globalEffects == null) globalEffects = new Dictionary<GlobalEffect, GlobalEffectData>();
		// Removing the old entry first clears its skill effect and data before the new one takes
		// its key.
		if (globalEffects.ContainsKey(effectType))
		{
			RemoveGlobalEffect(effectType);
		}

		var data = new GlobalEffectData(fullSkillData.skillData.ID, effectType);

		globalEffects[effectType] = data;
		// The coroutine targets this gameObject and gets the same data object stored in the
		// registry.
		StartCoroutine(MultipleHitExec(gameObject, ActionIndex.NONE, ref fullSkillData, HitType.MovingGlobalEffect, null, data));
	}

	public void RemoveGlobalEffect(GlobalEffect effectType)
	{
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("RemoveGlobalEffect " + effectType + " in " + name);
		}
		GlobalEffectData globalEffectData = null;
		// Removing a type that is not registered is a no-op apart from the log; globalEffects
		// must already exist.
		if (globalEffects.TryGetValue(effectType, out globalEffectData))
		{
			// Order: the skill effect is removed by the stored ID, the data is cleaned up, then
			// the key is dropped.
			RemoveSkillEffect(globalEffectData.skillID);
			globalEffectData.CleanupData();
		}
		var v = globalEffects.Remove(effectType);
	}

	/// <summary>
	/// 技能发射点
	/// </summary>
	protected virtual Vector3 GetSkillShootPos()
	{
		// Uses world Vector3.forward, not the transform's facing, 50 units ahead of this object.
		return GetSelfTransform().position + Vector3.forward * 50; // 正面に撃つ
	}

	/// <summary>
	/// Runs once per loop: only for index 0 when a first effect exists, and it clears isFirstLoop;
	/// it returns true even when no ActionObject was there to play it.
	/// </summary>
	private bool ShowFirstTargetEffect(ref bool isFirstLoop, bool hasFirstTargetEffect, int targetIndex, AbstractLogic targetObject, ref SFullSkillData fullSkillData,
		float targetEffectDuration, Vector3 firstPos)
	{
		if (isFirstLoop)
		{
			if (hasFirstTargetEffect && targetIndex == 0)
			{
				isFirstLoop = false;
				ActionObject registTargetObject = targetObject.GetActionObject();

				// ターゲットエフェクトの再生
				SAttackResource targetEffectData = fullSkillData.attackData.GetFirstTargetEffect();
				// A linked effect plays on this object's _actionObject, tied to the target's
				// gameObject.
				if (targetEffectData.effectLink)
				{
					if (_actionObject)
					{
						_actionObject.ShowSkillEffectBody(
							ref targetEffectData, ActionDurationType.SpecifiedTime,
							targetEffectDuration, targetObject.gameObject);
					}
				}
				else if(registTargetObject)
				{
					// fixFlyTargetPos pins the effect to firstPos instead of where the target is
					// now.
					if(fullSkillData.attackData.fixFlyTargetPos)
					{
						SetAttackResourceTempPositionBody(ref targetEffectData, firstPos);
					}
					registTargetObject.ShowSkillEffectBody(ref targetEffectData, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
				}
				else if(_actionObject)
				{
					Vector3 cpypos;
					if(fullSkillData.attackData.fixFlyTargetPos)
					{
						cpypos = firstPos;
					}
					else
					{
						cpypos = targetObject.GetSelfTransform().position;
					}
					SetAttackResourceTempPositionBody(ref targetEffectData, cpypos);
					_actionObject.ShowSkillEffectBody(ref targetEffectData, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
				}

				return true;
			}
		}
		return false;
	}

	private bool ShowTargetEffect(Vector3[] summonPosList, bool hasFirstTargetEffect, int targetIndex, AbstractLogic targetObject, ref SFullSkillData fullSkillData, 
		float targetEffectDuration, GameObject firstTarget, Vector3 firstPos)
	{
		// Index 0 is left to ShowFirstTargetEffect when a first effect exists, and summon lists
		// show nothing here; both return false.
		if (hasFirstTargetEffect && targetIndex == 0)
		{
		}
		else
		{
			// サモンの場合の順番補正
			if (summonPosList != null)
			{
				// ターゲットでもSummonでも配列アクセスするので、ここで省く
			}
			else
			{
				// ターゲットエフェクトの再生
				if (!string.IsNullOrEmpty(fullSkillData.attackData.targetEffectResource))
				{
					ActionObject registTargetObject = targetObject.GetActionObject();

					SAttackResource targetEffectData = fullSkillData.attackData.GetTargetEffect();
					if (targetEffectData.effectLink)
					{
						// The link holder is firstTarget when firstTargetEffectLink is set, else
						// this object; the effect is tied to the current target.
						GameObject linkTarget = firstTarget;
						if(!fullSkillData.attackData.firstTargetEffectLink)
						{
							linkTarget = gameObject;
						}
						registTargetObject = linkTarget.GetComponent<ActionObject>();
						if (registTargetObject)
						{
							registTargetObject.ShowSkillEffectBody(ref targetEffectData,
								ActionDurationType.SpecifiedTime, targetEffectDuration, targetObject.gameObject);
						}
					}
					else if (registTargetObject)
					{
						if(fullSkillData.attackData.fixFlyTargetPos)
						{
							SetAttackResourceTempPositionBody(ref targetEffectData, firstPos);
						}
						registTargetObject.ShowSkillEffectBody(ref targetEffectData, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
					}
					else if(_actionObject)
					{
						Vector3 effectPos;
						if(fullSkillData.attackData.fixFlyTargetPos)
						{
							effectPos = firstPos;
						}
						else
						{
							effectPos = targetObject.GetSelfTransform().position;
						}

						SetAttackResourceTempPositionBody(ref targetEffectData, effectPos);
						_actionObject.ShowSkillEffectBody(ref targetEffectData, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
					}
					// Returns true once a resource is set, even if no ActionObject played it.
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// With no target, the first effect plays once at index 0 and returns early; otherwise the
	/// target effect plays, both on _actionObject and positioned through SetSAttackResourceTemp.
	/// </summary>
	private bool ShowEffectWithoutTarget(ref bool isFirstLoop, int targetIndex, ref SFullSkillData fullSkillData, float targetEffectDuration)
	{
		if (isFirstLoop)
		{
			if (!string.IsNullOrEmpty(fullSkillData.attackData.firstTargetEffectResource) && targetIndex == 0)
			{
				isFirstLoop = false;
				if(_actionObject)
				{
					SAttackResource sAttackResource = fullSkillData.attackData.GetFirstTargetEffect();
					SetSAttackResourceTemp(ref sAttackResource, ref fullSkillData);
					_actionObject.ShowSkillEffectBody(ref sAttackResource, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
				}
				return true;
			}
		}

		if (!string.IsNullOrEmpty(fullSkillData.attackData.targetEffectResource))
		{
			if(_actionObject)
			{
				SAttackResource sAttackResource = fullSkillData.attackData.GetTargetEffect();
				SetSAttackResourceTemp(ref sAttackResource, ref fullSkillData);
				_actionObject.ShowSkillEffectBody(ref sAttackResource, ActionDurationType.SpecifiedTime, targetEffectDuration, null);
			}
			return true;
		}

		return false;
	}

	private void ShowMultipleHitTargetEffect(ref bool isFirstLoop, Vector3[] summonPosList, bool hasFirstTargetEffect, int targetIndex,
		AbstractLogic targetObject, ref SFullSkillData fullSkillData, float targetEffectDuration, GameObject firstTarget, Vector3 firstPos)
	{
		if (targetObject != null)
		{
			bool shownFirstHit = ShowFirstTargetEffect(ref isFirstLoop, hasFirstTargetEffect, targetIndex, targetObject, 
				ref fullSkillData, targetEffectDuration, firstPos);

			bool showTargetEffect = ShowTargetEffect(summonPosList, hasFirstTargetEffect, targetIndex, targetObject, 
				ref fullSkillData, targetEffectDuration, firstTarget, firstPos);

			// Only when neither helper returned true does the target play a HIT action, with the
			// sub-hit count from the skill data.
			if (!shownFirstHit && !showTargetEffect)
			{
				// ターゲットに与えるエフェクトがない場合はダメージのアニメーション表示をする
				ActionObject registTargetObject = targetObject.GetActionObject();
				int subHit = GetSubHits(ref fullSkillData.skillData);
				// ヒットアクション
				if (registTargetObject)
				{
					ActionObject.SetActionResult result = registTargetObject.SetAction(ActionIndex.HIT, false, false,
						ActionObject.ENABLE_FORCE, false, ActionObject.DEFAULT_NORMALIZED_TIME, null,
						ActionObject.DAMAGE_LEVEL_0, ActionObject.EXEC_ACTION_ANYHOW, subHit);
				}
			}
		}
		else
		{
			// The return value is not used; the caller gets nothing back either way.
			bool effectHavedShown = ShowEffectWithoutTarget(ref isFirstLoop, targetIndex, ref fullSkillData, targetEffectDuration);
		}
	}

	private void ShowGroundEffect(AbstractLogic targetObject, ref SFullSkillData fullSkillData, ref float groundTargetDistance,
		ActionObject actionObject, float duration, Vector3 pos, bool useWorldPos = false)
	{
		// groundTargetDistance is passed by ref and always leaves as 0; the empty branch only
		// keeps a zero value as it is.
		if (groundTargetDistance == 0)
		{
			// @memo -> targetObjectを二個ヒットしても距離を0にしない。
			// (return ActionEffectInfo, effectLinkを２個ヒットして表示したい場合に不都合)
		}
		else
		{
			groundTargetDistance = 0;
		}

		if(Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ShowGroundEffect in "+name+" res="+fullSkillData.attackData.groundTargetEffectResource+" time="+duration);
		}

		// Builds the ground resource for the given duration, which is also passed as the play time
		// below.
		SAttackResource attackData = fullSkillData.attackData.GetGroundTargetEffect(duration);

		// Without useWorldPos the resource keeps its own position and pos is ignored.
		if(useWorldPos)
		{
			SetAttackResourceTempPositionBody(ref attackData, pos);
		}
		GameObject link = null;
		// Linked effects are tied to this gameObject; nothing plays when actionObject is null.
		if (attackData.effectLink)
		{
			link = gameObject;
		}
		if(actionObject)
		{
			actionObject.ShowSkillEffectBody(ref attackData, ActionDurationType.SpecifiedTime, duration, link);
		}
	}
}
