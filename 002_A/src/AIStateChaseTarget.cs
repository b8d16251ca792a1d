/*
 * An AI state whose Do call, on each run, picks a destination for myLogic according to chaseType
 * and passes it to UpdateMoving. The constructors fix the target name, distance and mode, and the
 * second one also caches the local player, which the owner-based modes read. Do fills destination,
 * hasDestination and speed in a switch, optionally snaps the point onto the map through
 * SetDestination, and then throttles repeat moves. That throttle uses a "MovingSpeed" time stored
 * in the mind object and the currentPosition and oldPosition fields, which carry over between
 * calls.
 */
using UnityEngine;

public class AIStateChaseTarget : AIState
{

	/// <summary>
	/// 追跡の方法
	/// </summary>
	public enum ChaseType
	{
		NORMAL,
		PARTNER_OWNER,
		CLOSE_TO_OWNER,
		CLOSE_TO_OWNERS_ENEMY,
		TO_REVIVE,
		TO_DEFENCE,
		TAMING_OWNER,
		AWAY_FROM_TARGET,
		// names the builders use: following or chasing a named target is the normal chase; with
		// no name, a near-range chase keeps close to the owner, and a chase or a fixed target
		// goes after the enemy (one's own, else the owner's)
		NearRange,
		CHASE,
		FIXED_TARGET,
		/// <summary>
		/// FOLLOW and MonsterType share NORMAL's value, so the switch in Do handles both through
		/// case NORMAL.
		/// </summary>
		FOLLOW			= NORMAL,
		MonsterType		= NORMAL,
	}
	
	/// <summary>
	/// This is the mind-object key for the target. When it is null, NearRange and CHASE fall
	/// through to the owner-based cases.
	/// </summary>
	private string				targetName;
	
	private ChaseType			chaseType;
	/// <summary>
	/// In NORMAL with useDistance set, this field is overwritten with the attack range minus 0.5
	/// and keeps that value on later calls.
	/// </summary>
	private float				distance;
	private Vector3				currentPosition	= Vector3.zero;	///前回の目的地
	private Vector3				oldPosition		= Vector3.zero;	///前回いた場所
	
	private bool				useDistance;
	private bool				useDestinationProper;
	private PlayerLogic			myPlayer;
	private MovableObject		movableObject;

	/// <summary>
	/// 近づく敵キャラを指定する時用の関数
	/// </summary>
	public AIStateChaseTarget ( AbstractLogic myLogic, string stateName, string targetName, float distance = 0f, bool useDistance = false, ChaseType type = ChaseType.NORMAL ) : base( myLogic, stateName )
	{
		// myPlayer is not set here, so the modes that read myPlayer depend on the other
		// constructor.
		this.targetName				= targetName;
		this.distance				= distance;
		this.useDistance			= useDistance;
		this.chaseType				= type;
		movableObject				= myLogic.GetComponent<MovableObject>();
	}
	
	public AIStateChaseTarget ( AbstractLogic myLogic, string stateName, ChaseType type, float distance = 0f ) : base( myLogic, stateName )
	{
		// targetName stays null here, which routes NearRange to TAMING_OWNER and CHASE to
		// CLOSE_TO_OWNERS_ENEMY.
		this.chaseType				= type;
		this.distance				= distance;
		myPlayer					= (PlayerLogic)MainManager.Instance.stageObject.GetMyPlayer();
		movableObject				= myLogic.GetComponent<MovableObject>();
	}
	
	/// <summary>
	/// あるキャラから一定の距離を保ちつつ右か左に移動する位置を求める
	/// </summary>
	public static Vector3 CalcSidePosition ( Vector3 from, AbstractLogic target, float distance )
	{
		Vector3 position	= target.GetTransform().position;
		Vector3 dir			= position - from;
		dir.Normalize();
		
		// The point lands on the side of the target facing from. For example, with the target at
		// the origin, right = (1,0,0) and from = (-3,0,0), dir is (1,0,0) and the dot product is
		// 1, so the result is (-distance,0,0).
		if ( Vector3.Dot( target.GetTransform().right, dir ) >= 0 )
		{
			position -= target.GetTransform().right * distance;
		}
		else
		{
			position += target.GetTransform().right * distance;
		}
		
		return position;
	}

	private bool SetDestination(ref Vector3 destination)
	{
		float deltaY = 2f;
		// The initial 2f is replaced by the ground height found at the destination.
		MovableObject.GetPosOnTheFieldY(destination, out deltaY, false);
		destination.y = deltaY;
		
		Vector3 originalDestination = destination;
		bool hasDestination;
		// The ref argument is overwritten with whatever GetPosOnMap returns, even when
		// hasDestination comes back false.
		destination = movableObject.GetPosOnMap(destination, 2f, out hasDestination, false);

		// 目標地点を決められなかった場合、移動しない
		if (!hasDestination)
		{
			if(Logger.ENABLE_LOG)
				Logger.Instance.DE_LOG("can't set destination:" + destination + " original destination:" + originalDestination);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 実行部分
	/// </summary>
	public override void Do ()
	{
		Vector3 position		= myLogic.GetTransform().position;
		Vector3 destination		= position;
		bool	hasDestination	= false;
		bool	checkDestination	= false;
		float	speed			= 0f;
		
		// Each case leaves destination equal to the current position and hasDestination false
		// unless it finds a target.
		switch ( chaseType )
		{
			case ChaseType.NearRange:
				if ( targetName != null ) goto case ChaseType.NORMAL;
				goto case ChaseType.TAMING_OWNER;
			case ChaseType.CHASE:
				if ( targetName != null ) goto case ChaseType.NORMAL;
				goto case ChaseType.CLOSE_TO_OWNERS_ENEMY;
			case ChaseType.FIXED_TARGET:
				goto case ChaseType.CLOSE_TO_OWNERS_ENEMY;
			case ChaseType.NORMAL:
			{
				// ターゲットがいない場合は何もしない
				object mindObject	= myLogic.GetMindObject( targetName );
				hasDestination	= null != mindObject;
				
				if ( hasDestination )
				{
					GameObject	targetObject	= null;
					AbstractLogic	 logic		= null;
					
					// Only an exact GameObject is treated as a GameObject; any other object is
					// cast to AbstractLogic.
					if ( typeof( GameObject ) == mindObject.GetType() )
					{
						/// ゲームオブジェクトが入っている場合
						targetObject	= (GameObject)mindObject;
					}
					else
					{
						logic			= (AbstractLogic)mindObject;
					}
					
					if ( useDistance )
					{
						// For example, an attack range of 3 gives a distance of 2.5.
						distance		= myLogic.GetAttackRange() - 0.5f;
					}
					
					if ( movableObject != null )
					{
						// 動かない相手には届く位置を求めて近づく
						if ( logic != null )
						{
							if ( logic.GetComponent<MovableObject>() == null )
							{
								// The break leaves the switch with checkDestination set, so the
								// reachable point is snapped to the map after the switch.
								hasDestination	= AIStateFindEnemyForPlayer.CanProperDestinationToTarget( myLogic, distance, logic, out destination );
								checkDestination	= true;
								break;
							}
						}
					}
					
					// 移動先の計算
					if ( logic != null )
					{
						destination	= AIStateFindEnemyForPlayer.GetTargetDestination(  myLogic, logic, distance, AIStateFindEnemyForPlayer.UseForwardType.NONE ); 
					}
					else if ( targetObject != null )
					{
						// The null argument is passed for the logic, since only a transform is
						// known here.
						destination	= AIStateFindEnemyForPlayer.GetTargetDestination( myLogic, targetObject.transform, null, distance, AIStateFindEnemyForPlayer.UseForwardType.NONE );
					}
				}
				break;
			}
			case ChaseType.PARTNER_OWNER:
			{
				// 追跡モードにいるときしか動かない
				hasDestination	= myLogic.CheckCurrentMode( AbstractLogic.LogicState.SEARCH );
				
				if ( hasDestination )
				{
					/// 所有者のところにいくための目的地を求める
					destination	= myPlayer.GetPartnerPosition( (PartnerLogic)myLogic );
					
					// 離れているならダッシュ
					float sqrDistance = ( myLogic.GetTransform().position - destination ).sqrMagnitude;
					
					// The squared distance is compared with COME_BACK_HOME_DISTANCE as it stands.
					// Past it, speed is RUN times RUN_RATE; otherwise it is 1.
					speed = ( sqrDistance > Parameter.COME_BACK_HOME_DISTANCE )
						? myLogic.GetComponent<Parameter>().RUN * MovableObject.RUN_RATE
						: 1f;
				}
				
				break;
			}
			
			case ChaseType.TO_REVIVE:
			{
				object targetObject	= myLogic.GetMindObject( "ReviveObject" );
				
				if ( targetObject != null )
				{
					hasDestination	= myLogic.CheckCurrentMode( AbstractLogic.LogicState.SEARCH );
					
					if ( hasDestination )
					{
						AbstractLogic targetLogic	= (AbstractLogic)targetObject;
						// The target is a point one unit ahead of the revive target along its
						// forward vector.
						destination			= targetLogic.GetTransform().position + targetLogic.GetTransform().forward * 1f;
					}
				}
				break;
			}
			
			case ChaseType.AWAY_FROM_TARGET:
			{
				object targetObject	= myLogic.GetMindObject( targetName );
				
				if ( targetObject != null )
				{
					hasDestination	= myLogic.CheckCurrentMode( AbstractLogic.LogicState.SEARCH );
					
					if ( hasDestination )
					{
						AbstractLogic targetLogic	= (AbstractLogic)targetObject;
						Vector3 direction	= myLogic.GetTransform().position - targetLogic.GetTransform().position;
						direction.Normalize();
						// The point lies at distance from the target on the line running toward
						// this character. If the two positions coincide, Normalize yields zero and
						// the point is the target itself.
						destination			= targetLogic.GetTransform().position + direction * distance;
					}
				}
				break;
			}
			
			case ChaseType.TAMING_OWNER:
			{
				hasDestination			= myLogic.CheckCurrentMode( AbstractLogic.LogicState.SEARCH );
				
				if ( hasDestination )
				{
					Vector3 partnerDirection	= myPlayer.GetTransform().position - position;
					partnerDirection.y				= 0f;
					// The character moves dotWork toward the owner, which leaves a gap of distance
					// minus CLOSE_TO_TARGET_DISTANCE. The condition on the next line therefore
					// holds only when the flat gap exceeds distance. For example, with a gap of
					// 10, distance 4 and a close distance of c, the step is 6 + c.
					float	dotWork					= partnerDirection.magnitude - ( distance - AIState.CLOSE_TO_TARGET_DISTANCE );
					
					if ( dotWork > AIState.CLOSE_TO_TARGET_DISTANCE )
					{
						partnerDirection.Normalize();
						destination				= position + partnerDirection * dotWork;
						destination.y			= myPlayer.GetTransform().position.y;
						speed					= myLogic.GetMindingParameter().RUN * MovableObject.RUN_RATE;
					}
					else
					{
						hasDestination			= false;
					}
				}
				break;
			}
			
			case ChaseType.CLOSE_TO_OWNERS_ENEMY:
			{
				hasDestination = myLogic.CheckCurrentMode( AbstractLogic.LogicState.SEARCH );
				// The fallback order is this character's own enemy, then the player's target
				// enemy, then the player's last attacker.
				AbstractLogic targetLogic = myLogic.GetTargetEnemy();
				if( null == targetLogic )
				{
					targetLogic = myPlayer.GetTargetEnemy();
				}
				if( null == targetLogic )
				{
					targetLogic = myPlayer.GetLastAttacker();
				}
				if ( hasDestination )
				{
					if ( targetLogic != null )
					{
						Vector3 partnerDirection	= targetLogic.GetTransform().position - position;
						partnerDirection.y				= 0f;
						// This uses the same gap arithmetic as TAMING_OWNER, with the enemy in
						// place of the owner.
						float	dotWork					= partnerDirection.magnitude - ( distance - AIState.CLOSE_TO_TARGET_DISTANCE );
						if ( dotWork > AIState.CLOSE_TO_TARGET_DISTANCE )
						{
							partnerDirection.Normalize();
							destination				= position + partnerDirection * dotWork;
							destination.y			= targetLogic.GetTransform().position.y;
							speed					= myLogic.GetMindingParameter().RUN * MovableObject.RUN_RATE;
						}
						else
						{
							hasDestination			= false;
						}
					}
				}
				break;
			}
			
			case ChaseType.CLOSE_TO_OWNER:
			{
				AbstractLogic targetLogic			= (AbstractLogic)myLogic.GetMindObject( targetName );
				hasDestination						= null != targetLogic;
				
				if ( hasDestination )
				{
					destination = CalcSidePosition( position, targetLogic, distance );
				}
				break;
			}
			
			/// 防衛モードに入っている時
			case ChaseType.TO_DEFENCE:
			{
				object targetObject	= myLogic.GetMindObject( "DefenceTarget" );
				hasDestination	= null != targetObject;
				
				if ( hasDestination )
				{
					// The stored defence target is a boxed Vector3.
					destination			= (Vector3)targetObject;
					hasDestination		= SetDestination( ref destination );
					// The point is already snapped here, so the check after the switch is skipped.
					checkDestination	= false;
					
					if ( !hasDestination )
					{
						// 防衛地点に行けない場合は所有者の位置を防衛地点にする
						PartnerLogic partner	= myLogic.GetComponent<PartnerLogic>();
						
						if ( partner != null )
						{
							if ( partner.GetOwner() != null )
							{
								destination		= partner.GetOwner().GetTransform().position;
								hasDestination	= SetDestination( ref destination );
								
								if ( hasDestination )
								{
									// Saving the owner's snapped position makes later calls aim
									// there directly.
									myLogic.SetMindObject( "DefenceTarget", destination );
								}
							}
						}
					}
				}
				break;
			}
		}
		
		/// より強い制御を行う時
		if ( checkDestination && hasDestination )
		{
			if ( movableObject != null )
			{
				hasDestination	= SetDestination( ref destination );
			}
		}
		
		// チェックが終わったら移動する
		if ( hasDestination )
		{
			float	sqrMag;
			float	work	= 0f;
			
			// This entry holds a time from GetTime, not a speed.
			object	obj		= myLogic.GetMindObject( "MovingSpeed" );
			
			if ( obj != null )
			{
				work		= (float)obj;
			}
			
			// With no stored time, the time is recorded and the move goes ahead.
			if ( work == 0f )
			{
				myLogic.SetMindObject( "MovingSpeed", MainManager.Instance.GetTime() );
			}
			else if ( work + MovableObject.SPEED_TO_NEXT_POSITION >= MainManager.Instance.GetTime() )
			{
				sqrMag	= ( currentPosition - destination ).sqrMagnitude;
				
				if ( sqrMag < MovableObject.STOP_AMOUNT )
				{
					sqrMag	= ( oldPosition - position ).sqrMagnitude;
					
					if ( sqrMag < MovableObject.STOP_AMOUNT )
					{
						return;
					}
				}
			}
			else if ( work + MovableObject.SPEED_TO_NEXT_POSITION < MainManager.Instance.GetTime() )
			{
				// After the window, the same skip applies only while stopByStuck is set. In that
				// case the time is not refreshed.
				if ( myLogic.GetComponent<MovableObject>().stopByStuck )
				{
					sqrMag	= ( currentPosition - destination ).sqrMagnitude;
					
					if ( sqrMag < MovableObject.STOP_AMOUNT )
					{
						sqrMag	= ( oldPosition - position ).sqrMagnitude;
						
						if ( sqrMag < MovableObject.STOP_AMOUNT )
						{
							return;
						}
					}
				}
				
				myLogic.SetMindObject( "MovingSpeed", MainManager.Instance.GetTime() );
			}
			
			// These values are recorded as the basis for the next call's no-change check.
			currentPosition			= destination;
			oldPosition				= position;
			myLogic.UpdateMoving( destination, false, speed, false );
		}
	}
}
