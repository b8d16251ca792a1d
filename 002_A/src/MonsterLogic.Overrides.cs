/*
 * Drives a networked monster's reactions: the speed of its move actions, the return to its start
 * point after attack, hit and knock-out animations, setup in Start, and the handling of damage.
 * Most damage paths follow one pattern: CalculateDamage gives the HP left, that value is sent over
 * the network unless the game is client-only, and ReceiveDamage applies it locally only when
 * nothing was sent. BeAttacked computes damage, runs BeAttackedBody, then passes a new attack
 * target on to nearby monsters. A lethal hit can drop items, grant rewards and briefly slow time
 * scale, which RestoreTimeScale later resets.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief
 * 	몬스터 클래스 로직.
 * 	몬스터들이 가지는 공통된 속성을 나타낸다.
 */
public partial class MonsterLogic : AbstractLogic
{
	//////////////////////////////////////////////////////////////////// overridden functions
	protected override float GetMoveActionSpeed( ActionIndex action, float distance )
	{
		// Move speed is distance over base speed over this combined Y scale. For example,
		// MOVE_RANDOM with distance 6, runSpeed 3 and scale 2 gives 6 / 3 / 2 = 1. Actions other
		// than the two moves return 0.
		float scale = _actionObject.GetObject().transform.localScale.y * GetTransform().localScale.y;
		if (action == ActionIndex.MOVE_RANDOM)
		{
			// A distance of 0 falls back to the status run or walk distance, so the division still
			// yields a speed.
			if (distance == 0)
			{
				distance = _status.RUN;
			}
			return distance / (float)resourceData.runSpeed / scale;
		}
		else if (action == ActionIndex.MOVE_TO_ORIGINAL_POSITION)
		{
			if (distance == 0)
			{
				distance = _status.WALK;
			}
			return distance / (float)resourceData.walkSpeed / scale;
		}
		return 0;
	}
	
	//!< 공격했던 모션이 완전히 끝났을 때의 처리
	public override void EventAttackAnimationFinished()
	{
		// The attack, be-hit and knock-out animation ends all lead to the same return to the
		// origin position.
		MonsterReturnToOriginPosition();
	}
	
	public void EventBeHitAnimationFinished()
	{
		MonsterReturnToOriginPosition();
	}
	
	public override void EventKnockOutAnimationFinished()
	{
		MonsterReturnToOriginPosition();
	}
	
	//////////////////////////////////////////////////////////////////// Mono functions
	void Start()
	{
		// The spawn position is stored first, before the HP bar and dance-state effects are set
		// up.
		initialPosition = GetTransform().position;
		bool needLoading = Definitions.CheckNeedLoading(gameObject, GetTransform().position);
		
		SceneResources sr = MainManager.Instance.sceneResources;
		if (sr != null)
		{
			// The bar starts hidden; Update calls ShowHP later, once the monster leaves IDLE.
			GameObject hpBar = CreateHPBar(sr.monsterHPBar);
			SetHPBarActive(false);
		}
 
		// Each of the five known dance-state codes maps to one effect prefab. Any other code
		// attaches no effect.
		if (CheckState(false) == false)
		{			
			int _curDanceState = GetCurrentDanceState();
			if (_curDanceState == CONSTANTS.DANCE_STATE_CODE_POISON)
			{
				ApplyDanceStateEffect(CONSTANTS.PREFAB_EFFECT_MON_POISON);
			}
			else if (_curDanceState == CONSTANTS.DANCE_STATE_CODE_FIRE)
			{
				ApplyDanceStateEffect(CONSTANTS.PREFAB_EFFECT_MON_FIRE);
			}
			else if (_curDanceState == CONSTANTS.DANCE_STATE_CODE_ICE)
			{
				ApplyDanceStateEffect(CONSTANTS.PREFAB_EFFECT_MON_ICE);
			}
			else if (_curDanceState == CONSTANTS.DANCE_STATE_CODE_THUNDER)
			{
				ApplyDanceStateEffect(CONSTANTS.PREFAB_EFFECT_MON_THUNDER);
			}
			else if (_curDanceState == CONSTANTS.DANCE_STATE_CODE_DARK)
			{
				ApplyDanceStateEffect(CONSTANTS.PREFAB_EFFECT_MON_DARK);
			}
		}
	}
	
	// 몬스터의 춤 상태(상태이상)에 따른 이펙트
	private void ApplyDanceStateEffect(string effectPrefab)
	{
		Object o = ResourceManager.Instance.Load(effectPrefab, typeof(GameObject));
		if (o != null)
		{
			// The effect spawns 20 units above the name height and is parented to the monster so
			// it follows it. It replaces the danceStateEffect reference and stays hidden during a
			// sudden attack.
			float halfHeight = GetNameHeight();
			Vector3 vecPosition = GetTransform().position;
			vecPosition.y += halfHeight + 20f;
			
			GameObject createdObject = (GameObject)Instantiate(o, vecPosition, Quaternion.identity);
			Transform t = createdObject.transform;
			t.parent = GetTransform();
			danceStateEffect = createdObject;
			if (suddenAttack)
			{
				danceStateEffect.SetActive(false);
			}
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		// HP is shown every frame while the monster is out of IDLE, can be attacked and is not set
		// to always hide its bar.
		if (state != LogicState.IDLE)
		{
			if (CanBeAttacked())
			{
				if (HideHPBarAlways() == false)
				{
					ShowHP();
				}
			}
		}
	}
	
	//!< 이 오브젝트의 상태를 변경시킨다. Network 프로토콜에 의해 생성된다.
	public override void SetNetworkState( int state, int hp )
	{
		// The state argument is not read; only HP is set from the server value, and then the
		// effects are refreshed.
		_status.CalculateHP(hp, true);
		_objectEffect.Apply();
		ApplyTargetEffect();
	}
	
	public override void ChangeNetworkState( int state, int hp, int damage )
	{
		if (CanApplyCrowdControl() == false)
		{
			// hp number 가 -1 이면 서버로부터 체력을 받지 못한 경우이다.
			if (hp >= 0)
			{
				// The server HP goes in the slot where other paths pass CalculateDamage's
				// remaining HP.
				ReceiveDamage(hp, damage, null, 0, 0);
			}
		}
	}
	
	//!< 몬스터의 공격시간을 떙겨씃ㄹ수있는지.
	protected override bool CanAddSkillEffect()
	{
		return true;
	}
	
	/**
	 * @brief
	 * 	떙김 Rate값.
	 */
	protected override float RateSpeedup()
	{
		float ret;
		if (CheckState(true))
		{
			// With CheckState(true) the rate is the skill speed-up constant; otherwise it is 1.
			ret = CONSTANTS.SKILL_CHO_ADD_SPEED_RATE;
		}
		else
 	    {
			ret = 1;
		}
		
		return ret;
	}
	
	/**
	 * @brief
	 * 	특정한 대상을 지정하여 데미지를 준다.
	 */
	public override void ForceToDamage( int damage, bool ignoreBarrier = false, int element = 0, float elementResistance = 0 )
	{
		// A null attacker is passed, so this damage has no attacker attached. The element
		// arguments are used only on the local fallback path.
		int damageApplied = CalculateDamage(damage, null, ignoreBarrier);
		
		bool sent = false;
		
		if (MainManager.Instance.clientOnly == false)
		{
			// The damage report carries the damage and the HP that CalculateDamage left.
			sent = Network.Instance.SendComponentDamage(networkObject.classType, NUID.GetComponentIDFromNUID(networkObject.networkID), 
														GetTransform().position, 0, 0, 0, damage, damageApplied, 0);
		}
		
		// A failed send or client-only play applies the damage locally, so the hit is never lost.
		if (sent == false)
		{
			ReceiveDamage(damageApplied, damage, null, element, elementResistance);
		}
		
		_objectEffect.Apply();
	}
	
	//////////////////////////////////////////////////////////// static function
	/**
	 * @brief
	 * 	특정한 위치에 아이템을 Drop 시킨다.
	 * @param
	 * 	mobObject	!< 아이템 드랍 시킬 위치가 되는 Object.
	 * @param
	 * 	itemType	!< 드랍 시킬 아이템 타입.
	 * @param
	 * 	itemDropProb	!< 드랍 시킬 아이템 확률
	 * @param
	 * 	pickUpObject	!< 드랍 시킨 아이템을 인식시키기 위한 Object
	 * @param
	 * 	missionItemNameID	!< 몬스터가 특정 아이템을 드랍시키는 기획이 있을 경우, 이 몬스터에게 이펙트 이웃을 붙여주어야함.
	 * @return
	 * 	드랍 여부.
	 */
	public static bool AttachItemIfFavorable( GameObject mobObject, InGameItemType itemType, int itemDropProb, AbstractLogic pickUpObject, int missionItemNameID = 0 )
	{
		// NONE returns false without rolling. Random.Range(0, 100) gives 0 to 99 and the test is
		// inclusive, so a probability of 30 drops on 31 of the 100 values.
		if (itemType != InGameItemType.NONE)
		{
			int rand = Random.Range(0, 100);
			
			if (rand <= itemDropProb)
			{
				pickUpObject.AddInstanceItem(itemType, 0, missionItemNameID);
				AbstractSingleton<Sound>.Instance.PlayEffectSound(mobObject, CONSTANTS.SOUND_POP, 1.0f, 1.0f);
				return true;
			}
			else
			{
				// A missed roll is logged through LOG_ERROR.
				AbstractSingleton<Logger>.Instance.LOG_ERROR("ITEM not dropped - randint : " + rand + " prob : " + itemDropProb);
			}
		}
		
		return false;
	}
	
	private void BeAttackedBody( AbstractLogic attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit, int damage )
	{
		int damageApplied = CalculateDamage(damage, attacker, false);
		
		// Item drops and reward grants run only when the hit leaves the monster no HP.
		if (damageApplied == 0)
		{
			// The normal item and the mission item are rolled independently; only the mission item
			// carries missionItemNameID.
			bool dropItem = AttachItemIfFavorable(gameObject, attachedItem, itemDropProb, attacker, 0);
			bool dropMissionItem = AttachItemIfFavorable(gameObject, missionItem, missionItemDropProb, attacker, missionItemNameID);
			
			if (dropCurrencies != null)
			{
				// The rewards are the dropCurrencies array, scaled by the stage difficulty bonus.
				bool acquired = PropLogic.AcquireReward(this, attacker, dropCurrencies == null ? 
                                                        mobData.reward : dropCurrencies.ToArray(), stageObject.GetDifficultyBonus(), true);
			}
		}
		
		AddEffectToLogic(damageDisplayFrames, ref fullSkillData);
	
		bool sent = false;
		
		if (MainManager.Instance.clientOnly == false)
		{
			// The attacker must carry a NetworkObject component, because its ID is read for the
			// damage report.
			int attackerNetworkID = NUID.GetComponentIDFromNUID(attacker.GetComponent<NetworkObject>().networkID);
			
			sent = Network.Instance.SendComponentDamage(networkObject.classType, NUID.GetComponentIDFromNUID(networkObject.networkID), 
														GetTransform().position, 0, attackerNetworkID, (int)attackAction, damage, damageApplied, 0);
		}
		
		if (sent == false)
		{
			ReceiveDamage(damageApplied, damage, damageDisplayFrames, 0, 0);
		}
		
		bool continueToProcess = true;
		
		// Knockdown readiness is read here, before any reaction changes the monster's state.
		bool beKnockDown = IsReadyToBeKnockDown(attackAction );
		
		if (damageApplied > 0)
		{
			if (_effectManager)
			{
				_effectManager.StopEffects(false, false, false, false);
			}
			
			if (Definitions.IsKnockbackableHit(hit))
			{
				// && binds tighter than ||, so a strong hit always knocks. A normal hit knocks
				// only when the skill has KnockDown; every other case takes the defence result.
				if (fullSkillData.skillData.KnockDown && Definitions.IsNormalHit(hit) || Definitions.IsStrongHit(hit))
				{
					AddKnockResult(attacker.gameObject);
				}
				else
				{
					AddDefenceResult(attacker.gameObject, attackAction, ref fullSkillData, hit, CONSTANTS.MONSTER_DMG_KNOCK_TIME);
				}
			}
			else
			{
				continueToProcess = false;
			}
		}
		else
		{
			// With no HP left, no reaction action runs. Instead the attacker's swing is limited
			// and time may slow.
			continueToProcess = false;
			
			attacker.LimitSwingTime();
			
			if (CheckState(true))
			{
				Time.timeScale = CONSTANTS.SOUND_MULTI_FACTOR;
				// Invoke counts scaled time, so multiplying by the new timeScale makes the restore
				// come after SOUND_MULTI_NORMAL_INV real seconds.
				Invoke(CONSTANTS.FUNCTION_RESTORE_TIMESCALE, CONSTANTS.SOUND_MULTI_NORMAL_INV * Time.timeScale);
			}
		}
		
		if (continueToProcess)
		{
			int timeForAttack = GetTimeForAttack(ref fullSkillData.skillData);
			
			ActionObject _actionObj = _actionObject;
			
			// The reaction is either a knockdown or a normal be-attack, timed by the skill's
			// attack time.
			ActionObject.SetActionResult result = _actionObj.SetAction(beKnockDown ? ActionIndex.KNOCK_DOWN_STATE : ActionIndex.BE_ATTACK, false, false, 0f, false, 0f, null, 0f, 0f, timeForAttack, null, 0f);
			
			if( damageApplied > 0)
			{
				SwingEffect(true, 0f, 0f, 0, null, false);
			}
		}
		
		if (damageApplied > 0)
		{
			if (Definitions.IsStrongHit(hit))
			{
				// Only strong hits on a monster that still has HP shake the camera.
				ShakeCamera(0.1f, 0.1f);
			}
		}
		
		_objectEffect.Apply();
		
		// This test reads the hpRemained field, not damageApplied. While HP remains, the hit
		// flashes the damage colour unless crowd control applies, and strong hits also push the
		// monster back.
		if (hpRemained > 0)
		{
			if (CanApplyCrowdControl() == false)
			{
				SetDamageEffect(true, AbstractLogic.DamageColor, AbstractLogic.DefaultColor, 0f);
			}
			
			if (Definitions.IsStrongHit(hit))
			{
				ForceToJumpBackWithEffect();
			}
		}
		else
		{
			RestoreAccessories(damageDisplayFrames);
		}
		
		// One monster pushed into a wall with holdingWall null kills the
		// whole linkedLogics. Otherwise only this monster dies.
		if (IsPushedInWall(CONSTANTS.MAX_WALL_RESISTANCE_INC))
		{
			if (holdingWall == null)
			{
				if (linkedLogics != null)
				{
					// A copy is iterated so BeDead can change linkedLogics without breaking the
					// enumeration.
					List<KeyValuePair<NUID, AbstractLogic>> cache = new List<KeyValuePair<NUID, AbstractLogic>>(linkedLogics);
					foreach (KeyValuePair<NUID, AbstractLogic> pair in cache)
					{
						pair.Value.BeDead();
					}
				}
			}
			else
			{
				BeDead();
			}
		}
	}
	
	public override void BeAttacked( AbstractLogic attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit )
	{
		// Whether the skill is continuous is read before the hit is handled; it later narrows the
		// neighbour search.
		bool skillContinuous = IsSkillContinuous();
		AddItCurrentAttackTarget(attacker);
		// The target is captured after the attacker is registered, so it reflects that
		// registration.
		AbstractLogic originalAttackTarget = attackTarget;
		
		bool found = (bool)(MainManager.Instance.GetUserNUID().value.ToString() == gameObject.name);
		bool isDragon = (bool)(gameObject.tag == "Dragon");
		
		if (hit == HitType.SKILL_WEAPON)
		{
			// Weapon-skill hits apply only the weapon effect and deal no damage here.
			ApplyWeaponEffect();
		}
		else
		{
			// The attacker's effect source computes damage against this monster's status.
			int damage = attacker.GetEffectSource().GetAtkMotionDmg(_status, ref fullSkillData.skillData, hit);
			
			BeAttackedBody(attacker, attackAction, ref fullSkillData, hit, damage);
		}
		
		
		if (originalAttackTarget != null)
		{
			// A target is shared only when it changes, so repeated hits from the same target do
			// not query neighbours again.
			if (lastSharedAttackTarget != originalAttackTarget)
			{
				if (Logger.ENABLE_LOG)
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("assign target to monster : " + name);
				}
				
				lastSharedAttackTarget = originalAttackTarget;
				
				Vector3 vBasePosition = GetTransform().position;
				
				
				List<NetworkObject> neighbors = Network.Instance.GetNearObjects(vBasePosition, CONSTANTS.MONSTER_DMG_SHARE_RANGE, ComponentType.CT_Monster, skillContinuous);
				
				if (neighbors != null)
				{
					if (neighbors.Count > 0)
					{
						foreach (NetworkObject no in neighbors)
						{
							// The monster itself is in the query result and is skipped.
							if (no == networkObject)
							{
								continue;
							}
							
							MonsterLogic l = (MonsterLogic)no.GetLogic();
							
							// Only neighbours for which CanGiveTargetEffect returns a positive
							// value receive the shared target.
							if (CanGiveTargetEffect(no, 1) > 0)
							{
								l.ShareAttackTarget(ref vBasePosition, originalAttackTarget);
							}
						}
					}
				}
			}
		}
	}
	
	//!< 몬스터 공격에 필요한 함수
	public void BeAttackedUnconditionally( AbstractLogic attacker, int damage = 0 )
	{
		SFullSkillData fullSkillData = new SFullSkillData();
		fullSkillData.skillData = new GameDB.Skills();
		fullSkillData.attackData = new GameDB.SAttackResource();
		
		// Empty skill data is used, and a damage of 0 or less is replaced by the current HP. For
		// example, damage 0 with HP 120 passes 120.
		BeAttackedBody(attacker, ActionIndex.BE_ATTACK, ref fullSkillData, HitType.NORMAL, damage > 0 ? damage : _status.GetHP());
	} 
	
    void RestoreTimeScale()
	{
		// While the stage is paused the time scale is left unchanged, so the pause is not undone.
		if (stageObject.isPaused == false)
		{
			Time.timeScale = 1.0f;
		}
	}
}
