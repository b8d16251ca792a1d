using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the mover, the touch control, the AI states, the network and the screens ask of a
/// character, under the names they ask it by.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// Where the stage's GUI effects (combo, damage numbers) stand above a character.
	/// </summary>
	public static class GUI
	{
		/// <summary>The lift above the character's height.</summary>
		public const float StageGuiOffsetY = 0.5f;
		/// <summary>The highest an effect is lifted, however tall the character.</summary>
		public const float MaxStageDamageNumY = 4f;
	}

	/// <summary>
	/// The mover reached the place a cancelled move sent it to: the move has ended.
	/// </summary>
	public virtual void BodyScriptCancerTouch()
	{
		OnArrive();
	}

	/// <summary>
	/// The touch went up: a move that followed the touched object ends with it.
	/// </summary>
	public virtual void IsUpSpecialMode()
	{
		SetContinueObjectMode(false);
	}

	/// <summary>
	/// What the character's pose is busy with: an attack, a skill, or nothing.
	/// </summary>
	public enum ActionPoseState
	{
		NONE,
		ATTACK,
		SKILL,
	}

	public ActionPoseState GetActionPoseState()
	{
		ActionIndex action = CurrentAction;
		if (ActionObject.IsSkill(action))
		{
			return ActionPoseState.SKILL;
		}
		if (ActionObject.IsAttackAction(action))
		{
			return ActionPoseState.ATTACK;
		}
		return ActionPoseState.NONE;
	}

	// The order in which targets of a side are preferred (CanGiveTargetEffect's answer).
	public enum GameTargetAffiliationPriorityType
	{
		NONE = 0,
	}

	/// <summary>
	/// Whether a skill's target-effect code names a side to search (0 names none).
	/// </summary>
	public static bool IsTargetEffectCode(int targetEffect)
	{
		return targetEffect > 0;
	}

	private Dictionary<object, AbstractLogic> targetsByKey;

	/// <summary>
	/// Keeps target under key (none clears it) as the one the character aims at; true when that
	/// changes what was kept.
	/// </summary>
	public bool CheckTargetChange(object key, AbstractLogic target = null)
	{
		if (targetsByKey == null)
		{
			targetsByKey = new Dictionary<object, AbstractLogic>();
		}
		AbstractLogic kept;
		targetsByKey.TryGetValue(key, out kept);
		if (kept == target)
		{
			return false;
		}
		if (target == null)
		{
			targetsByKey.Remove(key);
			SelectTargetObjectRelease();
		}
		else
		{
			targetsByKey[key] = target;
			SelectTargetObject(target);
		}
		return true;
	}

	/// <summary>The logic this one belongs to (a partner's or summon's owner).</summary>
	public AbstractLogic Parent { get { return ownerLogic; } }

	/// <summary>
	/// A part of the character (a boss's) within dist of center; a character without parts has
	/// none.
	/// </summary>
	public virtual NetworkObject FindPartInRange(ref Vector3 center, float dist)
	{
		return null;
	}

	/// <summary>
	/// Only the device's own character is its first player.
	/// </summary>
	public PlayerIndex getMyPlayerIndex()
	{
		return networkObject != null && networkObject.IsMyCharacter() ? PlayerIndex.PLAYER1 : PlayerIndex.PLAYER2;
	}

	/// <summary>
	/// The stage's end pose: the character stops unless told to keep moving, then plays the action.
	/// </summary>
	public void KeepMoveWhenActionFinished(bool keepMove, ActionIndex action, bool loop)
	{
		if (!keepMove)
		{
			StopMoving(true);
		}
		if (actionObject != null)
		{
			actionObject.SetAction(action, loop);
		}
	}

	/// <summary>
	/// A new body for the character from prefab, put where the old one stood (a prisoner freed
	/// from a broken jail).
	/// </summary>
	public GameObject CreatePrefabBodyForCrash(string prefab, bool keepOldBody, bool useNavMesh)
	{
		GameObject original = AbstractSingleton<ResourceManager>.Instance.Load(prefab, typeof(GameObject), false) as GameObject;
		if (original == null)
		{
			return null;
		}
		GameObject body = Object.Instantiate(original) as GameObject;
		body.transform.position = transform.position;
		body.transform.rotation = transform.rotation;
		if (!keepOldBody && appearanceObject != null && appearanceObject.GetResourceBody() != null)
		{
			appearanceObject.GetResourceBody().SetActive(false);
		}
		MovableObject.SetActive(body, true, useNavMesh);
		return body;
	}

	// Settings the screens and the scenario give a character.
	protected bool activateOverrideAnimation;
	protected bool idleDirection;
	protected bool renderAfterShow;

	/// <summary>A previewed skill's clip plays over the idle pose while on.</summary>
	public void SetActivateOverrideAnimation(bool on = false) { activateOverrideAnimation = on; }

	public void SetIdleDirection(bool on) { idleDirection = on; }

	public void SetRenderAfterShow(bool on) { renderAfterShow = on; }

	/// <summary>
	/// The combo attack queued next, counted from ATTACK1 (-1 when none is queued).
	/// </summary>
	public int GetParameterCA()
	{
		return actionQueue.Count > 0 ? (int)actionQueue.Peek() - (int)ActionIndex.ATTACK1 : -1;
	}

	/// <summary>
	/// The AI's chosen combo attack (counted from ATTACK1) is queued and the attack starts.
	/// </summary>
	public void SelectAndStartAttack(int attackClassIndex)
	{
		actionQueue.Clear();
		actionQueue.Enqueue((ActionIndex)((int)ActionIndex.ATTACK1 + attackClassIndex));
		SetStateAttack();
	}

	/// <summary>
	/// An action played at once from outside the logic (an AI check); force plays it without the
	/// state check that an input goes through.
	/// </summary>
	public bool DoAction(ActionIndex action, bool byInput, bool force)
	{
		return DoAction(action, byInput && !force);
	}

	// The event the main AI was last given (1 turns a partner's retreat or defence on); none is
	// 0.
	protected int mainAIEvent;

	public int GetMainAIEvent() { return mainAIEvent; }

	/// <summary>
	/// A character that took a prop at once shows it: it plays its happy action.
	/// </summary>
	public void ApplyPropEffect()
	{
		PlayHappyEffect();
	}

	/// <summary>
	/// The character's kind, as the stage guides wait for it (SceneDialogue).
	/// </summary>
	public Character.Type characterType;

	public Character.Type GetCharacterType() { return characterType; }

	/// <summary>
	/// The skill on the character's partner skill button, the one the stage guides point at.
	/// </summary>
	public GameDB.Skills GetCommonSkill()
	{
		GameDB.Skills skill;
		TryGetSkill(actionObject.GetSkillIDForAction(ActionIndex.PARTNER_SKILL), out skill);
		return skill;
	}
}
