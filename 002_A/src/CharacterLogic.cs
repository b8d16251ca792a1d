/*
 * Runs a player character's client-side logic: it builds the skill list and skill-bar buttons,
 * recalculates combat parameters, queues combo attacks with their targets, and decides how target
 * effects apply to other objects. Awake creates the Player record that every later method reads.
 * In client-only mode, Update keeps class, level and equipment in step with the parameter
 * component each frame, and it rebuilds skills when the level changes. Equipment events re-run
 * either the skill setup or the parameter refresh, and animation-finished events pick the next
 * action.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CharacterLogic : AbstractLogic
{
	public CharacterLogic()
	{
	}

	/// <summary>
	/// Returns the Player instance created in Awake, so callers see later changes to its level or
	/// class.
	/// </summary>
	public Player GetPlayerData()
	{
		return this._player;
	}

	protected override void Awake()
	{
		base.Awake();
		AppearanceObject component = base.GetComponent<AppearanceObject>();
		Parameter component2 = base.GetComponent<Parameter>();
		this.inventoryBox = base.GetComponent<InventoryBox>();
		MovableObject component3 = base.GetComponent<MovableObject>();
		ActionObject component4 = base.GetComponent<ActionObject>();
		// Every member that reads _player depends on this allocation having run first.
		this._player = new Player();
	}

	protected override bool CanAddSkillEffect()
	{
		return true;
	}

	/// <summary>
	/// Class 9 only refreshes the character. Other classes look up skills for slots 0 to 4, add a
	/// resource entry for each skill the database knows, and add skill-bar buttons when a skill
	/// manager is available.
	/// </summary>
	public void AfterCharacterCreated(int byClass, bool bMyCharacter, bool simulationHowToCreateOrLoad = false)
	{
		if (byClass == 9)
		{
			this.RefreshCharacter(bMyCharacter);
		}
		else
		{
			InGameSkillManager inGameSkillManager;
			// A skill manager is used only for the local character, outside simulation, while the
			// in-game UI exists. Otherwise skills are still collected, but no buttons or locks are
			// set.
			if (!simulationHowToCreateOrLoad && this.characterInfo.IsMyCharacter() && AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance() != null)
			{
				inGameSkillManager = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().SkillManager;
			}
			else
			{
				inGameSkillManager = null;
			}
			InGameSkillManager component = inGameSkillManager;
			if (component)
			{
				component.Initialize();
			}
			List<GameDB.SkillResourceName> list = new List<GameDB.SkillResourceName>();
			for (int i = 0; i < 5; i++)
			{
				// The local character reads slot IDs from the Player. Others read _skillSlotInfo,
				// and slots beyond its length stay 0, which applies only if the database has data
				// for ID 0.
				int num = 0;
				if (this.characterInfo.IsMyCharacter())
				{
					num = this._player.GetSkillIDFromSlotIndex(i, true);
				}
				else if (this._skillSlotInfo != null && this._skillSlotInfo.Length > i)
				{
					num = (int)this._skillSlotInfo[i];
				}
				GameDB.Skills skillData;
				if (AbstractSingleton<GameDB>.Instance.GetData(num, out skillData))
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("AfterCharacterCreated character.name : " + base.name + " slotNumber: " + num + " skillInfo.ReqLevel : " + skillData.Req_Level);
					string text = null;
					// Skills that chain between targets or repeat their attack more than once use
					// the chain resource name. Others pass null.
					if ((skillData.GetFlagTarget(GameDB.Skills.FlagTarget.CHAIN_TARGET) & GameDB.Skills.FlagTarget.CHAIN_TARGET) != GameDB.Skills.FlagTarget.NONE || skillData.AttackRepeatCount > 1)
					{
						text = "skill_index_Chain";
					}
					list.Add(new GameDB.SkillResourceName(num, skillData.S_Resource, text, skillData.missileCount));
					if (component)
					{
						// This counts only the skills found so far, while num2 follows the slot
						// position. If slot 1 has no data, the skill in slot 2 gets action 17 (16
						// + 2 - 1) but slot 18.
						ActionIndex actionIndex = (ActionIndex)(16 + list.Count - 1);
						// Clamps S_Level - 1 into the background table. S_Level 0 gives index 0,
						// and a level above the table length gives the last entry.
						string text2 = CONSTANTS.ACTIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillData.S_Level - 1, 0), CONSTANTS.ACTIVE_SKILL_BACKGROUND.Length - 1)];
						int num2 = 16 + i;
						if (skillData.S_Icon_Position > 0)
						{
							InGameSkillManager inGameSkillManager2 = component;
							int slot = num2;
							string controller;
							if (string.IsNullOrEmpty(skillData.S_Icon_Back))
							{
								controller = text2;
							}
							else
							{
								controller = skillData.S_Icon_Back;
							}
							inGameSkillManager2.ShowSlotButton(controller, skillData.S_Icon, skillData.CoolTime, actionIndex, null, true, 0, string.Empty, false, string.Empty);
						}
						// Marks a slot as locked with its required level while the player is below
						// it. The lock is set again on each call, so a level change followed by a
						// rebuild updates it.
						if (this._player.level < skillData.Req_Level)
						{
							component.SetSkillLock(num2, skillData.Req_Level);
						}
					}
					AbstractSingleton<GameDB>.Instance.ModifySkillTargetEffectForSkill(num);
				}
				// This runs inside the loop, so each pass sends the list built so far.
				this.InsertAnimationClip(bMyCharacter, list, ActionIndex.STAND, true);
			}
		}
	}

	/// <summary>
	/// Builds parameters in order: class and level, chain-target data from slotted skills of Type2
	/// 4, then equipment, then optional stage overrides, and finally a refresh in the STAND state.
	/// </summary>
	protected override void RefreshParameterBody()
	{
		base.parameter.SetPCOption(this._player.byClass, this._player.level);
		if (this._skillSlotInfo != null)
		{
			foreach (ushort num in this._skillSlotInfo)
			{
				GameDB.Skills skills;
				if (AbstractSingleton<GameDB>.Instance.GetData(num, out skills))
				{
					if (skills.Type2 == 4)
					{
						base.parameter.SetSkillData(ref skills, GameDB.Skills.FlagTarget.CHAIN_TARGET);
					}
				}
			}
		}
		InventoryBox component = base.GetComponent<InventoryBox>();
		component.MakeParameter(base.parameter);
		// In client-only mode, only for the local character, positive final stage values replace
		// HP, ATK and DEF. The other fields that change each stat are zeroed, so the fixed value
		// holds. A value of 0 or less leaves that stat alone.
		if (AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			if (this.stageObject != null)
			{
				if (this.stageObject.currentInfo != null)
				{
					if (this.characterInfo.IsMyCharacter())
					{
						if (this.stageObject.currentInfo.finalHP > 0)
						{
							base.parameter.FixHP = this.stageObject.currentInfo.finalHP;
							base.parameter.FixMaxHP = 0;
							base.parameter.AddMaxHP = 0;
						}
						if (this.stageObject.currentInfo.finalATK > 0)
						{
							base.parameter.FixATK = this.stageObject.currentInfo.finalATK;
							base.parameter.FixMinATK = 0;
							base.parameter.FixMaxATK = 0;
							base.parameter.AddMaxATK = 0;
							base.parameter.RatioWpnPower = 1;
						}
						if (this.stageObject.currentInfo.finalDEF > 0)
						{
							base.parameter.FixDEF = this.stageObject.currentInfo.finalDEF;
							base.parameter.FixMinDEF = 0;
							base.parameter.AddMinDEF = 0;
						}
					}
				}
			}
		}
		base.RefreshParameter(ActionIndex.STAND);
	}

	/// <summary>
	/// Called every frame from Update, and does work only in client-only mode. It swaps in template
	/// data for a new class while keeping the level. It then takes the level from the parameter
	/// component and rebuilds skills and the UI level only when that level differs.
	/// </summary>
	private void ClientBasedUpdateLevel()
	{
		if (AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			if (this._player.byClass != this.characterInfo.classID)
			{
				GameDB.PC_Status pc_Status;
				if (AbstractSingleton<GameDB>.Instance.GetData(this.characterInfo.classID, out pc_Status, false))
				{
					Player anyPlayerInfo = MainManager.GetAnyPlayerInfo((byte)this.characterInfo.classID, ushort.MaxValue, ushort.MaxValue, byte.MaxValue, true, null);
					anyPlayerInfo.level = this._player.level;
					// The level is copied before SetPlayerData so the class change does not reset
					// it.
					this.SetPlayerData(anyPlayerInfo, false, true, false);
				}
			}
			if ((int)this._player.level != (int)base.parameter.Level)
			{
				this._player.level = base.parameter.Level;
				// bMyCharacter is passed as false here, whereas EventItemChanged asks the
				// character info.
				this.AfterCharacterCreated(this._player.byClass, false, false);
				(AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance() as InGameUIControl).SetPlayerLevel((int)this._player.level);
			}
			// This runs on every client-only frame, whether or not anything changed.
			this.inventoryBox.UpdateEquipmentSlot();
		}
	}

	/// <summary>
	/// The boxed value is unboxed as int before the enum cast, so it must hold an int. A
	/// right-weapon change rebuilds the skill setup, and any other part only refreshes parameters.
	/// </summary>
	public void EventItemChanged(object itemPart)
	{
		ItemPart itemPart2 = (ItemPart)((int)itemPart);
		if (itemPart2 == ItemPart.RWEAPON)
		{
			this.AfterCharacterCreated(this._player.byClass, this.characterInfo.IsMyCharacter(), false);
		}
		else
		{
			base.RefreshParameter(ActionIndex.STAND);
		}
	}

	/// <summary>
	/// Only RUN has a length. A length of 0 falls back to the parameter's RUN value, which is then
	/// divided by run speed and the combined Y scale. For example, 1.0 / 2 / 0.5 gives 1.0. Every
	/// other action returns 0.
	/// </summary>
	protected override float GetActionLength(ActionIndex actionIndex, float animationLength)
	{
		float scaleY = this.actionObject.GetModelObject().transform.localScale.y * base.transform.localScale.y;
		if (actionIndex == ActionIndex.RUN)
		{
			if (animationLength == 0f)
			{
				animationLength = this.parameter.RUN;
			}
			return animationLength / (float)this.characterResource.runSpeed / scaleY;
		}
		return 0f;
	}

	public void EventDashAnimationFinished()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("CharacterLogic.EventDashAnimationFinished");
		// Returns to RUN with a 0.1 blend if still moving, otherwise to STAND with a 1.0 blend.
		if (this.movableObject.IsMoving())
		{
			this.actionObject.SetActionIfSuccess(ActionIndex.RUN, true, false, 0f, false, 1f, null, 0.1f, ActionChannel.ANIMATION, false, null);
		}
		else
		{
			this.actionObject.SetActionIfSuccess(ActionIndex.STAND, true, false, 0f, false, 1f, null, 1f, ActionChannel.ANIMATION, false, null);
		}
	}

	protected override void Update()
	{
		base.Update();
		this.ClientBasedUpdateLevel();
		if (this.stageObject != null)
		{
			this.CheckWalkEffect();
		}
	}

	/// <summary>
	/// Returns the next attack action and fills targets when the caller passes null. The returned
	/// list is the shared availableTargets, which the next call clears and reuses. An empty queue
	/// or a non-attack entry starts from ATTACK1.
	/// </summary>
	protected override ActionIndex DequeueAction(ref List<AbstractLogic> targets)
	{
		ActionIndex actionIndex = ActionIndex.ATTACK1;
		if (this.actionQueue.Count > 0)
		{
			actionIndex = this.actionQueue.Dequeue();
			// A queued attack gets its targets from the network query for its skill. When any
			// target is found, the queue is reset to a single RUN entry.
			if (ActionObject.IsAttackAction(actionIndex))
			{
				if (targets == null)
				{
					if (this.availableTargets == null)
					{
						this.availableTargets = new List<AbstractLogic>();
					}
					else
					{
						this.availableTargets.Clear();
					}
					int skillIDbyAction = this.actionObject.GetSkillIDbyAction(actionIndex);
					GameDB.Skills skills;
					bool skillData = this.GetSkillData(skillIDbyAction, out skills);
					if (this.inGameUIControl)
					{
						List<AbstractLogic> targetsForSkill = Network.Instance.GetTargetsForSkill(this.characterInfo, skills, this.attackTarget);
						if (targetsForSkill != null)
						{
							if (targetsForSkill.Count > 0)
							{
								this.availableTargets.AddRange(targetsForSkill);
							}
						}
					}
					List<AbstractLogic> list;
					if (this.availableTargets.Count > 0)
					{
						list = this.availableTargets;
					}
					else
					{
						list = null;
					}
					targets = list;
				}
				if (targets != null)
				{
					if (Logger.ENABLE_LOG)
					{
						AbstractSingleton<Logger>.Instance.DE_LOG("DequeueAction : " + targets.Count);
					}
					this.actionQueue.Clear();
					this.actionQueue.Enqueue(ActionIndex.RUN);
					return actionIndex;
				}
				return actionIndex;
			}
		}
		// Class 7 always queries skill targets and queues the next combo step, whether or not any
		// target was found.
		if (this._player.byClass == 7)
		{
			if (targets == null)
			{
				if (this.availableTargets == null)
				{
					this.availableTargets = new List<AbstractLogic>();
				}
				else
				{
					this.availableTargets.Clear();
				}
				int skillIDbyAction2 = this.actionObject.GetSkillIDbyAction(actionIndex);
				GameDB.Skills skills2;
				bool skillData2 = this.GetSkillData(skillIDbyAction2, out skills2);
				if (this.inGameUIControl)
				{
					List<AbstractLogic> targetsForSkill2 = Network.Instance.GetTargetsForSkill(this.characterInfo, skills2, this.attackTarget);
					if (targetsForSkill2 != null)
					{
						if (targetsForSkill2.Count > 0)
						{
							this.availableTargets.AddRange(targetsForSkill2);
						}
					}
				}
				List<AbstractLogic> list2;
				if (this.availableTargets.Count > 0)
				{
					list2 = this.availableTargets;
				}
				else
				{
					list2 = null;
				}
				targets = list2;
			}
			if (targets != null)
			{
				if (Logger.ENABLE_LOG)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("DequeueAction : " + targets.Count);
				}
				this.actionQueue.Enqueue(this.GetActionByComboInput(actionIndex));
				return actionIndex;
			}
			this.actionQueue.Enqueue(this.GetActionByComboInput(actionIndex));
			return actionIndex;
		}
		else
		{
			// Other classes target only the current attackTarget, and only when it is an enemy. In
			// every other case targets are set to null, and the next combo step is still queued.
			if (this.attackTarget)
			{
				if (this.IsEnemyTarget(this.attackTarget))
				{
					if (targets == null)
					{
						if (this.availableTargets == null)
						{
							this.availableTargets = new List<AbstractLogic>();
						}
						else
						{
							this.availableTargets.Clear();
						}
						this.availableTargets.Add(this.attackTarget);
						targets = this.availableTargets;
					}
					this.actionQueue.Enqueue(this.GetActionByComboInput(actionIndex));
					return actionIndex;
				}
			}
			targets = null;
			this.actionQueue.Enqueue(this.GetActionByComboInput(actionIndex));
			return actionIndex;
		}
	}

	/// <summary>
	/// Steps through the combo range 16 to 23 and wraps around. For example, 17 becomes 18, and 23
	/// becomes 24, which is over the limit, so it returns to 16.
	/// </summary>
	protected override ActionIndex GetActionByComboInput(ActionIndex currentAttackType)
	{
		int num = (int)(currentAttackType + 1);
		if (num > 23)
		{
			num = 16;
		}
		return (ActionIndex)num;
	}

	public override void EventAttackAnimationFinished()
	{
		this.AfterAttack();
	}

	/// <summary>
	/// Stops any knockback motion and removes every buff before continuing as after an attack.
	/// </summary>
	public override void EventKnockOutAnimationFinished()
	{
		if (this.movableObject)
		{
			this.movableObject.ClearVelocity();
		}
		this.RemoveBuffAll();
		this.AfterAttack();
	}

	/// <summary>
	/// Skips the collider update while ATTACK1 plays within enemy distance of the target's hit
	/// position, so the collider stays put during close attacks.
	/// </summary>
	protected override void UpdateTransformOfBoxCollider(Vector3 plannedPosition, bool isPathFound, float realTurnInterpolation)
	{
		if (this.attackTarget != null)
		{
			if (Vector3.Distance(this.attackTarget.GetHitEffectPosition().position, plannedPosition) < this.GetEnemyDistance())
			{
				if (this.actionObject.GetActionIndex() == ActionIndex.ATTACK1)
				{
					return;
				}
			}
		}
		base.UpdateTransformOfBoxCollider(plannedPosition, isPathFound, realTurnInterpolation);
	}

	public virtual bool IsMyPartner(NetworkObject net)
	{
		return false;
	}

	/// <summary>
	/// Returns 0 whenever the base check returns a positive value. Buff-pair effects are then
	/// judged by target type, and the remaining effects are judged by whether the target is this
	/// player, another player or something else.
	/// </summary>
	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect)
	{
		if (base.CanGiveTargetEffect(target, targetEffect) > 0)
		{
			return 0;
		}
		if (AbstractLogic.IsBuffPairTargetEffect(targetEffect))
		{
			int num;
			// The flag is true for effect 31 or 19. When it is set, barricades, gates and props
			// skip their own checks and return 4.
			if (targetEffect != 31)
			{
				num = ((targetEffect == 19) ? 1 : 0);
			}
			else
			{
				num = 1;
			}
			bool flag = num != 0;
			int num2;
			// This code is used for attackable NPCs and monsters, and it depends on whether the
			// stage is auto-attacking.
			if (this.stageObject.isAutoAttack)
			{
				num2 = 14;
			}
			else
			{
				num2 = 15;
			}
			int stateDebuff = num2;
			if (!flag && target.classType == AbstractLogic.ClassType.BARRICADE)
			{
				// If the cast logic is null, the method drops through to the final return of 0.
				Barricade barricade = (Barricade)target.GetLogic();
				if (barricade != null)
				{
					int result;
					if (barricade.CanBeAttacked())
					{
						result = 2;
					}
					else
					{
						result = 0;
					}
					return result;
				}
			}
			else if (!flag && target.classType == AbstractLogic.ClassType.GATE)
			{
				// For gates, a buff effect returns 16 before the jail logic is checked.
				if (AbstractLogic.IsBuffTargetEffect(targetEffect))
				{
					return 16;
				}
				JailLogic jailLogic = (JailLogic)target.GetLogic();
				if (jailLogic != null)
				{
					int result2;
					if (jailLogic.CanBeAttacked())
					{
						result2 = 2;
					}
					else
					{
						result2 = 0;
					}
					return result2;
				}
			}
			else
			{
				if (target.classType == AbstractLogic.ClassType.NPC)
				{
					int result3;
					// NPCs return 17 in NORMAL and ISLAND modes, and the auto-attack code in every
					// other mode.
					if (AbstractSingleton<MainManager>.Instance.gameMode != GameMode.NORMAL && AbstractSingleton<MainManager>.Instance.gameMode != GameMode.ISLAND)
					{
						result3 = stateDebuff;
					}
					else
					{
						result3 = 17;
					}
					return result3;
				}
				if (!flag && target.classType == AbstractLogic.ClassType.PROP)
				{
					PropLogic propLogic = (PropLogic)target.GetLogic();
					int result4;
					if (propLogic.CanBeAttacked())
					{
						result4 = 2;
					}
					else
					{
						result4 = 0;
					}
					return result4;
				}
				if (target.classType == AbstractLogic.ClassType.ENEMY)
				{
					MonsterLogic monsterLogic = (MonsterLogic)target.GetLogic();
					// An invincible monster returns 5 before the attack check.
					if (monsterLogic.IsInvincible())
					{
						return 5;
					}
					int result5;
					if (monsterLogic.CanBeAttacked())
					{
						result5 = stateDebuff;
					}
					else
					{
						result5 = 0;
					}
					return result5;
				}
				return 4;
			}
		}
		else
		{
			// A player targeting itself returns 2. Other players return 20 in NORMAL or RAID mode,
			// otherwise 19.
			if (this.characterInfo.networkID == target.networkID && this.characterInfo.classType == AbstractLogic.ClassType.PLAYER)
			{
				return 2;
			}
			if (target.classType == AbstractLogic.ClassType.PLAYER)
			{
				int result6;
				if (AbstractSingleton<MainManager>.Instance.gameMode == GameMode.NORMAL || AbstractSingleton<MainManager>.Instance.gameMode == GameMode.RAID)
				{
					result6 = 20;
				}
				else
				{
					result6 = 19;
				}
				return result6;
			}
			return 18;
		}
		return 0;
	}

	/// <summary>
	/// Created in Awake, this holds the class, level and skill slots that the rest of the class
	/// reads.
	/// </summary>
	protected Player _player;

	protected GameDB.SCharacterResourceData characterResource;

	protected GameDB.PC_Status _status;

	protected InventoryBox inventoryBox;

	/// <summary>
	/// Skill IDs for characters other than the local one, read by slot index during skill setup and
	/// parameter refresh.
	/// </summary>
	protected ushort[] _skillSlotInfo;

	protected ushort[] _nickSkill;

	protected ushort[] _skillEffectInfo;

	protected int[] _appearanceSlotInfo;

	protected List<float> quality2AlphaValues = new List<float>();
}
