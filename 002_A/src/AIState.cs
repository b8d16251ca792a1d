using UnityEngine;
using System.Collections.Generic;

public class AIState
{
	public const bool LOG_STATE = false;

	// ########## consts ########## //
	public enum DoState
	{
		NONE,
		INITIALIZED,
		CAN_DO,
		DONE,
		FINISHED
	}
	
	public const string VAR_SEPARATOR = "|";
	
	// ########## variables ########## //
	protected AbstractLogic owner;
	protected string name;
	
	private DoState doState_ = DoState.NONE;
	
	protected List<AIStateTransition> transitionList = new List<AIStateTransition>();

	// ########## implementation ########## //
	public AIState(AbstractLogic owner, string name)
	{
		this.owner = owner;
		this.name = name;
	}
	
	public void AddTransition(AIStateTransition transition)
	{
		transition.parentState = this;
		transitionList.Add(transition);
	}
	
	public enum MixType 
	{
		ROTATION,
		SPECIFIC_INDEX_FIRST,
		SET = SPECIFIC_INDEX_FIRST,
		// names the builders use: a given transition first, and a shuffle that the same seed
		// always repeats
		Override = SPECIFIC_INDEX_FIRST,
		SELECT_CHANGEABLE_STATE = SPECIFIC_INDEX_FIRST,
		AlwaysSameRandom,
	};
	
	/// <summary>
	/// ROTATION moves the first transition to the end, so CheckTransition gives a different one
	/// priority next time. SPECIFIC_INDEX_FIRST moves the first transition with the given ID to the
	/// front and leaves the list as is when none matches. Lists of zero or one entry are never
	/// changed.
	/// </summary>
	public void MixTransitions(MixType mixType = MixType.ROTATION, int specialTransitionID = 0)
	{
		if(transitionList.Count > 1)
		{
			Logger.Instance.DE_LOG("mixType/" + mixType.ToString() + "/specialTransitionID/" + specialTransitionID);
			switch(mixType) 
			{
				case MixType.ROTATION:
					AIStateTransition firstTransition = transitionList[0];
					transitionList.RemoveAt(0);
					transitionList.Add(firstTransition);
					break;
					
				case MixType.SPECIFIC_INDEX_FIRST:
					AIStateTransition foundTransition = null;
					int foundIndex = 0;
					foreach(AIStateTransition transition in transitionList)
					{
						if(transition.GetTransitionID() == specialTransitionID)
						{
							foundTransition = transition;
							break;
						}
						
						// Counts only misses, so after the break it holds the index of the match.
						foundIndex += 1;
					}
					
					if(foundTransition != null)
					{
						transitionList.RemoveAt(foundIndex);
						transitionList.Insert(0, foundTransition);
					}
					break;
					
				case MixType.AlwaysSameRandom:
					System.Random random = new System.Random(specialTransitionID);
					for(int i = transitionList.Count - 1; i > 0; --i)
					{
						int j = random.Next(i + 1);
						AIStateTransition swapped = transitionList[i];
						transitionList[i] = transitionList[j];
						transitionList[j] = swapped;
					}
					break;
					
				default:
					Logger.Instance.LOG_ERROR("undefined mix type : " + mixType);
					break;
			}
		}
	}

	public AbstractLogic GetOwner()
	{
		return owner;
	}
	
	public string GetName()
	{
		return name;
	}

	/// <summary>
	/// Lifecycle guard: NONE→INITIALIZED→CAN_DO→DONE→FINISHED, then FINISHED→INITIALIZED to
	/// restart. INITIALIZED may also go straight to FINISHED. Any other move is rejected, leaves
	/// the state unchanged and returns false.
	/// </summary>
	public bool ChangeDoState(DoState nextState)
	{
		bool isRight = true;
			
		switch(doState_) 
		{
			case DoState.NONE:
				isRight = (nextState == DoState.INITIALIZED);
				break;
				
			case DoState.INITIALIZED:
				isRight = (nextState == DoState.FINISHED || nextState == DoState.CAN_DO);
				break;
				
			case DoState.CAN_DO:
				isRight = (nextState == DoState.DONE);
				break;
				
			case DoState.DONE:
				isRight = (nextState == DoState.FINISHED);
				break;
				
			case DoState.FINISHED:
				isRight = (nextState == DoState.INITIALIZED);
				break;
		}
		
		if(isRight)
		{
			doState_ = nextState;
		}

		return isRight;
	}

	public void Start()
	{
		// Transitions are re-armed only when the state actually restarts, so any
		// SetCheckEnabled(false) from the last run is undone.
		if(ChangeDoState(DoState.INITIALIZED))
		{
			OnStart();
			
			for(int i = 0;i < transitionList.Count;++i)
			{
				AIStateTransition transition = transitionList[i];
				transition.OnStart();
			}
		}
		else
		{
			Logger.Instance.LOG_ERROR("state move failed. name/" + name + "/before/" + doState_);
		}
	}
	
	// * 	/ 가상함수
	public virtual void Update()
	{
		// --> 한번 시작되면 끝날때까지 호출되지 않는다.
		if(ChangeDoState(DoState.CAN_DO))
		{
			OnBegin();
			
			// 애니메이션 정보 설정.
			AbstractLogic owner = GetOwner();
			owner.AIStateName = name;
		}
		
		// Update is called every tick, but CAN_DO and DONE are each reached once per start, so
		// OnBegin and Do run once per activation and later calls do nothing until Start runs
		// again.
		if(ChangeDoState(DoState.DONE))
		{
			Do();
		}
	}
	
	public void Finish()
	{
		if(ChangeDoState(DoState.FINISHED))
		{
			OnFinish();
		}
		else
		{
			Logger.Instance.LOG_ERROR("state finish failed. name/" + name + "/before/" + doState_);
		}
	}
	
	public virtual void OnStart()
	{
	}
	
	public virtual void OnBegin()
	{
	}
	
	public virtual void Do()
	{
	}
	
	public virtual void OnFinish()
	{
	}

	/// <summary>
	/// First match in list order wins, which is why MixTransitions reorders the list.
	/// </summary>
	public AIState CheckTransition(bool oriented = true)
	{
		for(int i = 0;i < transitionList.Count;++i)
		{
			AIStateTransition transition = transitionList[i];
			
			AIState triggeredState = transition.CheckTransition(oriented);
			if(triggeredState != null)
			{
				return triggeredState;
			}
		}
		return null;
	}
	
	protected void Log(string message, string tag = "")
	{
	}
	
	public static void SendPacket(NetworkObject networkObject, int packetType, string data)
	{
		// The relay is sent only for a non-null object while hosting or for one's own character.
		if(networkObject)
		{
			// * 	/ NOTE : 호스트이거나 내 캐릭터일 경우에만 보낸다.
			if(Network.Instance.isHost || networkObject.IsMyCharacter())
			{
				bool sent = Network.Instance.SendRelayPacket
				(
					networkObject.classType, 
					NUID.ToUUID(networkObject.networkID),
					packetType,
					data
				);
			}
		}
	}

	// The names under which the states reach their owner.
	protected AbstractLogic logic { get { return owner; } }
	protected AbstractLogic myLogic { get { return owner; } }

	public AbstractLogic GetParent()
	{
		return owner;
	}

	/// <summary>
	/// Reorders the transitions as MixTransitions does; the mask names the transition ID that
	/// SPECIFIC_INDEX_FIRST moves to the front.
	/// </summary>
	public void SetBaseTransition(MixType mixType, int finishApplyMask)
	{
		MixTransitions(mixType, finishApplyMask);
	}

	// Distances of the states: a search reaches FIND_RANGE, a follower stays within
	// FOLLOW_DISTANCE, a chaser stops CLOSE_TO_TARGET_DISTANCE short of its spot.
	public const float FIND_RANGE = 10f;
	public const float FOLLOW_DISTANCE = 10f;
	public const float CLOSE_TO_TARGET_DISTANCE = 1f;

	// A state's own transitions under the names the builders use.
	public void AddStateTransition(AIStateTransition transition) { AddTransition(transition); }
	public void AddTransitionObject(AIStateTransition transition) { AddTransition(transition); }
	public void AttachTransition(AIStateTransition transition) { AddTransition(transition); }
	public void MakeLinkStateAsDynamicInstanceAndTransition(AIStateTransition transition) { AddTransition(transition); }
	public void AddTransitions(AIStateTransition transition) { AddTransition(transition); }

	public AbstractLogic GetLogic() { return owner; }
	public AbstractLogic GetAIController() { return owner; }
	public AbstractLogic Parent { get { return owner; } }

	// The AI's relay messages under the names their callers use (SendPacket).
	public static void RequestEvent(NetworkObject networkObject, int packetType, string data) { SendPacket(networkObject, packetType, data); }
	public static void SetAIMessageInt32(NetworkObject networkObject, int packetType, string data) { SendPacket(networkObject, packetType, data); }
}

public class AIStateTransition
{
	// ########## variables ########## //
	protected AIState nextState;
	
	private bool oriented;
	
	private int transitionID = 0;
	
	private bool checkEnabled = false;	// * 	/ NOTE : Update에서 조건 체크를 할것인가?
	
	// ########## implementation ########## //
	protected AIStateTransition()
	{
		oriented = true;
		checkEnabled = true;
	}
	
	public void Setup(AIState nextState, bool oriented = true, int transitionID = 0)
	{
		this.nextState = nextState;
		
		this.oriented = oriented;
		
		this.transitionID = transitionID;
	}
	
	public AIState CheckTransition(bool oriented = true)
	{
		// A transition answers only the pass whose orientation matches its own.
		if(this.oriented != oriented)
		{
			return null;
		}

		if(checkEnabled)
		{
			if(CanTransition())
			{
				return nextState;
			}
		}
		
		return null;
	}
	
	public virtual void OnStart()
	{
		checkEnabled = true;
	}

	public void SetCheckEnabled(bool enabled)
	{
		checkEnabled = enabled;
	}

	protected virtual bool CanTransition()
	{
		return false;
	}
	
	protected void Log(string message, string tag = "")
	{
	}
	
	public int GetTransitionID()
	{
		return transitionID;
	}

	/// <summary>
	/// The state this transition belongs to (set by AIState.AddTransition).
	/// </summary>
	public AIState parentState;

	public AIState GetParent()
	{
		return parentState;
	}

	public AbstractLogic GetMyLogic()
	{
		return parentState != null ? parentState.GetOwner() : null;
	}

	// The names under which the builders link a transition to its next state (Setup). A check
	// cycle or debug colour given with them is not kept: transitions are checked every tick.
	public void SetTransition(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void SetTransit(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void AddNextState(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void SetGotoState(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void DoConnectTo(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void AttachNextStateWhenTransitionSuccess(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void AddTransition(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void Init(AIState nextState, bool oriented = true, int transitionID = 0) { Setup(nextState, oriented, transitionID); }
	public void SetNextState(AIState nextState, bool oriented, float checkCycle) { Setup(nextState, oriented); }
	public void AddLinkStateAndCheckWhether(AIState nextState, bool oriented = true, float checkTime = 0f) { Setup(nextState, oriented); }
	public void AddState(AIState nextState, bool oriented = true) { Setup(nextState, oriented); }
	public void AddState(AIState nextState, bool oriented, Color debugColor) { Setup(nextState, oriented); }
	public void SetupLink(AIState nextState, bool oriented, bool keepCondition) { Setup(nextState, oriented); }
	public void AddStateObject(AIState nextState, bool oriented, bool callCommand) { Setup(nextState, oriented); }

	// The partner's searches: how far they look, whether height counts, and the level range of
	// what they may take on (0: any level).
	protected const float DISTANCE_TO_FIND_ENEMY = 15f;
	protected const float DISTANCE_TO_FIND_JAIL = 15f;
	protected const bool DO_NOT_CONSIDER_HEIGHT_WHEN_SEARCHING = false;
	protected const int LEVEL_RANGE_ATTACK = 0;
	protected const int LEVEL_RANGE_MAKE_ATTACK = 0;

	/// <summary>
	/// Turns the check of this transition on or off (SetCheckEnabled); Start turns it on again.
	/// </summary>
	public void ActivateCondition(bool enabled) { SetCheckEnabled(enabled); }

	// The state this transition belongs to, under the names the transitions use.
	protected AIState state { get { return parentState; } }
	public AIState Parent { get { return parentState; } }

	/// <summary>Small helpers of the game's clock.</summary>
	public static class Util
	{
		/// <summary>Seconds in the unit of the game's clock (MainManager.GetTime counts seconds).</summary>
		public static float ToTimeFactor(float seconds)
		{
			return seconds;
		}
	}
}

public class AIStateCommand
{
	// ########## variables ########## //
	protected AbstractLogic owner;
	
	// ########## implementation ########## //
	public AIStateCommand(AbstractLogic owner)
	{
		this.owner = owner;
	}

	protected AbstractLogic GetOwner()
	{
		return owner;
	}

	public virtual void Do()
	{
	}
	
	protected void Log(string message, string tag = "")
	{
	}

	// The names under which the commands reach their owner.
	protected AbstractLogic _owner { get { return owner; } }
	protected AbstractLogic me { get { return owner; } }
	protected AbstractLogic GetAIController() { return owner; }
}

public class AIStateGroup : AIState
{
	// ########## variables ########## //
	protected AIState currentState;
	protected AIState entryState;
	
	private List<AIStateCommand> doCommandList;
	private List<AIStateCommand> startCommandList;
	
	// ########## implementation ########## //
	public AIStateGroup(AbstractLogic owner, string n) : base(owner, n)
	{
	}
	
	public void SetEntryState(AIState entryState)
	{
		this.entryState = entryState;
	}
	
	public void AddDoCommand(AIStateCommand command)
	{
		if(doCommandList == null)
		{
			doCommandList = new List<AIStateCommand>();
		}
		
		doCommandList.Add(command);
	}
	
	public void AddStartCommand(AIStateCommand command)
	{
		if(startCommandList == null)
		{
			startCommandList = new List<AIStateCommand>();
		}
		
		startCommandList.Add(command);
	}

	public override void Update()
	{
		if(currentState != null)
		{
			// Transitions set up with oriented true are checked before the child runs this tick
			// and those with oriented false after it, so a child can leave either before or after
			// its own Update.
			AIState triggered = currentState.CheckTransition();
			if(triggered != null)
			{
				setCurrentState(triggered);
			}
		}
		
		if(currentState != null)
		{
			currentState.Update();
		}

		if(currentState != null)
		{
			AIState triggered = currentState.CheckTransition(false);
			if(triggered != null)
			{
				setCurrentState(triggered);
			}
		}

		// Runs last so the group's own OnBegin and do-commands fire on the first tick after the
		// active child has already updated once.
		base.Update();
	}

	private void setCurrentState(AIState nextState)
	{
		// Finish comes before Start so the outgoing state's OnFinish sees its own data before the
		// next state's OnStart runs; a triggered state equal to the current one is finished and
		// restarted.
		if(currentState != null)
		{
			currentState.Finish();
		}
		
		currentState = nextState;
		
		if(currentState != null)
		{
			currentState.Start();
		}
	}

	public override void OnStart()
	{
		if(startCommandList != null)
		{
			for(int i = 0;i < startCommandList.Count;++i)
			{
				AIStateCommand command = startCommandList[i];
				
				command.Do();
			}
		}

		// Start commands run before the entry state starts, so the entry state sees their effects.
		// With no entry state the group runs no child.
		if(entryState != null)
		{
			setCurrentState(entryState);
		}
	}

	public override void Do()
	{
		if(doCommandList != null)
		{
			// * 	/ 상태 진입시 단 한번만 호출
			for(int i = 0;i < doCommandList.Count;++i)
			{
				AIStateCommand command = doCommandList[i];

				command.Do();
			}
		}
	}

	public override void OnFinish()
	{
		if(currentState != null)
		{
			currentState.Finish();
		}
		if(finishCommandList != null)
		{
			for(int i = 0;i < finishCommandList.Count;++i)
			{
				finishCommandList[i].Do();
			}
		}
		// Cleared so the next Start enters at entryState again rather than resuming the old child.
		currentState = null;
	}

	private List<AIStateCommand> finishCommandList;

	/// <summary>
	/// A child state: the first one added is where the group starts; the others are reached
	/// through the transitions of the states.
	/// </summary>
	public void AddState(AIState state)
	{
		if(entryState == null)
		{
			SetEntryState(state);
		}
	}

	public void AddChildState(AIState state) { AddState(state); }
	public void AddSubState(AIState state) { AddState(state); }
	public void AppendState(AIState state) { AddState(state); }
	public void AttachState(AIState state) { AddState(state); }
	public void AddInitState(AIState state) { AddState(state); }
	public void MakeLinkState(AIState state) { AddState(state); }
	public void AddStateChaseTarget(AIState state) { AddState(state); }

	// Commands run once each time the group is entered; enter and initial commands run as it starts.
	public void AddCommand(AIStateCommand command) { AddDoCommand(command); }
	public void AddCommands(AIStateCommand command) { AddDoCommand(command); }
	public void AppendCommand(AIStateCommand command) { AddDoCommand(command); }
	public void AttachLogic(AIStateCommand command) { AddDoCommand(command); }
	public void AddEnterCommand(AIStateCommand command) { AddStartCommand(command); }
	public void AddInitialCommand(AIStateCommand command) { AddStartCommand(command); }

	/// <summary>
	/// A command run when the group is left.
	/// </summary>
	public void AddExitCommand(AIStateCommand command)
	{
		if(finishCommandList == null)
		{
			finishCommandList = new List<AIStateCommand>();
		}

		finishCommandList.Add(command);
	}


	/// <summary>
	/// A state, command or transition, each added as its kind is.
	/// </summary>
	public void Add(object item)
	{
		if(item is AIState)
		{
			AddState((AIState)item);
		}
		else if(item is AIStateCommand)
		{
			AddCommand((AIStateCommand)item);
		}
		else if(item is AIStateTransition)
		{
			AddTransition((AIStateTransition)item);
		}
	}

	public void AddAIState(object item) { Add(item); }
	public void AddStateObject(object item) { Add(item); }
	public void AddTransitions(object item) { Add(item); }
}

/// <summary>
/// Kinds of the AI's relay messages (AIState.SendPacket's packetType): a reset AI variable and a
/// triggered character skill.
/// </summary>
public enum AIRelayMessage
{
	AIVARIABLE_RESET = 1,
	AICHARSKILL_TRIGGER = 2,
}
