/*
 * Compares the previous and current skill-effect bitmasks and turns each newly set bit into an
 * on-screen effect or gameplay lock, and each cleared bit into removal of that effect or a
 * restore. Added bits are skillEffectFlag & ~oldFlag and removed bits are oldFlag &
 * ~skillEffectFlag, so skillEffectFlag must already hold the new mask when ApplyDisplaySkillEffect
 * runs. Poison, stun and sleep change movement through movableObject, silence blocks skills, and
 * bear attack toggles an auto-attack object. Generic status icons come from skillEffectInfo, a
 * flag-to-prefab table built on first use and shared by the add and remove paths.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터들(나 + 적들) 컴포넌트의 추상 클래스
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// oldFlag is the mask before the change; duration is used only for the bear-attack auto-attack
	/// object.
	/// </summary>
	private void ApplyDisplaySkillEffect( int oldFlag, float duration = 1.0f )
	{
		// Example: oldFlag 0b0101 and skillEffectFlag 0b0110 give added bits 0b0010 here, and
		// removed bits 0b0101 & ~0b0110 = 0b0001 further down.
		int flag = skillEffectFlag & ~oldFlag;
		
		if( flag != 0 )
		{
			if( Logger.ENABLE_LOG == true )
			{
				AbstractSingleton< Logger >.Instance.DE_LOG("[effect flag changed : " + flag + "], currentFlag = " + skillEffectFlag );
			}
			
			// Every effect offset below is derived from half the character height, so icons scale
			// with the model.
			float halfHeight = GetCharacterHeight() * 0.5f;
			
			// skill effect #1 : poisoned
			if( (flag & SKILL_EFFECT_POISONED.FLAG) != 0 )
			{
				bool animationFinished = false;
				// Poison's effect object is spawned here rather than from skillEffectInfo, which
				// is why its removal is also handled explicitly.
				GameObject effectObject = ActionObject.ShowPrefabEffect( this.gameObject, new SceneResources.Prefab[]{ SceneResources.Prefab.UI_STATUS_POISONED },
															   			 new Vector3[]{ new Vector3( 0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f ) },
															   			 out animationFinished );
				AddSkillEffectObject( SKILL_EFFECT_POISONED.FLAG, effectObject, animationFinished );
				
				if( movableObject )
				{
					// Whether the character is in STATE_STUNED decides the second argument of
					// SetCanNotMove.
					bool isRoot = IsInState(STATE_STUNED);
					movableObject.SetCanNotMove( true, isRoot, true, false );
				}
			}
			
			// skill effect #2 : stuned
			if( (flag & SKILL_EFFECT_STUNED.FLAG) != 0 )
			{
				bool isRoot = IsInState(STATE_STUNED);
				if( movableObject )
				{
			        movableObject.SetCanNotMove( true, isRoot, true, false );
				}
			}
			
			// skill effect #3 : silence
			if( (flag & SKILL_EFFECT_SILENCE.FLAG) != 0 )
			{
				// Cooldowns are pushed to max before skills are blocked, so abilities are not
				// ready the moment silence ends.
				SetAllSkillCoolToMax( true );
				SetCanNotUsingSkill( true );
			}
			
			if( (flag & SKILL_EFFECT_SLEEP.FLAG) != 0 )
			{
				// Sleep locks movement only if the character has a movable object and is moving
				// at that moment.
				if (movableObject && movableObject.IsMoving())
				{
					// Unlike poison and stun, sleep always passes true as the second argument.
					movableObject.SetCanNotMove( true, true, true, false );
				}
			}
			
			if( (flag & SKILL_EFFECT_BEAR_ATTACK.FLAG) != 0 )
			{
				AddAutoAttackObject( true, BOSS_AUTO_ATTACK_OBJ.BEAR_ATTACK, duration );
			}
			
			// The table is built once per object, so its offsets are fixed from the character
			// height at the first call that adds any effect.
			if( skillEffectInfo == null )
			{
				skillEffectInfo = new Dictionary<int, SkillEffectInfo>();
				skillEffectInfo[SKILL_EFFECT_ATTACK_UP.FLAG] = new SkillEffectInfo( SceneResources.Prefab.UI_STATUS_ATTACK_UP, new Vector3( 0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f ) );
				skillEffectInfo[SKILL_EFFECT_ATTACK_DOWN.FLAG] = new SkillEffectInfo( SceneResources.Prefab.UI_STATUS_ATTACK_DOWN, new Vector3( 0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f ) );
				// Defense-up icons are also shifted sideways by half their vertical offset.
				skillEffectInfo[SKILL_EFFECT_DEFENSE_UP.FLAG] = new SkillEffectInfo( SceneResources.Prefab.UI_STATUS_DEFENSE_UP, new Vector3( halfHeight * EFFECT_POS_Y_OFFSET_CONST * 0.5f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f ) );
				skillEffectInfo[SKILL_EFFECT_DEFENSE_DOWN.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_DEFENSE_DOWN, new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_SHIELD.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_COMMON_SHIELD, new Vector3(0.0f, halfHeight, 0.0f));
				// The devil mark effect sits at the character origin with no offset.
				skillEffectInfo[SKILL_EFFECT_DEVIL_MARK.FLAG] = new SkillEffectInfo(SceneResources.Prefab.EF_BOSS_DEVIL_REVIVAL, new Vector3(0.0f, 0.0f, 0.0f));
				skillEffectInfo[SKILL_EFFECT_LIFE_STEALING.FLAG] = new SkillEffectInfo(SceneResources.Prefab.EF_SKILL_LIFE_STEALING_NOADDRESS, new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_TAUNT.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_TAUNT, new Vector3(0.0f, halfHeight * 2f, 0.0f));
				skillEffectInfo[SKILL_EFFECT_DEFENSE_UP_MODIFY_STATIC_GRADE.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_DEFENSE_UP, new Vector3(halfHeight * EFFECT_POS_Y_OFFSET_CONST * 0.5f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_DEFENSE_UP_MODIFY_STATIC_GRADE_SHORT_TIME.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_DEFENSE_UP, new Vector3(halfHeight * EFFECT_POS_Y_OFFSET_CONST * 0.5f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));

				SceneResources.Prefab prefab = SceneResources.Prefab.UI_STATUS_HEAVY_ATTACK;
				// The heavy-attack prefab is chosen from networkObject at build time, so this
				// choice is also cached for the object's lifetime; networkObject must be set by
				// then.
				if ((int)networkObject.classType == (int)CLASS_TYPE.ARISTLA && networkObject.classID == CHARACTER_TYPE.ARISTELLA_COMMON)
				{
					prefab = SceneResources.Prefab.UI_STATUS_GAUGE_STATUS;
				}
				skillEffectInfo[SKILL_EFFECT_HEAVY_ATTACK.FLAG] = new SkillEffectInfo(prefab, new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));

				skillEffectInfo[SKILL_EFFECT_ASTRAFER.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_ASTRAFER,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_BEAST_KING.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_BEASTKING,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_SKELETON_HEADLESS.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_SKELETON_HEADLESS,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_RED_DRAGON.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_RED_DRAGON,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));		
				skillEffectInfo[SKILL_EFFECT_ASSASSIN_SHADOW.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_ASSASSIN_SHADOW,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));		
				skillEffectInfo[SKILL_EFFECT_ALEXIA_COUNTERATTACK.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_ALEXIA_COUNTERATTACK,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));		
				skillEffectInfo[SKILL_EFFECT_ALEXIA_DEFENSE_POTION.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_ALEXIA_DEFENSE_POTION,
																				 new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));		
				
				skillEffectInfo[SKILL_EFFECT_SNOW_WHITE.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_SNOW_WHITE, new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
				skillEffectInfo[SKILL_EFFECT_GAIN_ENERGY.FLAG] = new SkillEffectInfo(SceneResources.Prefab.UI_STATUS_GAIN_ENERGY, new Vector3(0.0f, halfHeight * EFFECT_POS_Y_OFFSET_CONST, 0.0f));
			}

			// Every table key that shares a bit with the added mask spawns its prefab and
			// registers it under that key.
			foreach( KeyValuePair<int, SkillEffectInfo> item in skillEffectInfo )
			{
				int effectFlag = item.Key;
				if( (flag & effectFlag) != 0 )
				{
					bool animationFinished = false;
					GameObject effectObject = ActionObject.ShowPrefabEffect( this.gameObject, new SceneResources.Prefab[]{ item.Value.prefab },
																   			 new Vector3[]{ item.Value.offsetPos },
																   			 out animationFinished );
					AddSkillEffectObject( effectFlag, effectObject, animationFinished );
				}
				
			}
		}
		
		// Example continued: only bits that were set before and are clear now are handled in this
		// block.
		flag = oldFlag & ~skillEffectFlag;
		
		if( flag != 0 )
		{
			if( Logger.ENABLE_LOG == true )
			{
				AbstractSingleton< Logger >.Instance.DE_LOG("[effect flag restored : " + flag + "], currentFlag = " + skillEffectFlag );
			}
			
			int skillEffectType = SKILL_EFFECT_POISONED.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				// The object registered under the poison flag when poison was added is removed
				// here.
				DeleteSkillEffectObject( skillEffectType );
				bool isRoot = IsInState(STATE_STUNED);
				// Movement is restored when poison clears unless stun is still set, and whenever
				// stun clears.
				if( (skillEffectFlag & SKILL_EFFECT_STUNED.FLAG) == 0 )
				{
					RestoreMoveState();
				}

			}
			
			skillEffectType = SKILL_EFFECT_STUNED.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				bool isNormalAttack = IsInState(STATE_SILENCED);
				// Clearing stun restores movement even if poison or sleep is still set.
				RestoreMoveState();

			}
			
			skillEffectType = SKILL_EFFECT_SLEEP.FLAG;
			// Clearing sleep restores movement only if neither stun nor poison is still active.
			if( (flag & skillEffectType) != 0 && (skillEffectFlag & (SKILL_EFFECT_STUNED.FLAG | SKILL_EFFECT_POISONED.FLAG)) == 0 )
			{
				RestoreMoveState();
			}
			

			skillEffectType = SKILL_EFFECT_SILENCE.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				// Only the skill block is lifted; cooldowns maxed when silence began are left as
				// they are.
				SetCanNotUsingSkill( false );
			}

			skillEffectType = SKILL_EFFECT_BEAR_ATTACK.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				// Passing false with -1 duration removes the bear-attack auto-attack object added
				// earlier.
				AddAutoAttackObject( false, BOSS_AUTO_ATTACK_OBJ.BEAR_ATTACK, -1.0f );
			}
			
			skillEffectType = SKILL_EFFECT_BLIND.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				// Blind and the two invincibility flags are only reset here; this method never
				// turns them on.
				SetIsBlind( false );
			}
			
			skillEffectType = SKILL_EFFECT_INVINICIBLE.FLAG;
			if( (flag & skillEffectType) != 0 )
			{
				SetIsInvinicible( false );
			}
			
			skillEffectType = SKILL_EFFECT_SKELETON_WARRIOR_INVINICIBLE.FLAG;
			if( ( flag & skillEffectType ) != 0 )
			{
				SetIsSkeletonWarriorInvinicible( false );
			}

			// The table may not exist yet if no effect has been added before a removal, so it is
			// checked for null.
			if( skillEffectInfo != null )
			{
				foreach( KeyValuePair<int, SkillEffectInfo> item in skillEffectInfo )
				{
					int effectFlag = item.Key;
					if( (flag & effectFlag) != 0 )
					{
						// Each icon spawned from the table is deleted under the same key it was
						// registered with.
						DeleteSkillEffectObject( effectFlag );
					}
				}
			}
		}
		
	}
}
