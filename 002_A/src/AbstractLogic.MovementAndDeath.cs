/*
 * Handles a logic object's movement requests, its death and revival, and the release of the
 * objects that target it. GoToPoint checks an input-driven move against the cancel rules and the
 * current attack, then passes it to MoveTo. MoveTo starts the mover, switches state to run or
 * walk, and then PlayMoveAction sets the animation. BeDead stops movement, records the position
 * that Revive returns to, clears targeting both ways and starts a named coroutine. Revive stops
 * that same coroutine and reinitialises the object through InitForNetworkAtRunTime.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public partial class AbstractLogic : MonoBehaviour
{
	public bool GoToPoint (Vector3 pos, Vector3 normal, bool showClick, bool checkTarget, float speed = 0f, bool byInput = false)
	{
		// When the move is input-driven and neither input nor skill can be cancelled, this returns
		// a fixed result before any state is touched.
		if (byInput && !CanCancelByInput () && !CanCancelSkill ()) {
			return Constants.Int (70347) != 0;
		}
		// Read before ClearPendingInput and CancelByInput run, so the attack checks below see the
		// action as it stood when the call began.
		ActionIndex requestedAction = GetRequestedAction ();
		if (byInput && (int)mAttackMode < Constants.Int (70351)) {
			ClearPendingInput ();
			CancelByInput (Constants.Int (70355) != 0);
			if (actionObject && ActionObject.IsCancelableAction (actionObject.GetCurrentActionIndex ())) {
				OnActionCanceledByInput ();
			}
		}
		// CanMoveTo only asks whether the state may change, so a blocked move here means the
		// current action holds the state. That action is either cancelled or the destination is
		// stored for later.
		if (!CanMoveTo (pos)) {
			bool canMove = Constants.Int (70359) != 0;
			if (!stageObject.isAutoAttack) {
				if (CanCancelSkill () && CanCancelNormalAttack ()) {
					if (Logger.ENABLE_LOG) {
						AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101377), lastSkillData.attackData.canCancelTime));
					}
					// Stores lastSkillIndex in reservedAction before ResetAttack, so the skill
					// survives the reset.
					reservedAction = lastSkillIndex;
					ResetAttack ();
					if ((int)mAttackMode != 0) {
						SetAttackButtonMode ((AttackButtonMode)Constants.Int (70363));
					}
					if (byInput && ActionObject.IsAttackAction (requestedAction)) {
						DoAction (requestedAction, Constants.Int (70367) != 0);
					} else {
						canMove = Constants.Int (70371) != 0;
					}
				} else if ((int)state != Constants.Int (70375) && !ActionObject.IsAttackAction (requestedAction)) {
					// Remembers the target point and normal with the flag set. Any later MoveTo
					// call clears the flag again.
					isForceSelectedToSkill = Constants.Int (70379) != 0;
					forceMovePosition = pos;
					forceMoveNormal = normal;
				}
			}
			if (!canMove) {
				return Constants.Int (70383) != 0;
			}
		}
		bool moved = MoveTo (pos, Constants.Int (70387) != 0, speed, Constants.Int (70391) != 0);
		// The click effect is shown whether or not the move started, but only for the local
		// player's own character.
		if (showClick && networkObject != null && networkObject.IsMyCharacter ()) {
			CreateClickEffect (pos, normal, checkTarget);
		}
		// Only input-driven failures are reported; scripted moves fail silently.
		if (!moved && byInput) {
			OnMoveFailed (pos);
		}
		return moved;
	}

	/// <summary>
	/// The default ignores the position and checks only whether a state change is allowed.
	/// Overrides can test the position itself.
	/// </summary>
	public virtual bool CanMoveTo (Vector3 position)
	{
		return CanChangeState ((LogicState)Constants.Int (70395));
	}

	public bool IsInDefaultState ()
	{
		return (int)state == Constants.Int (70399);
	}

	/// <summary>
	/// Clears the target of every object that registered itself as targeting this one, then empties
	/// the registry.
	/// </summary>
	public void ReleaseTargeters ()
	{
		if (addedAttackTargetedFromObjectist == null || addedAttackTargetedFromObjectist.Count == 0) {
			return;
		}
		if (targetersCopy == null) {
			targetersCopy = new Dictionary<AbstractLogic, bool> ();
		}
		// The loop walks a copy in the reused targetersCopy field, so the live dictionary is not
		// being enumerated while ClearTarget runs on each targeter.
		foreach (KeyValuePair<AbstractLogic, bool> pair in addedAttackTargetedFromObjectist) {
			targetersCopy [pair.Key] = pair.Value;
		}
		foreach (KeyValuePair<AbstractLogic, bool> pair in targetersCopy) {
			// Targeters that have since switched to another target are skipped and keep it.
			if (pair.Key != null && (Object)pair.Key.GetTarget () == this) {
				pair.Key.ClearTarget (Constants.Int (70403) != 0);
			}
		}
		addedAttackTargetedFromObjectist.Clear ();
		targetersCopy.Clear ();
	}

	/// <summary>
	/// HPRatio scales MAX_HP in InitForNetworkAtRunTime. A non-zero skillID also applies that
	/// skill's effect after revival.
	/// </summary>
	public virtual void Revive (float HPRatio = 1f, int skillID = 0)
	{
		if (Logger.ENABLE_LOG) {
			AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101434), name));
		}
		// Stops the coroutine that BeDead starts under the same name.
		StopCoroutine (Strings.Get (101453));
		gameObject.SetActive (Constants.Int (70407) != 0);
		// resurrectionPosition is recorded in BeDead at the moment the death state is accepted.
		GetTransform ().position = resurrectionPosition;
		// reenableMoverOnRevive is set in BeDead depending on whether a mover existed.
		if (reenableMoverOnRevive && movableObject != null) {
			movableObject.enabled = Constants.Int (70411) != 0;
		}
		if (collider) {
			collider.enabled = Constants.Int (70415) != 0;
		}
		RemoveAllEffects ();
		InitForNetworkAtRunTime (HPRatio, Constants.Int (70419) != 0);
		if (appearanceObject) {
			appearanceObject.ResetAppearance ();
		}
		if (skillID != 0) {
			GameDB.Skills skill;
			TryGetSkill (skillID, out skill);
			AddSkillEffect (ref skill, (GameDB.Skills.FlagTarget)Constants.Int (70423), Constants.Int (70427));
		}
		c99453f0a40a5028019a3929c796d4036 += Constants.Int (70431);
	}

	/// <summary>
	/// Resets state and action, then gives the object HP scaled from MAX_HP and announces it to the
	/// network.
	/// </summary>
	public void InitForNetworkAtRunTime (float HPRatio = 1f, bool checkObjectIn = true)
	{
		state = (LogicState)Constants.Int (70435);
		if (actionObject != null) {
			actionObject.SetAction ((ActionIndex)Constants.Int (70439), Constants.Int (70443) != 0, Constants.Int (70447) != 0, Constants.Float (70451), Constants.Int (70455) != 0, Constants.Float (70459), null, Constants.Float (70463), Constants.Float (70467), Constants.Int (70471), null, Constants.Float (70475));
		}
		OnBecameVisible ();
		int hp;
		if (parameter != null) {
			// Rounds up, so MAX_HP 101 at ratio 0.5 gives 50.5 and then 51.
			hp = Mathf.CeilToInt (parameter.MAX_HP * HPRatio);
		} else {
			hp = Constants.Int (70483);
		}
		SetNetworkState (Constants.Int (70479), hp);
		// The HP sent is read back from the parameter after SetNetworkState, not the computed hp
		// value.
		if (!AbstractSingleton<MainManager>.Instance.clientOnly && (int)networkObject.classType != Constants.Int (70487)) {
			int currentHP;
			if (parameter != null) {
				currentHP = parameter.GetHP ();
			} else {
				currentHP = Constants.Int (70495);
			}
			Network.Instance.SendComponentIn (networkObject.classType, NUID.ToInt (networkObject.networkID), gameObject, Constants.Int (70491), networkObject.classID, currentHP);
		}
		stageObject.SetObjectActive (networkObject, Constants.Int (70499) != 0, checkObjectIn);
	}

	public virtual bool BeDead ()
	{
		if (movableObject) {
			movableObject.Stop (Constants.Int (70503) != 0, Constants.Int (70507) != 0, Constants.Int (70511) != 0, Constants.Int (70515) != 0);
		}
		// If the state machine refuses the death state, nothing below runs, and the current state
		// is logged.
		if (ChangeState ((LogicState)Constants.Int (70519))) {
			resurrectionPosition = GetTransform ().position;
			if (actionObject != null) {
				actionObject.SetAction ((ActionIndex)Constants.Int (70523), Constants.Int (70527) != 0, Constants.Int (70531) != 0, Constants.Float (70535), Constants.Int (70539) != 0, Constants.Float (70543), null, Constants.Float (70547), Constants.Float (70551), Constants.Int (70555), null, Constants.Float (70559));
			}
			SetInteractable (Constants.Int (70563) != 0);
			if (stageObject != null) {
				stageObject.SetObjectActive (networkObject, Constants.Int (70567) != 0, Constants.Int (70571) != 0);
			}
			// The flag is set first and then overwritten when a mover exists. Without a mover, the
			// collider is switched here instead.
			reenableMoverOnRevive = Constants.Int (70575) != 0;
			if (movableObject) {
				reenableMoverOnRevive = Constants.Int (70579) != 0;
			} else if (collider) {
				collider.enabled = Constants.Int (70583) != 0;
			}
			ClearTarget (Constants.Int (70587) != 0);
			ReleaseTargeters ();
			RemoveAllEffects ();
			// Flash and overlap effects are reset only for class type 0 objects that have flash
			// parameters.
			if (overlapFlashParam != null && (int)networkObject.classType == 0) {
				SetDamageEffect (Constants.Int (70591) != 0, Color.white, Color.white, Constants.Float (70595));
				SetOverlapEffect (Constants.Int (70599) != 0, Color.white, Constants.Float (70603));
			}
			// Unity cannot start a coroutine on an inactive object, so the delayed-death routine
			// is skipped for one.
			if (gameObject.activeInHierarchy) {
				StartCoroutine (Strings.Get (101453));
			}
			return Constants.Int (70607) != 0;
		}
		AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101474), state));
		return Constants.Int (70611) != 0;
	}

	protected virtual float GetDelayTime ()
	{
		return Constants.Float (70615);
	}

	/// <summary>
	/// Hides the object, tells the network it left, and schedules a respawn only when regenTime
	/// exceeds the threshold.
	/// </summary>
	protected virtual void OnCompleteDeath ()
	{
		gameObject.SetActive (Constants.Int (70619) != 0);
		Network.Instance.SendComponentOut (networkObject.classType, NUID.ToInt (networkObject.networkID));
		if (regenTime > Constants.Float (70623)) {
			stageObject.ScheduleRegen (networkObject, regenTime);
		}
	}

	public bool MoveTo (Vector3 position, bool isRun = true, float speed = 0f, bool checkPath = true)
	{
		// Cleared on every attempt, even with no mover, so a destination stored by GoToPoint is
		// dropped by any later move.
		isForceSelectedToSkill = Constants.Int (70627) != 0;
		if (movableObject == null) {
			return Constants.Int (70667) != 0;
		}
		bool started = movableObject.MoveTo (position, isRun, Constants.Int (70631) != 0, speed, checkPath, Constants.Float (70635), Constants.Int (70639) != 0);
		if (!started) {
			// A refused move resets the attack only in these two states.
			if ((int)state == Constants.Int (70643) || (int)state == Constants.Int (70647)) {
				ResetAttack ();
			}
			return Constants.Int (70651) != 0;
		}
		int nextState;
		if (isRun) {
			nextState = Constants.Int (70655);
		} else {
			nextState = Constants.Int (70659);
		}
		// The move animation plays only if the state change is accepted, but a started move still
		// returns the success constant.
		if (ChangeState ((LogicState)nextState)) {
			PlayMoveAction (position, isRun, movableObject.GetSpeed ());
		}
		return Constants.Int (70663) != 0;
	}

	protected virtual void PlayMoveAction (Vector3 position, bool isRun, float speed)
	{
		if (!actionObject) {
			return;
		}
		int actionValue;
		if (isRun) {
			actionValue = Constants.Int (70671);
		} else {
			actionValue = Constants.Int (70675);
		}
		ActionIndex action = (ActionIndex)actionValue;
		actionObject.SetAction (action, Constants.Int (70679) != 0, Constants.Int (70683) != 0, GetMoveActionSpeed (action, speed), Constants.Int (70687) != 0, Constants.Float (70691), null, Constants.Float (70695), Constants.Float (70699), Constants.Int (70703), null, Constants.Float (70707));
	}

	/// <summary>
	/// The default ignores both arguments and returns a fixed speed. Subclasses override it to
	/// scale the animation.
	/// </summary>
	protected virtual float GetMoveActionSpeed (ActionIndex action, float speed)
	{
		return Constants.Float (70711);
	}

	public void StopMoving (bool immediately = false)
	{
		if (movableObject) {
			movableObject.Stop (Constants.Int (70715) != 0, immediately, Constants.Int (70719) != 0, Constants.Int (70723) != 0);
		}
	}

	public void ProcessReservedInput ()
	{
		// Acts only in one specific state; in any other state, reserved input waits.
		if ((int)state != Constants.Int (70727)) {
			return;
		}
		ResetAttack ();
		if (Logger.ENABLE_LOG) {
			AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101535), name));
		}
		if (isHardCancelEnabled) {
			if (Logger.ENABLE_LOG) {
				AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101610), name));
			}
			// The hard-cancel flag is cleared before the reserved action runs, so it fires at most
			// once per setting. It also takes precedence over the
			// cec64dcfc3ea8d9e624f001b5db832252 branch.
			isHardCancelEnabled = Constants.Int (70731) != 0;
			ExecuteReservedAction (Constants.Int (70735) != 0, null);
		} else if (cec64dcfc3ea8d9e624f001b5db832252) {
			if (Logger.ENABLE_LOG) {
				AbstractSingleton<Logger>.Instance.DE_LOG (string.Concat (Strings.Get (101715), name));
			}
			PressAttackButton (Constants.Int (70739) != 0);
		}
	}
}
