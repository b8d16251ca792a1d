/*
 * Defines the AI commands that an AI state runs: each subclass stores its constructor arguments
 * and applies them to the owning AbstractLogic when Do() is called. The commands write or clear
 * blackboard variables and AI flags on the owner, move or turn it, start actions or attacks,
 * revive a target, show effects, and change another AIState's transitions. Several commands read a
 * target from an owner variable that an earlier command wrote. For example, the variable written
 * by AIStateCommandSetReviveTarget can be read by AIStateCommandReviveTarget, so the variable
 * names given to both must match. Some commands also send relay messages through the owner's
 * NetworkObject using AIState.SetAIMessageInt32.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AIStateCommandSetTrainTarget : AIStateCommand
{
	private AbstractLogic _character;
	private string _varname;
	
	public AIStateCommandSetTrainTarget(AbstractLogic owner, AbstractLogic character, string varname) : base(owner)
	{
		_character = character;
		_varname = varname;
	}
	
	public override void Do()
	{
		// Find's result is used only when it is a live object; if no target is found, nothing is
		// written and both variables keep their earlier values.
		AbstractLogic TrainTarget = AIStateTransitionCheckTrain.Find( _owner, _character);
		if( TrainTarget)
		{
			_owner.SetVariable( _varname, TrainTarget);
			// The same target is stored twice: under the caller's variable name and under the
			// companion fight-stance key.
			_owner.SetVariable(CommonParam.COMPANION_FIGHT_STANCE, TrainTarget);
		}
	}
}

public class AIStateCommandSetReviveTarget : AIStateCommand
{
	private AbstractLogic _character;
	private string _varname;

	public AIStateCommandSetReviveTarget(AbstractLogic owner, AbstractLogic character, string varname) : base(owner)
	{
		_character = character;
		_varname = varname;
	}
	
	public override void Do()
	{
		// Find serves only as a gate here: the stored value is _character itself, not anything
		// Find returns, and a failed check leaves the variable unchanged.
		if(AIStateTransitionCheckRevival.Find(_owner, _character))
		{
			_owner.SetVariable(_varname, _character);
		}
	}
}

public class AIStateCommandSetVariable : AIStateCommand
{
	private string _varname;
	private object _value;
	
	public AIStateCommandSetVariable(AbstractLogic owner, string varname, object value) : base(owner)
	{
		_varname = varname;
		// The same value object is captured once and written again on every Do() call.
		_value = value;
	}
		
	public override void Do()
	{
		_owner.SetVariable(_varname, _value);
	}
}


public class AIStateCommandSetAIFlag : AIStateCommand
{
	private int _index;
	public AIStateCommandSetAIFlag(AbstractLogic owner, int index) : base(owner)
	{
		_index = index;
	}
	
	public override void Do()
	{
		_owner.SetAIFlag(_index);
	}
}


public class AIStateCommandResetAIFlag : AIStateCommand
{
	private int _index;
	public AIStateCommandResetAIFlag(AbstractLogic owner, int index) : base(owner)
	{
		_index = index;
	}
	
	public override void Do()
	{
		_owner.ResetAIFlag(_index);
	}
}

public class AIStateCommandAppearHole : AIStateCommand
{
	List<GameObject> _appearHolePoints;
	List<int> _aipreferPoints;
	/// <summary>
	/// Cycles through _aipreferPoints across calls and starts from the game-wide APPEAR_COUNTER
	/// value rather than from zero.
	/// </summary>
	int _appearCounter;
	
		
	public AIStateCommandAppearHole(AbstractLogic owner, List<GameObject> appearHolePoints, List<int> aipreferPoints) : base(owner)
	{
		_appearHolePoints = appearHolePoints;
		_aipreferPoints = aipreferPoints;
		_appearCounter = GameDB.DefinedVariable.APPEAR_COUNTER;
	}
	
	public override void Do()
	{	
		// Wraps the cursor back to the start. For example, with the list [3,1], the calls read
		// positions 0 and 1, and the third call wraps to 0.
		if(_appearCounter >= _aipreferPoints.Count) 
		{
			_appearCounter = 0;
		}
			
		// Preference values are 1-based hole numbers, so a value of 3 selects
		// _appearHolePoints[2]. The counter advances after it is read.
		int index =  _aipreferPoints[_appearCounter++]-1;
		// An out-of-range hole number falls back to the first hole. For example, with 3 holes a
		// preference of 5 gives index 4, which becomes 0.
		if(index >= _appearHolePoints.Count) index = 0;
		
		var appearHolePoint = _appearHolePoints[index];
		
		// Unity's object test also treats a destroyed GameObject as missing, which sends the call
		// to the error log instead.
		if( appearHolePoint)
		{
			_owner.transform.position = appearHolePoint.transform.position;
			// The owner is teleported to the hole before the appear mode is set, so the appear
			// action starts at the hole position.
			_owner.SetAppearMode( AbstractLogic.ApperaType.HOLE, ActionIndex.APPEAR);
			
			// Move to destination position
			var targetLogic = _owner.GetAggroTarget();
			var targetMovable = _owner.GetComponent<MovableObject>();
			if(targetLogic!=null)
			{
				if(targetMovable != null)
				{
					// After appearing, the owner heads for its current aggro target only when it
					// has both a target and a MovableObject. A nonzero APPEAR_HOLE_SAFE_MOVE turns
					// on the second argument.
					targetMovable.SetDestination(targetLogic.transform.position, GameDB.DefinedVariable.APPEAR_HOLE_SAFE_MOVE != 0 );
				}
			}			
			
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR( "[AIStateCommandAppearHole] Invalid hole point["+ _appearCounter + ":" + index+ "]  Please check appearHole Point.");
		}
				
	}
}

public class AIStateCommandResetVariable : AIStateCommand
{
	private string _varname;
	
	private bool _sendNetwork;
		
	public AIStateCommandResetVariable(AbstractLogic owner, string varname, bool sendNetwork = false) : base(owner)
	{
		_varname = varname;
		_sendNetwork = sendNetwork;
	}
	
	public override void Do()
	{
		bool success = _owner.ResetVariable(_varname);
		
		// The network reset message goes out only when the local reset reports success and sending
		// was requested; the variable name is the message payload.
		if(success)
		{
			if(_sendNetwork == true )
			{
				AIState.SetAIMessageInt32(_owner.GetComponent<NetworkObject>(), (int)AIRelayMessage.AIVARIABLE_RESET,_varname);			
			}
		}	
		
	}
}

public class AIStateCommandRefreshRange : AIStateCommand
{
	public AIStateCommandRefreshRange(AbstractLogic owner) : base(owner)
	{
	}
	
	public override void Do()
	{
		_owner.setAttackDistance( GameDB.ActionActionIndex.REFRESH_RANGE);
	}
}

public class AIStateCommandAction : AIStateCommand
{
	private ActionIndex[] _attackActionIndex;
	private bool _repeat;
	
	public AIStateCommandAction(AbstractLogic owner, ActionIndex attackActionIndex, bool repeat = true) : base(owner)
	{
		_attackActionIndex = new ActionIndex[1] { attackActionIndex};
		_repeat = repeat;		
	}
	
	public AIStateCommandAction(AbstractLogic owner, ActionIndex[] attackActionIndex, bool repeat = true) : base(owner)
	{
		_attackActionIndex = attackActionIndex;
		_repeat = repeat;		
	}
	
	/// <summary>
	/// The action is set locally only if the owner has an ActionObject. The trigger message is sent
	/// either way, carrying the numeric action index as a string.
	/// </summary>
	public static void TriggerAction(AbstractLogic _owner, ActionIndex attackActionIndex)
	{
		ActionObject actionObject = _owner.GetComponent<ActionObject>();
		if( actionObject)
		{
			actionObject.SetAction(attackActionIndex, false);
		}
		
		AIState.SetAIMessageInt32(_owner.GetComponent<NetworkObject>(), (int)AIRelayMessage.AICHARSKILL_TRIGGER, ((int)attackActionIndex).ToString());
	}
	
	public override void Do()
	{
		var movable = _owner.GetComponent<MovableObject>();
		if(movable)
		{
			// Movement is stopped before the action starts, so the action plays from where the
			// owner stands.
			movable.MoveStop(true);
		}
		
		// The integer overload of Random.Range excludes its upper bound, so each entry is equally
		// likely. With two actions, each is chosen half the time.
		int index = UnityEngine.Random.Range(0, _attackActionIndex.Length);
					
		TriggerAction( _owner, _attackActionIndex[index]);
	}

	/// <summary>
	/// One of two actions, picked at random each time.
	/// </summary>
	public AIStateCommandAction(AbstractLogic owner, ActionIndex attackActionIndex, ActionIndex otherActionIndex, bool repeat = true) : base(owner)
	{
		_attackActionIndex = new ActionIndex[2] { attackActionIndex, otherActionIndex };
		_repeat = repeat;
	}
}

public class AIStateCommandLookAt : AIStateCommand
{
	public enum LookAtMode
	{
		TARGET,
		VAR_LOOK_FORWARD,
		SMOOTH_TARGET,
		// names the builders use: the target, enemy or player kept in the variable, and the
		// player's position
		CenterPlayerPos,
		Target	= TARGET,
		Enemy	= TARGET,
		PLAYER	= TARGET,
	}
	
	private string _varname;
	private LookAtMode _mode;
	
	public AIStateCommandLookAt(AbstractLogic owner, string varname, LookAtMode mode = LookAtMode.TARGET) : base(owner)
	{
		_varname = varname;
		_mode = mode;
	}
				
	public override void Do()
	{
		// Any mode without its own case reaches the default branch and only logs an error.
		switch( _mode)
		{
		default :
			AbstractSingleton<Logger>.Instance.LOG_ERROR("[AIStateCommandLookAt]  Not Implemented Mode :" + _mode);
		break;
		case LookAtMode.TARGET :
		var target_t = _owner.GetVariable(_varname);
		if( target_t != null)
		{
			// The variable must hold an AbstractLogic; a value of any other type makes this cast
			// throw.
			AbstractLogic target = (AbstractLogic)target_t;
			_owner.transform.LookAt( target.transform.position);
		}
		break;
		case LookAtMode.VAR_LOOK_FORWARD :
		// varname은 direction vector (Vector3)이다.
		var dir_t = _owner.GetVariable(_varname);
		if( dir_t != null)
		{
			// The stored value must be a boxed Vector3; it replaces the forward direction at once,
			// with no turning over time.
			_owner.transform.forward = (Vector3)dir_t;
		}
		break;
		case LookAtMode.SMOOTH_TARGET:
		var target_tt = _owner.GetVariable(_varname);
		if( target_tt != null)
		{
			AbstractLogic target = (AbstractLogic)target_tt;
			// With a MovableObject, the turn is made by setting a destination toward the target,
			// and the flag comes from a nonzero CHANGE_DIRECTION_WITH_BACKSTEP_TIMECOUT. Without
			// one, the owner snaps to face the target.
			MovableObject movable = _owner.GetMovableObject();
			if( movable != null)
			{
				movable.SetDestination( target.transform.position, (GameDB.DefinedVariable.CHANGE_DIRECTION_WITH_BACKSTEP_TIMECOUT != 0));
			}
			else
			{
				_owner.transform.LookAt( target.transform.position);	
			}
		}
		break;
		case LookAtMode.CenterPlayerPos:
		// This mode ignores _varname and faces the stage's own player.
		AbstractLogic player = _owner.stageObject.GetMyPlayer();
		if( player != null)
		{
			_owner.transform.LookAt( player.transform.position);
		}
		break;
		}
			
	}
}

public class AIStateCommandRevivalPosition : AIStateCommand
{

	private string _targetvarname;	
	
	public AIStateCommandRevivalPosition(AbstractLogic owner, string targetvarname) : base(owner)
	{
		_targetvarname = targetvarname;
	}
				
	public override void Do()
	{
		var target_tt = _owner.GetVariable(_targetvarname);
		
		if( target_tt != null)
		{
			AbstractLogic target = (AbstractLogic)target_tt;
			// Places the owner beside the target, offset by REVIVE_POSITION_OFFSET, and starts
			// from the owner's current position.
			_owner.transform.position = AIStateChaseTarget.CalcSidePosition(_owner.transform.position, target, GameDB.DefinedVariable.REVIVE_POSITION_OFFSET);
		}
	}
}


public class AIStateCommandIdlePos : AIStateCommand
{
	public AIStateCommandIdlePos(AbstractLogic owner) : base(owner)
	{
	}
				
	/// <summary>
	/// Records the current position so that later logic can read it back from the idle-position
	/// variable.
	/// </summary>
	public override void Do()
	{
		// 현재의 위치를 idlepos로 잡는다.
		_owner.SetVariable( BBKeyInGame.VAR_BB_IDLE_POS, _owner.transform.position);
	}
}



public class AIStateCommandSetSkill : AIStateCommand
{
	ActionIndex _actionIndex;
	
	public AIStateCommandSetSkill(AbstractLogic owner, ActionIndex actionIndex) : base(owner)
	{
		_actionIndex = actionIndex;
	}
	
	public override void Do()
	{
		// The skill is stored as its integer value, not as the ActionIndex enum.
		_owner.SetVariable(BBKeyInGame.VAR_BB_CURRENT_SKILL, (int)_actionIndex);
	}
}

public class AIStateCommandShowCommonEffect : AIStateCommand
{
	private string _targetVarName;
	private string _effectName;
	
	public AIStateCommandShowCommonEffect(AbstractLogic owner, string targetVarName, string effectName) : base(owner)
	{
		_effectName = effectName;
		_targetVarName = targetVarName;
	}
	
	public override void Do()
	{
		GameDB.SCharacterResourceData commonDB;
		// The chain goes from common skill data to the named effect, then to the target variable,
		// then to the target's ActionObject. A miss at any step silently skips the effect.
		if(AbstractSingleton<GameDB>.Instance.GetData(GameDB.DefinedVariable.COMMON_SKILLS,out commonDB))
		{
			GameDB.SAttackResource skillResource;
			if(commonDB.skills.TryGetValue(_effectName, out skillResource))
			{
				// The effect's world position is the owner's position, and the effect is played on
				// the target's ActionObject with the owner as source.
				skillResource.tempWorldPosition = _owner.transform.position;
				var target_t = _owner.GetVariable(_targetVarName);
				if( target_t != null)
				{
					AbstractLogic target = (AbstractLogic)target_t;
					ActionObject effectActionObject = target.GetActionObject();
					if(effectActionObject)
					{
						effectActionObject.ShowSkillEffectBody( ref skillResource, GameDB.ActionDurationType.LOOP, 0.0f, _owner.gameObject, null);
					}
				}
			}
		}
	}
}

public class AIStateCommandReviveTarget : AIStateCommand
{
	private string _varname;	
	private float _timeToRevival;
	private int _percentage;
	
	public AIStateCommandReviveTarget(AbstractLogic owner, string varname, float timeToRevival, int percentage) : base(owner)
	{
		_varname = varname;
		_timeToRevival = timeToRevival;
		_percentage = percentage;
	}
	
	public override void Do()
	{
		var target_t = _owner.GetVariable(_varname);
		if( target_t != null)
		{
			AbstractLogic target = (AbstractLogic)target_t;
			// The target must be ready to revive before any item is spent. The revive runs only if
			// removing one revive item from the owner succeeds.
			if(target.IsReadyToRevive())
			{
				// revive item 
				if( _owner.RemoveInstanceItem(InGameItemType.InGame_Item_Empty_Revive_LV1))
				{
						target.Revive( _timeToRevival, _percentage);
						target.stageObject.ShowReviveEffect();
				}
			}
		}
	}	
	
}

public class AIStateCommandMixTransitionOrder : AIStateCommand
{
	AIState _transitionaState = null;	
	AIState.MixType _mixType = AIState.MixType.SET;
	int _finishApplyMask = 0;
	
	public AIStateCommandMixTransitionOrder(AbstractLogic owner,AIState transitionState, AIState.MixType mixType = AIState.MixType.SET, int finishApplyMask = 0)
	: base(owner)
	{
		_transitionaState = transitionState;
		_mixType = mixType;
		_finishApplyMask = finishApplyMask;
	}
	
	public override void Do()
	{		   
		// This changes the transitions of the AIState passed in at construction, not the owner's
		// state.
		_transitionaState.SetBaseTransition( _mixType, _finishApplyMask);

	}
}


public class AIStateCommandAttack : AIStateCommand
{
	private bool _autoter;
	private bool _repeat;
	
	public AIStateCommandAttack(AbstractLogic owner, bool autoter = false, bool repeat = false) : base(owner)
	{
		_autoter = autoter;
		_repeat = repeat;
	}

	public static void TriggerAction(AbstractLogic _owner, bool autoter, bool repeat)
	{
		// With autoter set, the owner's chosen attack class is started directly, and repeat mode
		// is set first when requested. Otherwise, or when the class index is invalid, the call
		// falls back to the plain attack state and repeat is not applied.
		if( autoter)
		{
			var selectAttackClassIndex = _owner.GetParameterCA();
			if( ActionObject.IsValid_AttackClassIndex(selectAttackClassIndex))
			{					
				if( repeat)
				{
					_owner.SetStateRepeatAttack(true);
				}
				_owner.SelectAndStartAttack( selectAttackClassIndex);
				return;
			}
		}
		_owner.SetStateAttack();
	}
	
	public override void Do()
	{		
		TriggerAction( _owner, _autoter, _repeat);
	}
}
