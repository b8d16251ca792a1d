using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the sudden attack on the owner's MonsterLogic component; owners without one are left
/// untouched.
/// </summary>
public class AIStateCommandSuddenAttack : AIStateCommand
{
	public AIStateCommandSuddenAttack(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
        MonsterLogic logic = _owner.GetComponent<MonsterLogic>();
        // Unity's bool conversion on a component is false for a missing or destroyed one, so the
        // call is skipped in those cases.
        if (logic)
        {
            logic.SuddenAttack();
        }
    }
}

/// <summary>
/// Writes the owner's attack_time slot, either to the current time or shifted by a delay and a gap.
/// </summary>
public class AIStateCommandResetAttackTime : AIStateCommand
{
	private float _changeAttackSpeedTime;
	private float _timeGap;

	public AIStateCommandResetAttackTime(AbstractLogic owner, float changeAttackSpeedTime = 0, float timeGap = 0)
		: base(owner)
	{
		_changeAttackSpeedTime = changeAttackSpeedTime;
		_timeGap = timeGap;
	}

	public void SetAttackDelay(float delay)
	{
		_changeAttackSpeedTime = delay;
	}

	override public void Do()
	{
        // The slot is left unchanged while ActionObject reports the owner's current action as
        // being at its activation timing.
        if (!ActionObject.IsActionActivationTiming(_owner.CurrentAction))
        {
            // A gap counts only above the float comparison tolerance. For example, with time 10,
            // delay 2 and gap 0.5, attack_time becomes 10 - 2 + 0.5 = 8.5. With the default gap of
            // 0, attack_time is simply the current time and the delay is ignored.
            if (_timeGap > Define.F_FLOAT_COMPARE)
            {
                _owner.SetValue(SLOT.attack_time, MainManager.Instance.GetTime() - _changeAttackSpeedTime + _timeGap);
            }
            else
            {
                _owner.SetValue(SLOT.attack_time, MainManager.Instance.GetTime());
            }
        }
    }

	/// <summary>
	/// Forwards to SetAttackDelay, so both setters write the same delay field.
	/// </summary>
	public void SetCommonPassTimeRate(float delay) { SetAttackDelay(delay); }
}

/// <summary>
/// Moves attack_time back from the current time by a fixed amount. With time 20 and a value of 3,
/// the slot is set to 17.
/// </summary>
public class AIStateCommandAttackTimeAdjust : AIStateCommand
{
	private float _changeAttackSpeedTime;

	public AIStateCommandAttackTimeAdjust(AbstractLogic owner, float changeAttackSpeedTime)
		: base(owner)
	{
		_changeAttackSpeedTime = changeAttackSpeedTime;
	}

	override public void Do()
	{
        _owner.SetValue(SLOT.attack_time, MainManager.Instance.GetTime() - _changeAttackSpeedTime);
    }
}

/// <summary>
/// Asks the owner to reset the timer kept for one skill index.
/// </summary>
public class AIStateCommandSkillTimeReset : AIStateCommand
{
	private ActionIndex _skillIndex;

	public AIStateCommandSkillTimeReset(AbstractLogic owner, ActionIndex skillIndex)
		: base(owner)
	{
		_skillIndex = skillIndex;
	}

	override public void Do()
	{
        _owner.ResetSkillTime(_skillIndex);
    }
}

public class AIStateCommandRemoveAttackerTarget : AIStateCommand
{
	public AIStateCommandRemoveAttackerTarget(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
        _owner.RemoveAttackerTarget();
    }
}

/// <summary>
/// Triggers the monster illusion at a distance, then resets the given skill's timer.
/// </summary>
public class AIStateCommandIllusion : AIStateCommand
{
	int _illusionDistance;
	ActionIndex _skillIndex;

	public AIStateCommandIllusion(AbstractLogic owner, int illusionDistance, ActionIndex skillIndex)
		: base(owner)
	{
		_illusionDistance = illusionDistance;
		_skillIndex = skillIndex;
	}

	override public void Do()
	{
		MonsterLogic monster = _owner.GetComponent<MonsterLogic>();
		// Only the illusion depends on the MonsterLogic check; the skill timer below is reset for
		// any owner.
		if (monster != null)
		{
			monster.Illusion(_illusionDistance);
		}

        _owner.ResetSkillTime(_skillIndex);
    }
}

public class AIStateCommandRestoreAI : AIStateCommand
{
	public AIStateCommandRestoreAI(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
        _owner.RestoreAI();
	}
}

public class AIStateCommandShowChatBalloon : AIStateCommand
{
	private string[] _balloonMsgList;

	public AIStateCommandShowChatBalloon(AbstractLogic owner, string balloonMsg)
		: base(owner)
	{
		// A single message is wrapped in a one-element array, so Do handles both constructors
		// through the same random pick.
		_balloonMsgList = new string[1];
		_balloonMsgList[0] = balloonMsg;
	}

	public AIStateCommandShowChatBalloon(AbstractLogic owner, string[] balloonMsg)
		: base(owner)
	{
		// The caller's array reference is kept, so later changes to that array show up in Do.
		_balloonMsgList = balloonMsg;
	}

	override public void Do()
	{
		// A null or empty list shows no balloon.
		if (_balloonMsgList != null)
		{
			if (_balloonMsgList.Length > 0)
			{
				// The int overload of Random.Range excludes its maximum. For a length of 3, index
				// is 0, 1 or 2.
				int index = UnityEngine.Random.Range(0, _balloonMsgList.Length);
                GameObject balloonObj = _owner.ShowChatBalloonEx(_balloonMsgList[index], true);    //채팅 보이는 시간은 AI테이블에서 보낸다.
			}
		}
	}
}

public class AIStateCommandRetreatPartner : AIStateCommand
{
	public AIStateCommandRetreatPartner(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
		PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
		if (logic != null)
		{
			// Retreat is switched on only when the main AI event equals 1; any other value
			// switches it off.
			logic.SetRetreat(_owner.GetMainAIEvent() == 1);
		}
	}
}

public class AIStateCommandStopDefence : AIStateCommand
{
	public AIStateCommandStopDefence(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
		PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
		if (logic != null)
		{
			// Defence follows the same rule as retreat: on for event 1, off otherwise. The
			// partner's AI is then restored.
			logic.SetDefence(_owner.GetMainAIEvent() == 1);
			logic.RestoreAI();
		}
	}
}

public class AIStateCommandSetSkillPos : AIStateCommand
{
	public enum SkillPosType
	{
		PARTNER_DEFENCE,	//파트너 구출(AI)
	}
	
	public AIStateCommandSetSkillPos(AbstractLogic owner, SkillPosType type, float distance)
		: base(owner)
	{
		_skillPosType = type;
		_distance = distance;
	}

	override public void Do()
	{
		switch (_skillPosType)
		{
		case SkillPosType.PARTNER_DEFENCE:
			PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
			// The partner logic and its owner must both exist; otherwise the skill slots keep
			// their earlier values.
			if (logic != null && logic.GetOwner() != null)
			{
				Transform owner = logic.GetOwner().GetTransform();

				// The point lies the given distance ahead of the partner's owner. With the owner
				// at (0,0,0) facing (0,0,1) and a distance of 3, it is (0,0,3) before
				// GetCollidePosition adjusts it against collisions.
				Vector3 pos = owner.position + owner.forward * _distance;
				bool bBlock;
				MovableObject obj = logic.GetComponent<MovableObject>();
				pos = obj.GetCollidePosition(pos, true, out bBlock);

				_owner.SetValue(SLOT.skill_pos, pos);
				// The skill direction is the owner's facing, not the direction from the partner to
				// the point.
				_owner.SetValue(SLOT.skill_dir, owner.forward);
			}
			break;
		// Any type without a case is logged and no slot is written.
		default:
			Logger.Instance.DE_LOG("CheckSkillPosType: " + _skillPosType);
			break;
		}
	}

	private SkillPosType _skillPosType;
	private float _distance;
}

public class AIStateCommandEndCleanDebuff : AIStateCommand
{
	public AIStateCommandEndCleanDebuff(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
		PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
		if (logic != null)
		{
			logic.EndCleanDebuff();
		}
	}
}

public class AIStateCommandDeactivateCondition : AIStateCommand
{
	private AIStateTransition _transition;

	public AIStateCommandDeactivateCondition(AbstractLogic owner, AIStateTransition transition)
		: base(owner)
	{
		_transition = transition;
	}

	override public void Do()
	{
		if (_transition != null)
		{
			// Switches off the condition of the stored transition; with no transition nothing
			// happens.
			_transition.ActivateCondition(false);
		}
	}
}

public class AIStateCommandSkillCoolDown : AIStateCommand
{
	public AIStateCommandSkillCoolDown(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
		PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
		if (logic != null)
		{
			// Starts the partner's current cooldown; the command below cancels it.
			logic.SetCurrentCoolDown();
		}
	}
}

public class AIStateCommandCancelSkillCoolDown : AIStateCommand
{
    public AIStateCommandCancelSkillCoolDown(AbstractLogic owner)
		: base(owner)
	{
	}

	override public void Do()
	{
		PartnerLogic logic = _owner.GetComponent<PartnerLogic>();
		if (logic != null)
		{
			logic.CancelCoolDown();
		}
	}
}

public class AIStateCommandAIActivate : AIStateCommand
{
	private bool _switchState;

	public AIStateCommandAIActivate(AbstractLogic owner, bool switchState)
		: base(owner)
	{
		_switchState = switchState;
	}

	override public void Do()
	{
        // Switches the owner's AI on or off to the state fixed at construction.
        _owner.ActivateAI(_switchState);
    }
}

public class AIStateCommandCheckMovingSkillAttack : AIStateCommand
{
	public AIStateCommandCheckMovingSkillAttack(AbstractLogic owner, ref AbstractLogic.SFullSkillData fullSkillData)
	: base(owner)
	{
		_fullSkillData = fullSkillData;
		_effectedTargets = new Dictionary<NUID, AbstractLogic>();
		// The start time is taken when the command is built, so the remaining time is measured
		// from construction, not from the first Do.
		_startTime = MainManager.Instance.GetTime();
		_duration = fullSkillData.skillData.Duration;
		_repeatCount = fullSkillData.skillData.RepeatCount;
	}

	override public void Do()
	{
		float passedTime = MainManager.Instance.GetTime();
		// With a duration of 5, a start at 10 and a current time of 12, remainTime is 3.
		float remainTime = _duration - (passedTime - _startTime);

		// Once the remaining time drops to the tolerance or below, Do no longer checks for
		// targets.
		if (remainTime > Define.F_FLOAT_COMPARE)
		{
			List<AbstractLogic> targetedAI = Network.Instance.GetTargetsForSkill(_owner.GetNetworkObject(), _fullSkillData.skillData, null);
			if (targetedAI != null)
			{
				if (targetedAI.Count > 0)
				{
					//유닛과 충돌된 몬스터들에게 이펙트를 보여준다.
					for (int i = 0; i < targetedAI.Count; ++i)
					{
						AbstractLogic affectedLogic = targetedAI[i];
						// Each network ID receives the effect at most once per command instance;
						// targets found again on later calls are skipped.
						if (!_effectedTargets.ContainsKey(affectedLogic.GetNetworkObject().networkID))
						{
							_effectedTargets[affectedLogic.GetNetworkObject().networkID] = affectedLogic;

							//스킬의 중단점을 체크
							_fullSkillData.skillData.Duration = remainTime;
							_fullSkillData.skillData.DurationInMilisec = (int)(remainTime * 1000);

							// This uses the repeat count captured at construction. With 3 seconds
							// left and an EffectPeriod of 0.5, RepeatCount becomes 6, never below
							// 0.
							if (_repeatCount > 0)
							{
								_fullSkillData.skillData.RepeatCount = Mathf.Max(0, Mathf.RoundToInt(remainTime / _fullSkillData.skillData.EffectPeriod));
							}

							_owner.ApplyMovingSkillEffect(affectedLogic.gameObject, _fullSkillData);
						}
					}
				}
			}
		}
	}
	
	private AbstractLogic.SFullSkillData _fullSkillData;
	/// <summary>
	/// Holds the targets already hit, keyed by network ID, for the life of this command.
	/// </summary>
	private Dictionary<NUID, AbstractLogic> _effectedTargets;
	private float _startTime;
	private float _duration;
	private int _repeatCount;
}


/// <summary>
/// The slots the AI commands set on a logic: its last attack time, and a skill's spot and facing.
/// </summary>
public static class SLOT
{
	public const string attack_time = AbstractLogic.FLOAT_NORMAL_ATTACK_TIME;
	public const string skill_pos = AbstractLogic.VECTOR3_SKILL_POS;
	public const string skill_dir = AbstractLogic.VECTOR3_LOOK_FORWARD;
}
