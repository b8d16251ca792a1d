using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The state the pieces of PlayerLogic keep, under the names they use.
/// </summary>
public partial class PlayerLogic : CharacterLogic
{
	public List<float> lastDamageRecord;
	public int lastReceivedDamage;

	// The components under the names the pieces give them.
	protected Player playerInfo { get { return GetPlayerData(); } }
	protected PlayerEquipment equipment { get { return new PlayerEquipment(GetPlayerData()); } }

	/// <summary>
	/// The skill and potion buttons pressed and not yet acted on, the last one on top.
	/// </summary>
	private Stack<ActionIndex> pressButtonStack = new Stack<ActionIndex>();

	/// <summary>
	/// The partners whose target is checked again after each attack of the player lands.
	/// </summary>
	private Dictionary<PartnerLogic, bool> checkPartnerWillBeTarget;

	/// <summary>
	/// The special attacks an arena opponent's auto AI uses, by skill ID; none unless they are set.
	/// </summary>
	public ushort[] SPECIAL_ATTACKS;

	/// <summary>
	/// The faint action, which uses no potion and runs no cool time.
	/// </summary>
	private SFullSkillData noCountFaint;

	private AbstractLogic lastAttacker;

	/// <summary>
	/// How long a shown hit effect stays before it is removed.
	/// </summary>
	private const float HIT_EFFECT_TIME = 1.5f;

	/// <summary>
	/// The items the player wears, by part.
	/// </summary>
	protected sealed class PlayerEquipment
	{
		private Player player;

		public PlayerEquipment(Player player)
		{
			this.player = player;
		}

		/// <summary>
		/// The item ID worn in the part's slot, or 0.
		/// </summary>
		public int GetEquipmentItemSerialNumber(ItemPart part)
		{
			if (player == null || player.items == null)
			{
				return 0;
			}
			foreach (CommonItem item in player.items)
			{
				if (item != null && item.slot == (int)part)
				{
					return item.itemid;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Loads the model by its resource name and puts it under the player.
	/// </summary>
	private GameObject LoadCharacterModel(string resourceName, bool forUI, bool use3DResource)
	{
		GameObject model = MainManager.LoadPartnerModel(resourceName, forUI, use3DResource);
		model.transform.parent = GetTransform();
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
		return model;
	}

	/// <summary>
	/// Registers an action that uses no potion and runs no cool time, playing the given animation.
	/// </summary>
	private bool AddNoCountSkill(ActionIndex action, string animation, ref SFullSkillData fullSkillData, out GameDB.Skills skillData)
	{
		skillData = new GameDB.Skills();
		fullSkillData.skillData = skillData;
		fullSkillData.attackData = new GameDB.SAttackResource();
		fullSkillData.attackData.animation = animation;
		if (appearanceObject == null || actionObject == null)
		{
			return false;
		}
		appearanceObject.AddSkillResource(actionObject, action, fullSkillData.attackData);
		return true;
	}

	/// <summary>
	/// Drops the partners of the player whose objects are gone; true when one was dropped.
	/// </summary>
	private bool CheckPartnerDisconnect(PlayerLogic player)
	{
		if (player.partnerLists == null)
		{
			return false;
		}
		bool dropped = false;
		foreach (KeyValuePair<int, List<PartnerLogic>> pair in player.partnerLists)
		{
			if (pair.Value.RemoveAll(p => p == null) > 0)
			{
				dropped = true;
			}
		}
		return dropped;
	}

	/// <summary>
	/// Forgets the queued actions and pressed buttons and plays the given action.
	/// </summary>
	private void ResetCurrentAction(ActionIndex action)
	{
		actionQueue.Clear();
		pressButtonStack.Clear();
		currentSkillIndex = AbstractLogic.NO_ACTION;
		if (actionObject != null)
		{
			ActionObject.SetActionResult result = actionObject.SetAction(action, true, true, 0f, true, 1f, null, 0.25f, 1f, 0, null, 0f);
		}
	}

	private void RemoveTarget()
	{
		DeselectPreTarget();
	}

	/// <summary>
	/// The HP left after the damage; lastReceivedDamage keeps the damage taken. An invincible
	/// player takes none unless the barrier is ignored.
	/// </summary>
	private int TryToReceiveDamageOnMe(int damage, AbstractLogic attacker, bool ignoreBarrier)
	{
		if (attacker != null)
		{
			lastAttacker = attacker;
		}
		GameDB.Skills none = new GameDB.Skills();
		if (!ignoreBarrier && parameter.IsInvincible(ref none))
		{
			damage = 0;
		}
		lastReceivedDamage = Mathf.Max(0, damage);
		return Mathf.Max(0, parameter.GetHP() - lastReceivedDamage);
	}

	/// <summary>
	/// The delays at which the damage number is shown: once, as the hit lands.
	/// </summary>
	private void RecordDamageTaken(List<float> record, ref SFullSkillData fullSkillData)
	{
		if (lastDamageRecord == null)
		{
			lastDamageRecord = new List<float>();
		}
		lastDamageRecord.Clear();
		lastDamageRecord.Add(0f);
	}

	private void ShowHitEffect(SceneResources.Prefab prefab)
	{
		SceneResources resources = AbstractGlobalInstance<SceneResources>.GetGlobalInstance();
		if (resources == null || resources.resources[(int)prefab] == null)
		{
			return;
		}
		GameObject effect = (GameObject)Object.Instantiate(resources.resources[(int)prefab]);
		effect.transform.position = GetTransform().position + Vector3.up * GetHalfHeight();
		Destroy(effect, HIT_EFFECT_TIME);
	}

	private void PlayDefendedEffect()
	{
		ShowHitEffect(SceneResources.Prefab.BLOCK_PC);
	}

	private void PlayAvoidanceEffect()
	{
		ShowHitEffect(SceneResources.Prefab.ATTACK_MISS_PC);
	}

	private void CreateMissedAnimation(List<float> record)
	{
		PlayAvoidanceEffect();
	}

	private void PlayReviveEffect()
	{
		ShowHitEffect(SceneResources.Prefab.HEAL);
	}

	/// <summary>
	/// Turns to the attacker and is knocked back.
	/// </summary>
	private void KnockBackFrom(GameObject attacker)
	{
		Vector3 toAttacker = attacker.transform.position - GetTransform().position;
		toAttacker.y = 0f;
		if (toAttacker.sqrMagnitude > 0f)
		{
			GetTransform().forward = toAttacker.normalized;
		}
		if (actionObject != null)
		{
			ActionObject.SetActionResult result = actionObject.SetAction(ActionIndex.KNOCKOUT, false, true, 0f, true, 1f, attacker, 0.25f, 1f, 0, null, 0f);
		}
	}

	/// <summary>
	/// The states in which a hit only plays a reaction: standing, walking or running.
	/// </summary>
	private bool IsWaitState(LogicState logicState)
	{
		return logicState == LogicState.IDLE || logicState == LogicState.BATTLE_IDLE || logicState == LogicState.WALK || logicState == LogicState.RUN;
	}

	/// <summary>
	/// Turns to the attacker and plays the hit reaction after the delay.
	/// </summary>
	private void ReactToAttack(GameObject attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit, float delay)
	{
		if (actionObject == null)
		{
			return;
		}
		ActionIndex reaction = ActionObject.IsSkill(attackAction) ? ActionIndex.Flinch : ActionIndex.Damage;
		ActionObject.SetActionResult result = actionObject.SetAction(reaction, false, true, 0f, true, 1f, attacker, 0.25f, 1f, GetAttackStateIndex(ref fullSkillData.skillData), null, delay);
	}

	/// <summary>
	/// The skill number the hit reaction plays for: the skill's ID.
	/// </summary>
	private int GetAttackStateIndex(ref GameDB.Skills skillData)
	{
		return skillData.ID;
	}

	/// <summary>
	/// Stops the partners and pets from following the dead player.
	/// </summary>
	private void ReleaseCharacters()
	{
		if (partnerLists == null)
		{
			return;
		}
		foreach (KeyValuePair<int, List<PartnerLogic>> pair in partnerLists)
		{
			foreach (PartnerLogic logic in pair.Value)
			{
				logic.SelectTargetObjectRelease(true);
			}
		}
	}

	/// <summary>
	/// Acts on the last pressed button: its skill is used at once. False when none is pressed.
	/// </summary>
	private bool React_Input_Button(bool keepButton, List<AbstractLogic> targets)
	{
		if (pressButtonStack.Count == 0)
		{
			return false;
		}
		ActionIndex action = keepButton ? pressButtonStack.Peek() : pressButtonStack.Pop();
		DoSkill(action, targets, true);
		return true;
	}

	/// <summary>
	/// Plays the button's action without going through the state change of an attack.
	/// </summary>
	private void SetActionWithoutEnteringState(ActionIndex action, bool loop)
	{
		if (actionObject != null)
		{
			ActionObject.SetActionResult result = actionObject.SetAction(action, loop, true, 0f, true, 1f, null, 0.25f, 1f, 0, null, 0f);
		}
	}

	private ActionIndex PeekPressButtonStack()
	{
		return pressButtonStack.Count > 0 ? pressButtonStack.Peek() : AbstractLogic.NO_ACTION;
	}

	private void PopAndClearPressButtonStack()
	{
		pressButtonStack.Clear();
	}

	private ActionIndex GetLastClickedButtonIndex()
	{
		return PeekPressButtonStack();
	}

	/// <summary>
	/// Drops the attack target; when asked, the partners are told to drop theirs too.
	/// </summary>
	private void CheckAIFlagCalledShoutToCounterpart(bool shout)
	{
		SelectTargetObjectRelease(true);
		if (shout && partnerLists != null)
		{
			foreach (KeyValuePair<int, List<PartnerLogic>> pair in partnerLists)
			{
				foreach (PartnerLogic logic in pair.Value)
				{
					logic.SelectTargetObjectRelease(true);
				}
			}
		}
	}

	/// <summary>
	/// Keeps the range transitions of the running AI at the current attack speed.
	/// </summary>
	private void RefreshSomeAIMachine()
	{
		AfterRefreshParameter();
	}

	private float GetHalfHeight()
	{
		return movableObject != null ? movableObject.GetNowHeight() * 0.5f : 1f;
	}

	/// <summary>
	/// The enemy the player has selected.
	/// </summary>
	public AbstractLogic GetTargetEnemy()
	{
		return attackTarget;
	}

	/// <summary>
	/// The last one whose attack hit the player.
	/// </summary>
	public AbstractLogic GetLastAttacker()
	{
		return lastAttacker;
	}

	/// <summary>
	/// A pressed skill button is kept on the button stack, and the semi-auto AI built for it
	/// carries the attack on; then the base queues the action.
	/// </summary>
	public override void PressSkillButton(ActionIndex actionIndex, bool pressed = true)
	{
		if (pressed)
		{
			pressButtonStack.Push(actionIndex);
			SetSemiAutoAI(true);
		}
		base.PressSkillButton(actionIndex, pressed);
	}

	/// <summary>
	/// A used potion heals by its skill's heal-pack value (GameDB.Skills.EFFECT_HEAL_PC).
	/// </summary>
	private void RecoveryHPByPotion(UsedItemData usedItem)
	{
		GameDB.Items itemData;
		GameDB.Skills skillData;
		if (AbstractSingleton<GameDB>.Instance.GetData(usedItem.item.itemid, out itemData, false) && GetSkillData(itemData.I_Skill1ID, out skillData))
		{
			int recoveryHP = skillData.GetEffectValue(GameDB.Skills.EFFECT_HEAL_PC);
			if (recoveryHP > 0)
			{
				RecoveryHP(recoveryHP);
			}
		}
	}
}
