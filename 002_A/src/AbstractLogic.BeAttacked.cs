/*
 * Handles what happens to a character when it is hit, and how it moves while attacking or being
 * pushed back. BeAttackedBody plays a damage or death action, then either starts a knockback or a
 * hit stop, and both go through JobStart. JobStart turns the character toward the target and hands
 * a jump to movableObject, and JobOverBody later returns it to a looping stand. The GUI request
 * methods place and play stage effects above the character. ReceiveStop and ReceiveRun apply
 * network positions only for characters this client does not own.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class AbstractLogic : MonoBehaviour {
	// Check whether the target is within aim range
	private bool IsValidTarget(AbstractLogic target, ref AbstractLogic.SFullSkillData fullSkillData, 
									Vector3 targetPosition, float aimDistance)
	{
		// Compares squared lengths so no square root is needed. With aimDistance 3 the limit is 9,
		// so a target 4 units away (16) is out of range.
		float distance = (targetPosition - target.caratransform().position).sqrMagnitude;
		
		// Match range condition
		if( aimDistance*aimDistance < distance )
		{
			// Being out of range only rejects the target when the skill does not fix its fly
			// target position; with fixFlyTargetPos set, any distance passes.
			if( !fullSkillData.attackData.fixFlyTargetPos )
			{
				if( Logger.ENABLE_LOG )
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("Not fix target pos. name = " + this.name 
												+ ", range = " + aimDistance + ", distance = " + distance);
				}
				return false;
			}
		}
		
		return true;
	}
	
	protected void PrepareCoroutine()
	{
		// Unity looks the coroutine up by this method name at run time, so the string must match
		// the AfterDead method exactly.
		Coroutine ie = StartCoroutine( "AfterDead", new AttackUpdateParam() );
	}
	
	/// <summary>
	/// 攻撃位置を取得
	/// </summary>
	/// <param name='fullSkillData'>
	/// Full skill data.
	/// </param>
	private Vector3 GetAttackPosition(
		ref AbstractLogic.SFullSkillData fullSkillData)
	{
		// Gives the point AR units ahead along the facing. At the origin facing +z with AR 2, the
		// result is (0,0,2).
		return caratransform().position + caratransform().forward*fullSkillData.skillData.AR;
	}
	
	/// <summary>
	/// The resource struct is passed by ref, so these writes land in the caller's copy.
	/// </summary>
	void SetAttackResourceTempPositionBody(
		ref GameDB.SAttackResource attackResource,
		Vector3 tempPos)
	{
		// テンポラリ座標を設定
		attackResource.tempWorldPosition = tempPos;
		// マップ向きで表示するフラグを設定
		attackResource.placeOnWorld = true;
	}
	
	void SetAttackResourceTempPosition(
		ref GameDB.SAttackResource attackResource,
		ref AbstractLogic.SFullSkillData fullSkillData)
	{
		Vector3 tempPos = 
			GetAttackPosition(ref fullSkillData);
		
		SetAttackResourceTempPositionBody(ref attackResource, tempPos);
	}
	
	/// <summary>
	/// 反応された時の処理
	/// </summary>
	/// <param name='attacker'>
	/// 攻撃者
	/// </param>
	/// <param name='attackAction'>
	/// アクションID
	/// </param>
	/// <param name='fullSkillData'>
	/// Full skill data.
	/// </param>
	/// <param name="hit">
	/// 回避か受けるか
	/// </param>
	public virtual void BeAttacked(
		AbstractLogic attacker, ActionIndex attackAction,
		ref AbstractLogic.SFullSkillData fullSkillData, HitType hit)
	{
	}
	
	/// <summary>
	/// 攻撃終了時の処理
	/// </summary>
	protected void JobOverBody(GameObject target)
	{
		// Does nothing unless the logic can currently use the ACTION state.
		if( !IsUsableState(LogicState.ACTION) )
		{
			return;
		}
		
		// アクション情報を変更
		if( actionObject != null )
		{
			actionObject.SetAction(
				ActionIndex.STAND,
				ActionObject.IS_LOOP,
				ActionObject.DONT_NOTIFY_IDLE,
				ActionObject.ATTACKED_TYPE_NORMAL,
				ActionObject.SET_ACTION_OPTION_IGNORE_TIME,
				ActionObject.FIX_CLIP_INDEX_INVALID);
		}
		
		// LookAtTarget reads movableObject.GetMove(), so it must run before the stop below for the
		// turn to see the move state from before the stop.
		LookAtTarget(target);
		
		// 移動先情報を変更
		if( this.movableObject != null )
		{
			// Ends any jump in progress by setting a stop at default duration and unchanged speed,
			// with no destination.
			movableObject.SetJump(
				MovableObject.MOVE_TYPE_STOP,
				MovableObject.DEFAULT_MOVE_DURATION,
				MovableObject.SPEED_SAME,
				MovableObject.UNSPECIFIED_DESTINATION_POSITION,
				null,
				null,
				MovableObject.ADJUST_COLLIDER_DEFAULT);
		}
	}
	
	/// <summary>
	/// ステージオブジェクトに対してGUI演出のリクエストを行う.
	/// </summary>
	/// <param name='guiType'>
	/// GUIタイプ
	/// </param>
	void RequestGuiStageObject( StageObject.GUIType guiType )
	{
		// The height is the GUI offset from the monster plus StageGuiOffsetY, capped at
		// MaxStageDamageNumY. With y 1.2, offset 0.5 and a cap of 1.5, the result is 1.5.
		float y = GetGuiMonsterToGuiStageObjectPosition();
		Vector3 GUIAddPos = new Vector3( 0.0f, Mathf.Min( GUI.MaxStageDamageNumY, y + GUI.StageGuiOffsetY ), 0.0f );
		if( stageObject != null )
		{
			// When the stage object or this GUI type's data is missing, the request is silently
			// dropped.
			StageObject.OneGUIData oneGuiData = stageObject.GetGUIData( guiType );
			if( oneGuiData != null )
			{
				//	GUI演出表示位置を設定(中心はキャラの現在位置を原点としたステージ上）
				oneGuiData.transform.localPosition
					= GetGUISkillPosition( caratransform().position + GUIAddPos );

				//	大きさを初期化
				oneGuiData.transform.localScale = Vector3.one;

				//	演出を再生
				InGame2DEffect effect = oneGuiData.effect;
				// With no effect, the position and scale are still reset but nothing plays.
				if( effect != null )
				{
					effect.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// ステージオブジェクトに対してGUI演出のリクエストを行う.
	/// </summary>
	protected void RequestGuiStageEnemyAttack()
	{
		// Whether this is the locally owned character decides which of the two effect types is
		// used.
		StageObject.GUIType guiType
			= networkObject.IsMyCharacter()?StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_SKILL_DAMAGE:
					StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_ATTACK;
		RequestGuiStageObject( guiType );
	}
	
	/// <summary>
	/// ステージオブジェクトに対してGUI演出のリクエストを行う.
	/// </summary>
	protected void RequestGuiStageDamageReceive()
	{
		StageObject.GUIType guiType
			= networkObject.IsMyCharacter()?StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_DAMAGE:
							StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_DAMAGE_SUB;
		RequestGuiStageObject( guiType );
	}

	/// <summary>
	/// ステージオブジェクトに対してGUI演出のリクエストを行う.
	/// </summary>
	/// <param name='delayList'>
	/// 演出ごとの遅延時間
	/// </param>
	protected void RequestGuiStageDamageReceive(List<float> delayList = null)
	{
		StageObject.GUIType guiType
			= networkObject.IsMyCharacter()?StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_DAMAGE:
							StageObject.GUIType.INGAME_STAGE_GUI_MONSTER_DAMAGE_SUB;
		// A null list and an empty list both play one effect at once; otherwise DamageCoroutine
		// takes the delays.
		if( delayList == null || delayList.Count == 0 )
		{
			RequestGuiStageObject( guiType );
		}
		else
		{
			Coroutine ie = StartCoroutine( DamageCoroutine( delayList, guiType ));
		}
	}

	/// <summary>
	/// スキルの情報が既定の攻撃タイミングやる方向の攻撃であるかどうか
	/// </summary>
	/// <returns>
	/// The skill match defined attack wayappe.
	/// </returns>
	/// <param name='curAction'>
	/// Current action.
	/// </param>
	protected bool IsSkillMatchDefinedAttackWayappe(ActionIndex curAction)
	{
		// Only these three actions count. Any other action makes BeAttackedBody play DEAD instead
		// of DAMAGED_L.
		return (curAction == ActionIndex.ATTACK || 
				curAction == ActionIndex.SKILL_BASIC||
				curAction == ActionIndex.SKILL_STRONG);
	}
	
	/// <summary>
	/// 攻撃属性を取得する.
	/// </summary>
	/// <returns>
	/// 0 : 斬
	/// 1 : 突
	/// 2 : 射
	/// 3 : 魔
	/// 4 : 破
	/// </returns>
	/// <param name="skill">
	/// Skill.
	/// </param>
	protected int GetAttackAttribute( ref GameDB.Skills skill )
	{
		// SWING and BUFF_SWING share index 0, and any unlisted Attribute1 also falls back to 0, so
		// the result is always between 0 and 4.
		if( skill.Attribute1 == (int)GameDB.ECellType.SWING ||
			skill.Attribute1 == (int)GameDB.ECellType.BUFF_SWING )
		{
			return 0;
		}
		else if( skill.Attribute1 == (int)GameDB.ECellType.BLOW )
		{
			return 1;
		}
		else if( skill.Attribute1 == (int)GameDB.ECellType.SHOOT )
		{
			return 2;
		}
		else if( skill.Attribute1 == (int)GameDB.ECellType.MAGIC )
		{
			return 3;
		}
		else if( skill.Attribute1 == (int)GameDB.ECellType.THROW )
		{
			return 4;
		}
		else
		{
			return 0;
		}
	}
		
	protected void BeAttackedBody(GameObject target,
		ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, 
		HitType hit, float hitStopSec=0.0f)
	{
		// Continues when ACTION is usable or the character is already in HITSTOP, so a hit that
		// lands during a hit stop is still handled.
		if( !IsUsableState( LogicState.ACTION ) && 
			this.state != LogicState.HITSTOP )
		{
			return;
		}

		if( actionObject != null )
		{
			// The attribute index goes in as the last SetAction argument.
			int attackAttribute = GetAttackAttribute(ref fullSkillData.skillData);
			ActionObject.SetActionResult ret 
				= actionObject.SetAction(
					IsSkillMatchDefinedAttackWayappe(attackAction)?ActionIndex.DAMAGED_L:ActionIndex.DEAD,
					ActionObject.DONT_LOOP,
					ActionObject.DONT_NOTIFY_IDLE,
					ActionObject.ATTACKED_TYPE_NORMAL,
					ActionObject.SET_ACTION_OPTION_CHANGE_TIME,
					GameDB.ACTION_TIME_TAG_INVALID,
					null,
					ActionObject.INVALID_ACTION_TIME,
					ActionObject.INVALID_ACTION_TIME,
					attackAttribute);
			
			// The swing effect runs only when the damage action was accepted.
			if( ret == ActionObject.SetActionResult.OK )
			{
				SwingEffect(ActionObject.USE_ATTACK_TIME,
							ActionObject.INVALID_ACTION_TIME,
							ActionObject.INVALID_ACTION_TIME,
							ActionIndex.STAND);
			}
		}
		
		// Knockback needs the skill's KnockBack flag, then either a force-guard hit type or
		// WillDoAttackTiming(), and an attack that does not move to its target.
		if( fullSkillData.skillData.KnockBack )
		{
			if( Definitions.IsHitTypeForceGuard(hit) || WillDoAttackTiming() )
			{
				if( !fullSkillData.attackData.moveToTarget )
				{
					// The playback speed is negated, so a positive speed reaches JobStart as
					// negative and the jump runs with no target. For example, 1.5 becomes -1.5.
					JobStart(target, (float)fullSkillData.attackData.moveDuration, 
					         -fullSkillData.attackData.GetPlaybackSpeed(),
					         (float)fullSkillData.attackData.moveDistance,
					         fullSkillData.attackData.moveCurve);
					// The return skips the hit stop, so a knockback and a hit stop never both
					// start from one hit.
					return;
				}
			}
			
		}
		
		if( hitStopSec > 0.0f )
		{
			// A hit stop is a jump of the stop's length with no speed and no distance, so it passes
			// the timeChange check in JobStart, ends the jump in progress and starts no move.
			JobStart(target, hitStopSec, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// ターゲットの方向を向く
	/// </summary>
	protected void LookAtTarget(GameObject target)
	{
		// A null target leaves the facing unchanged.
		if( target != null )
		{
			if( this.movableObject == null
				|| movableObject.GetMove() )
			{
				Vector3 dir = target.transform.position - caratransform().position;
				// Drops height so the character turns only around the vertical axis.
				dir.y = 0.0f;
				dir.Normalize();
				caratransform().forward = dir;
			}
		}
	}

	
	/// <summary>
	/// 攻撃準備 :ジャンプ状態で移動するように設定を行う.
	/// </summary>
	/// <param name="target">
	/// A <see cref="GameObject"/>
	/// </param>
	/// <param name="timeChange">
	/// A <see cref="System.Single"/>:移動に掛かる時間
	/// </param>
	/// <param name="speed">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="distance">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="curve">
	/// A <see cref="AnimationCurve"/>
	/// 移動に適用するアニメカーブ
	/// </param>
	public void JobStart( GameObject target, float timeChange, float speed, float distance, AnimationCurve curve=null )
	{
		// The turn happens even when no jump follows, for example when timeChange is 0 or there is
		// no movableObject.
		LookAtTarget(target);

		// jobの開始
		if( this.movableObject != null )
		{
			// A timeChange of zero or less starts no jump.
			if( timeChange > 0.0f )
			{
				if( !parameter.HasBind(Parameter.HAS_BIND_USE_INTERNAL_FIELD) )
				{
					LogicState prevState = this.state;
					// Consecutive knockbacks or hit stops call CheckAttackForKnockBack so
					// subclasses can keep checking attack hits. The base version does nothing.
					if( IsUsableState(LogicState.KNOCK_BACK) )
					{
						if( prevState == LogicState.KNOCK_BACK
							|| prevState == LogicState.HITSTOP )
						{
							CheckAttackForKnockBack();
						}
					}
					// Only a positive speed traces the target. Zero from a hit stop or a negated
					// knockback speed passes a null target instead.
					if( speed > 0.0f )
					{
						this.movableObject.SetJump(
								MovableObject.MOVE_TYPE_TRACE,
								timeChange, speed, distance, target, curve, 
								MovableObject.ADJUST_COLLIDER_DEFAULT);
					}
					else
					{
						this.movableObject.SetJump(
								MovableObject.MOVE_TYPE_TRACE,
								timeChange, speed, distance, null, curve, 
								MovableObject.ADJUST_COLLIDER_DEFAULT);
					}
					
					if( Logger.ENABLE_LOG )
					{
						AbstractSingleton<Logger>.Instance.DE_LOG("JobStart!! : " + this.name 
							+ ", Time : " + timeChange);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// ノックバック状態の時に攻撃の当たり判定を続けるため
	/// </summary>
	protected virtual void CheckAttackForKnockBack()
	{
	}
	
	public void ReceiveStop(Vector3 pos)
	{
		// A character owned by this client keeps its own position, so received stops are ignored
		// for it.
		if( networkObject != null 
			&& networkObject.IsMyCharacter() )
		{
			return;
		}
		
		Vector3 dif = caratransform().position - pos;
		// When the offset is small (its squared length is below DifferenceToRevice), the character
		// snaps to pos and stops. Otherwise it moves there with a client stop that uses a forced
		// collider.
		if( dif.sqrMagnitude < Definitions.DifferenceToRevice )
		{
			caratransform().position = pos;
			if( movableObject != null )
			{
				movableObject.SetMove(
					MovableObject.MOVE_TYPE_STOP, null, 
					MovableObject.DEFAULT_MOVE_DURATION);
			}
			
			return;
		}
		else if( movableObject != null )
		{
			bool setOk = movableObject.SetMove( MovableObject.MOVE_TYPE_CLIENT_STOP, null, 
								MovableObject.DEFAULT_MOVE_DURATION, MovableObject.SPEED_SAME, 
								pos, MovableObject.DONT_NEED_ANIM, 
								MovableObject.COLLIDER_USE_FORCE);
		}
	}
	
	public void ReceiveRun(Vector3 pos, bool isRun, float speed = 0.0f)
	{
		if( networkObject != null 
			&& networkObject.IsMyCharacter())
		{
			return;
		}

		// When CheckAndSetRevice fails, the position is stored and needWaitSync is set so it can
		// be synced later, and StateControl is skipped.
		if( !CheckAndSetRevice(pos) )
		{
			this.needWaitSync = true;
			this.tempWaitPos = pos;
			this.tempWaitDir = Vector3.up;
			return;
		}
		
		// IS_REICEVE_EVENT marks this state change as coming from a received event rather than
		// local input.
		bool ret = StateControl( pos, isRun, speed, IS_REICEVE_EVENT);
	}
}
