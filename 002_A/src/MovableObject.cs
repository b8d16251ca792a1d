/*
 * Moves a character toward destinations, either by a Rigidbody, a CharacterController or a
 * NavMeshAgent. MoveTo checks the request, can plan a NavMesh path, sends the move to the network
 * and sets the speed, then hands off to MoveToBody. MoveToBody stores dest and the per-frame
 * velocity, and UpdateBody applies that velocity with gravity and ground snapping.
 * EndOnlyServerPos stops a move and CancelMove forces one. ChangeAttackInfo schedules a lunge
 * through MoveTo that AfterEndConnect clears. Awake must run before Start: it caches components
 * and layer masks, and Start chooses the agent mode and reruns SetInitInfo once the stage is
 * known.
 */
using UnityEngine;

/// <summary>
/// 모바일게임 전용 움직임 컴포넌트 
/// Rigidbody.MovePosition을 통하여 물리 엔진(충돌판정)을 고려하여 움직임
/// </summary>
public partial class MovableObject : MonoBehaviour {
	/// <summary>
	/// Seconds the body may stay within MIN_DISTANCE of its reference point before CheckStuck
	/// reports it as stuck.
	/// </summary>
	public const float CHECK_STUCK_TIME = 1.0f;

	public const float MIN_DISTANCE = 0.1f;		// 최소 움직임 단위
	/// <summary>
	/// Squared form of MIN_DISTANCE (0.01); GetNowHeight and GetNowRadius also return it when no
	/// collider size is available.
	/// </summary>
	public const float MIN_DISTANCE_SQR = MIN_DISTANCE * MIN_DISTANCE;

	private const float SPEED = 1.0f;			// 이동 속도 
	/// <summary>
	/// Length of the downward ground ray in UpdateBody; MoveTo also uses it as the horizontal
	/// distance under which a failed path is retried with an edge-snapped target.
	/// </summary>
	private const float TARGET_START_UP = 30;
	private const float HORIZONTAL_INIT_SPEED = 0.2f;

	/// <summary>
	/// Bit flags combined in movingOnType, so ice and slow ground can be active at the same time.
	/// </summary>
	public const int MOVING_ON_ICE = 0x01;
	public const int MOVING_ON_SLOW = 0x02;

	/// <summary>
	/// Must match the method name exactly, because Invoke and CancelInvoke look the method up by
	/// this string.
	/// </summary>
	private const string MOVE_FOR_ATTACK_BODY = "MoveForAttackBody";

	public static string DEFAULT_OBJECT_RANGE = "";

	private CharacterController cachedCharacterController;
	private Rigidbody cachedRigidBody;
	private CapsuleCollider cachedCapsuleCollider;

	private Vector3 velocityLast = Vector3.zero;
	/// <summary>
	/// Added on top of the move velocity in UpdateBody; AfterEndConnect resets it to zero.
	/// </summary>
	private Vector3 externalVelocity = Vector3.zero;

	/// <summary>
	/// setDest is true while a destination is active; IsMoving returns it, and EndOnlyServerPos and
	/// a failed MoveTo clear it.
	/// </summary>
	public Vector3 dest = Vector3.zero;
	public bool setDest = false;
	/// <summary>
	/// Destination MoveTo accepted (path end or agent destination); it drives the same-destination
	/// check and GetPredictBodyDestPos.
	/// </summary>
	private Vector3 calculatedDest = Vector3.zero;
	/// <summary>
	/// Fall speed built up while airborne; reset to zero whenever the body is found on the ground.
	/// </summary>
	private Vector3 gravityVelocity = Vector3.zero;

	private Parameter parameter;
	private AbstractLogic logic;
	
	/// <summary>
	/// moveStopTime and moveStopPos form the reference that CheckStuck measures against;
	/// AfterStuckCheck refreshes both.
	/// </summary>
	private float moveStopTime = 0;
	public float remainingDistance;
	/// <summary>
	/// LookAtPos stores a pending yaw here, and ApplyRotation applies it later unless the rotation
	/// was immediate.
	/// </summary>
	private bool isRotated = false;
	private float orgRotationY;
	private Vector3 moveStopPos = Vector3.zero;

	//공격관련
	private float attackStartTime;
	/// <summary>
	/// attackStartTime above zero marks a lunge as active; AfterEndConnect and EndOnlyServerPos
	/// both test it.
	/// </summary>
	private float attackEndTime;
	private float attackSpeed;
	private GameObject sourceAttack;
	private AnimationCurve attackCurve;
	private float attackDistance;
	private float distanceForKnockback;
	private float attackProgress;

	private NetworkObject networkObject;

	private NavMeshAgent navMeshAgent;
	private bool useNavMesh;

	private NavMeshPath navMeshPath = null;
	/// <summary>
	/// Index of the next unused corner of navMeshPath, advanced by NextCorner.
	/// </summary>
	private System.Int32 cornerIndex =0;

	//처리관련
	private bool rotateToDest = true;
	/// <summary>
	/// Set by CancelMove; while true, MoveTo and EndOnlyServerPos return at once, until
	/// BodyScriptCancerTouch clears it.
	/// </summary>
	private bool doCancel = false;
	private float moveSpeed;
	
	//충돌관련
	public bool isGrounded = false;
	/// <summary>
	/// Built in Awake as an inverted bit mask, so rays using it hit every layer except those listed
	/// there.
	/// </summary>
	private int checkGroundLayer;
	private int ignoreGroundLayerUnit;

	/// <summary>
	/// Time of the last SendPlayerMove, used to send at most one player move every 0.5 seconds.
	/// </summary>
	private float lastSendTime;
	private float moveStartTime;

	//움직임정보
	private bool movingByRigidBody;

	/// <summary>
	/// Set by CheckStuck and reset only when MoveTo accepts a new move.
	/// </summary>
	public bool stopByStuck = false;

	private Vector3 moveStartPos;
	private bool moveRequested = false;

	private int movingOnType = 0;
	private Vector3 movingOnDir = Vector3.zero;

	private NavMeshType navMeshType = NavMeshType.NONE;
	
	private float movingOnSlowRatio = 1;
	private float velocityRatioOnIceOpposite = 0.5f;

	private NavMeshAgent ownNavMeshAgent;

	private float capsuleRadius = 2;
	private float capsuleHeight = 2;

	private bool isRigidBodyFixed;

	private Vector3 lastFramePos = Vector3.zero;
	/// <summary>
	/// False on the first Update, so no displacement is measured against the initial zero
	/// lastFramePos.
	/// </summary>
	private bool canNotifyPos = false;

	private Vector3 connected_point = Vector3.zero;

	//관성관련
	private bool useInertia;
	/// <summary>
	/// Scales the reverse acceleration that EndOnlyServerPos sets when an inertia move stops.
	/// </summary>
	private float inertiaStopRatio = 1;
	/// <summary>
	/// Scales the starting acceleration that MoveToBody sets when an inertia move begins.
	/// </summary>
	private float inertiaStartRatio = 1;
	private Vector3 decelerationLast = Vector3.zero;// 바닥에서 미끌릴 때 마찰과 마찬가지로 좌우 스피드만 조절 
	private float inertiaTargetSpeed;
	private float inertiaSpeed;
	private bool inertiaChanged;

	private bool canRotate = true;
	private bool genNavMesh = true;
	
	/// <summary>
	/// Runs SetInitInfo here as well as in Start, so the cached components and capsule size exist
	/// before any other Start calls into this object.
	/// </summary>
	void Awake()
	{
		SetIgnoreCollisionUnit(gameObject);

		networkObject = GetComponent<NetworkObject>();

		cachedCapsuleCollider = GetComponent<CapsuleCollider>();

		// Each layer bit is added once, so the sum equals a bitwise OR of the listed layers before
		// the mask is inverted.
		checkGroundLayer = 1 << (int)Const.Layer.IgnoreCollisionBetween;

		checkGroundLayer += 1 << (int)Const.Layer.BottomFloor;
		checkGroundLayer += 1 << (int)Const.Layer.Wall;
		checkGroundLayer += 1 << (int)Const.Layer.VirtualWall;
		checkGroundLayer += 1 << (int)Const.Layer.SafetyZone;
		checkGroundLayer += 1 << (int)Const.Layer.NavMesh;
		checkGroundLayer += 1 << (int)Const.Layer.Creature;
		checkGroundLayer += 1 << (int)Const.Layer.CreatureCollider;

		checkGroundLayer += 1 << (int)Const.Layer.StopObject;

		checkGroundLayer = ~checkGroundLayer;

		// Mask of every layer except IgnoreCollision and IgnoreCollisionBetween.
		ignoreGroundLayerUnit = 1 << (int)Const.Layer.IgnoreCollision;
		ignoreGroundLayerUnit += 1 << (int)Const.Layer.IgnoreCollisionBetween;

		ignoreGroundLayerUnit = ~ignoreGroundLayerUnit;

		SetInitInfo();

	}

	void Start()
	{
		// When no mode has been chosen yet, the player's own character gets a personal agent and
		// every other object borrows the stage's shared agent.
		if (navMeshType == NavMeshType.NONE)
		{
			if (GetComponent<NetworkObject>().IsMyCharacter())
				navMeshType = NavMeshType.AGENT;
			else
				navMeshType = NavMeshType.AGENT_BY_MAINMANAGER;
		}

		// OnChangeStage only runs once the logic knows its stage; SetInitInfo then runs again so
		// the collider and rigid body setup reflect the useNavMesh value that OnChangeStage
		// decided.
		if (GetComponent<AbstractLogic> ().stageObject != null) {
			OnChangeStage();
		}

		SetInitInfo();
	}

	public bool IsMoveRequested()
	{
		return moveRequested;
	}

	/// <summary>
	/// The ratio is stored even when the flag is turned off.
	/// </summary>
	public void MovingOnSlow(bool on, float speedRatio = 0.5f)
	{
		this.movingOnSlowRatio = speedRatio;
		if (on)
		{
			movingOnType |= MOVING_ON_SLOW;
		}
		else
		{
			movingOnType &= (~MOVING_ON_SLOW);
		}
	}

	public void MovingOnIce(bool on, Vector3 dir, float velocityRatioOnIceOpposite = 0.5f)
	{
		if (on)
		{
			movingOnType |= MOVING_ON_ICE;
		}
		else
		{
			movingOnType &= (~MOVING_ON_ICE);
		}
		movingOnDir = dir;
		this.velocityRatioOnIceOpposite = velocityRatioOnIceOpposite;
	}

	/// <summary>
	/// True only on ice and only when dir has a positive dot product with the ice direction,
	/// meaning it is less than 90 degrees from the ice direction.
	/// </summary>
	public bool IsFastFowardMoving(Vector3 dir)
	{
		if ((movingOnType & MOVING_ON_ICE) != 0)
		{
			return Vector3.Dot(movingOnDir, dir) > 0;
		}
		return false;
	}

	////////////////////////// 초기화관련
	
	public static void SetIgnoreCollisionUnit(GameObject obj, bool useItAsCollider = false, bool addRigidBody = true)
	{
		bool shouldAddCollider = useItAsCollider;

		CapsuleCollider collider = obj.GetComponent<CapsuleCollider>();
		if (collider == null)
		{
			if (useItAsCollider)
			{
				collider = obj.AddComponent<CapsuleCollider>();
				shouldAddCollider = true;
			}
		}
		if (collider != null && shouldAddCollider)
		{
			Vector3 org, dest;
			// Fits the capsule to the box from org to dest: for org (0,0,0) and dest (2,4,2),
			// center (1,2,1), radius (2+2)/4 = 1 and height 4, with direction 1 meaning the Y
			// axis.
			GetColliderColliderOrgPosAndColliderDestPos(obj, out org, out dest, true);

			Vector3 center = (org + dest) / 2;
			Vector3 length = dest - org;
			length = new Vector3(length.x, length.y, length.z);

			collider.center = center;
			collider.radius = (length.x + length.z) / 4.0f;
			collider.height = length.y;
			collider.direction = 1;
		}

		if (addRigidBody)
		{
			Rigidbody body = obj.GetComponent<Rigidbody>();
			if (body == null)
			{
				body = obj.AddComponent<Rigidbody>();
			}
			// Gravity is on and rotation is frozen, so collisions can push the body but never tip
			// it over.
			body.mass = 30;
			body.drag = 0;
			body.angularDrag = 0;
			body.useGravity = true ;
			body.constraints = RigidbodyConstraints.FreezeRotation;
		}


	}

	/// <summary>
	/// Sizes the agent to the capsule, except for a shared stage agent while this object is not
	/// using the NavMesh.
	/// </summary>
	private void CheckAndAdjustNavMesh()
	{
		if (navMeshAgent != null)
		{
			if (this.useNavMesh  ||  navMeshType != NavMeshType.AGENT_BY_MAINMANAGER)
			{
				navMeshAgent.radius = capsuleRadius;
				navMeshAgent.height = capsuleHeight;
			}
		}
	}

	public void SetNavMeshType(NavMeshType type)
	{
	}

	/// <summary>
	/// useNavMesh is cleared first and only the AGENT branch sets it again; when genNavMesh is
	/// false the object stays off the NavMesh.
	/// </summary>
	public void OnChangeStage()
	{
		useNavMesh = false;
		if (genNavMesh==false)
		{
			return;
		}

		if (navMeshType == NavMeshType.AGENT)
		{
			if (ownNavMeshAgent == null)
			{
				ownNavMeshAgent = GetComponent<NavMeshAgent>();
			}
			if (ownNavMeshAgent == null)
			{
				ownNavMeshAgent = gameObject.AddComponent<NavMeshAgent>();
			}

			this.navMeshAgent = ownNavMeshAgent;
			navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;

			useNavMesh = true;
			isGrounded = true;
			// With updatePosition and updateRotation off, the agent never moves the transform
			// itself; the movement code places it with Warp instead.
			navMeshAgent.updatePosition = false ;
			navMeshAgent.updateRotation = false;
			navMeshAgent.walkableMask = 1 << NavMesh.GetNavMeshLayerFromName(Const.Area.Ground.ToString());

			if (!networkObject.GetLogic().isByPath())
			{
				navMeshAgent.autoTraverseOffMeshLink = false;
				navMeshAgent.walkableMask = 1 << NavMesh.GetNavMeshLayerFromName(Const.Area.Ground.ToString());
			}

		}
		else if (navMeshType == NavMeshType.AGENT_BY_MAINMANAGER)
		{
			// Borrows the stage's shared agent for path queries only; useNavMesh stays false, so
			// the body still moves by its own controller or rigid body.
			if (AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance() != null)
			{
				navMeshAgent = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().GetAgent();
			}
		}
	}

	/// <summary>
	/// A CharacterController is only looked up when there is no Rigidbody, so a Rigidbody takes
	/// priority if both are present.
	/// </summary>
	public void SetInitInfo()
	{
		logic = GetComponent<NetworkObject>().GetLogic();
		parameter = logic.GetParameter();

		cachedRigidBody = GetComponent<Rigidbody>();
		cachedCapsuleCollider = GetComponent<CapsuleCollider>();
		cachedCharacterController = null;

		if (cachedRigidBody == null)
		{
			cachedCharacterController = GetComponent<CharacterController>();
		}

		if (cachedCapsuleCollider)
		{
			// This branch reads cachedRigidBody directly, so a NavMesh object with a capsule must
			// also carry a Rigidbody.
			if (useNavMesh)
			{
				cachedCapsuleCollider.isTrigger = false;

				cachedRigidBody.constraints = RigidbodyConstraints.FreezeRotation;
			}

			capsuleRadius = cachedCapsuleCollider.radius;
			capsuleHeight = cachedCapsuleCollider.height;
		}
		else if (cachedCharacterController)
		{
			capsuleRadius = cachedCharacterController.radius;
			capsuleHeight = cachedCharacterController.height;
		}

		CheckAndAdjustNavMesh();
	}

	//////////////////////////////////// 이동관련

	public float GetNowHeight()
	{
		float height = MIN_DISTANCE_SQR;

		CapsuleCollider capsuleCollider = cachedCapsuleCollider;
		if (capsuleCollider != null)
		{
			height = capsuleCollider.height;
		}else if (cachedCharacterController != null)
		{
			height = cachedCharacterController.height;
		}else if (gameObject.collider != null)
		{
			height = gameObject.collider.bounds.size.y;
		}
		
		return height;
	}
	
	/// <summary>
	/// Same fallback as GetNowHeight but without the generic collider step, so an object with only
	/// a box collider gets 0.01.
	/// </summary>
	public float GetNowRadius()
	{
		float height = MIN_DISTANCE_SQR;
		
		CapsuleCollider capsuleCollider = cachedCapsuleCollider;
		if (capsuleCollider != null)
		{
			height = capsuleCollider.radius;
		}else if (cachedCharacterController != null)
		{
			height = cachedCharacterController.radius;
		}

		return height;
	}

	/// <summary>
	/// Moving more than 0.1 from the reference point resets it and returns false. Staying within
	/// 0.1 for over a second sets stopByStuck and returns true; for example, 0.05 of movement in
	/// 1.2 seconds counts as stuck.
	/// </summary>
	public bool CheckStuck()
	{
		if (Vector3.Distance(moveStopPos, transform.position) > MIN_DISTANCE)
		{
			AfterStuckCheck();
		}
		else if (AbstractSingleton<MainManager>.Instance.GetTime() - moveStopTime > CHECK_STUCK_TIME)
		{
			stopByStuck = true;
			return true;
		}
		return false;
	}

	private void AfterStuckCheck()
	{
		moveStopPos = transform.position;
		moveStopTime = AbstractSingleton<MainManager>.Instance.GetTime();
	}

	public bool IsGrounded()
	{
		return isGrounded;
	}

	/// <summary>
	/// The move velocity plus externalVelocity is turned into a displacement of velocity times dt,
	/// then applied through the CharacterController or the Rigidbody.
	/// </summary>
	private void UpdateBody(Vector3 curVelocity, Vector3 gravity, float dt)
	{
		Vector3 totalVelocity = externalVelocity + curVelocity;
		if (useNavMesh)
		{
			
		}
		else if (cachedCharacterController != null)
		{
			isGrounded = cachedCharacterController.isGrounded;
			// Gravity accumulates only while the controller is airborne and resets to zero on
			// landing, so the fall speed grows frame by frame.
			if (!cachedCharacterController.isGrounded)
			{
				gravityVelocity += gravity * dt;
			}
			else
			{
				gravityVelocity = Vector3.zero;
			}
			totalVelocity += gravityVelocity;
			if (!totalVelocity.Equals(Vector3.zero))
			{
				Vector3 velocity = totalVelocity * dt;
				
				bool canMove = true;

				// Checks the step against the NavMesh unless a cancel is in progress. At an edge
				// the body either warps, if the stage allows it, or slides to the edge-adjusted
				// point. A step blocked with no usable edge either warps or does not move.
				if (navMeshAgent != null && !doCancel)
				{
					Vector3 dist = transform.position + velocity;
					CheckPositionType type = CheckPositionOnNavMesh(ref dist);
					if (type == CheckPositionType.FIND_EDGE)
					{
						if (AbstractSingleton<MainManager>.Instance.stageObject.canWarpToNearPosWhenIsWrongPosition())
						{
							canMove = navMeshAgent.Warp(transform.position + velocity);
						}
						else
						{
							canMove = false;
							cachedCharacterController.Move(dist - transform.position);
						}
					}
					else if (type == CheckPositionType.CAN_NOT_GO)
					{
						if (AbstractSingleton<MainManager>.Instance.stageObject.canWarpToNearPosWhenIsWrongPosition())
						{
							canMove = navMeshAgent.Warp(transform.position + velocity);
						}
						else
						{
							canMove = false;
						}
					}
				}

				if (canMove)
				{
					Vector3 lastPos = transform.position;
					CollisionFlags collisionFlag = cachedCharacterController.Move(velocity);
				}
			}

		}
		else if (cachedRigidBody)
		{
			// Clearing the physics velocity each call leaves MovePosition as the only thing moving
			// the body.
			cachedRigidBody.velocity = Vector3.zero;

			bool stop = totalVelocity.Equals(Vector3.zero) ? true : false;

			Vector3 velocity = totalVelocity * dt;

			if (useNavMesh == false)
			{
				if (isGrounded == false  ||  stop == false)
				{
					if (isGrounded)
					{
						// A small lift that survives only if the ground ray below finds nothing,
						// since both hit branches replace velocity.
						velocity.y = MIN_DISTANCE;
					}

					Vector3 moveDirection = transform.forward; 

					RaycastHit hit;
					// The body counts as grounded when ground lies within max(radius, half height)
					// + 0.1 of the capsule center; for radius 0.5 and height 2 that is 1.1.
					float wallCheckDistance = Mathf.Max(cachedCapsuleCollider.radius, cachedCapsuleCollider.height * 0.5f);
					if (Physics.Raycast(transform.position + cachedCapsuleCollider.center, Vector3.down, out hit, TARGET_START_UP, checkGroundLayer))
					{
						if (hit.distance > wallCheckDistance + MIN_DISTANCE)
						{
							gravityVelocity += gravity * dt;
							velocity = (totalVelocity + gravityVelocity) * dt;
							isGrounded = false;
						}
						else
						{
							isGrounded = true;
							gravityVelocity = Vector3.zero;
							
							// Snaps the body to the hit height before applying the horizontal
							// step.
							Vector3 pos = new Vector3(transform.position.x, hit.point.y, transform.position.z);
							cachedRigidBody.MovePosition(pos);

							float magnitude = totalVelocity.magnitude;
							Vector3 total = totalVelocity;
							total.Normalize();
							
							// The two cross products give the part of the move direction lying in
							// the ground plane, t - (t·n)n. On flat ground (1,0,0) stays (1,0,0),
							// while pushing (1,0,0) into a wall with normal (-1,0,0) gives zero.
							Vector3 dirS = Vector3.Cross(total, hit.normal);
							moveDirection = Vector3.Cross(hit.normal,  dirS );			//벽에 부딪칠 경우 위로 올라가는 것을 방지하기 위함
							
							velocity = moveDirection * dt * magnitude;
						}
					}
				}
			}
			
			
			if (!velocity.Equals(Vector3.zero))
			{
				if (useNavMesh && navMeshAgent != null && !doCancel)
				{
					Vector3 nextPos = transform.position + velocity;
					bool canMove = navMeshAgent.Warp(nextPos);
					AbstractSingleton<Logger>.Instance.DE_LOG("Input velocity??" + name + ":" + setDest + ":" + navMeshAgent.remainingDistance + ":" + transform.position);
					if (Vector3.Distance(nextPos, transform.position) > capsuleRadius)
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR("hmm?? strange" + name + ":" + nextPos + ":" + transform.position);
					}
				}
				else
				{
					// Non-NavMesh rigid bodies move by MovePosition so the physics engine still
					// resolves collisions.
					cachedRigidBody.MovePosition(transform.position + velocity);
				}
			}
		}
	}

	/// <summary>
	/// Completes a cancel: turns the collider into a trigger, re-enables the agent, clears both
	/// velocities and the cancel and request flags, then informs the logic.
	/// </summary>
	private void BodyScriptCancerTouch()
	{
		if (cachedCapsuleCollider != null)
		{
			cachedCapsuleCollider.isTrigger = true;
		}
		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				navMeshAgent.enabled = true;
			}
		}

		velocityLast = Vector3.zero;
		decelerationLast = Vector3.zero;
		doCancel = false;
		moveRequested = false;

		if (logic != null)
		{
			logic.BodyScriptCancerTouch();
		}
	}

    /// <summary>
    /// The flag is read by Update; the rigid body is frozen entirely only when the object is off
    /// the NavMesh.
    /// </summary>
    public void FixRigidBody(bool on)
    {
		isRigidBodyFixed = on;

		if (cachedRigidBody == null) return;

		if (!useNavMesh)
		{
			cachedRigidBody.constraints = on ? RigidbodyConstraints.FreezeAll : RigidbodyConstraints.FreezeRotation;
        }
    }

	/// <summary>
	/// Runs UpdateThis with the frame delta whenever UseFixedUpdate returns false. It then compares
	/// this frame's horizontal displacement with the last one while no destination is active, to
	/// tell the logic whether physics is pushing the body.
	/// </summary>
	void Update()
	{

		if (!UseFixedUpdate())
		{
			UpdateThis(Time.deltaTime);
		}
		
		Vector3 posPrev = lastFramePos;
		lastFramePos = transform.position;
		if (canNotifyPos)
		{
			if (cachedRigidBody != null)
			{
				if (isRigidBodyFixed == false)
				{
					if (IsMoving() == false)
					{
						// For example, a 0.05 horizontal shift is below MIN_DISTANCE and reports
						// the push as ended, while 0.3 reports it as started.
						Vector3 amount = transform.position - posPrev;
						amount.y = 0;
						if (amount.magnitude < MIN_DISTANCE)
						{
							if (movingByRigidBody)
							{
								movingByRigidBody = false;
								logic.MovingByRigidBody(false);
							}
						}
						else
						{
							if (movingByRigidBody == false)
							{
								// The flag is only set when the logic accepts the notification, so
								// a refused start is tried again on the next frame.
								if (logic.MovingByRigidBody(true))
								{
									movingByRigidBody = true;
								}
							}
						}
					}
				}
				else
				{
					// A frozen body cannot be pushed, so any push still reported is ended.
					if (movingByRigidBody)
					{
						movingByRigidBody = false;
						logic.MovingByRigidBody(false);
					}
				}
			}
		}
		canNotifyPos = true;
	}

	private bool UseFixedUpdate()
	{
		return false;
	}

	void FixedUpdate()
	{
		if (UseFixedUpdate())
		{
			UpdateThis(Time.fixedDeltaTime);
		}
	}

	/// <summary>
	/// True only when the target is more than one capsule height above and the climb is steep; for
	/// dir (3,4,0) with height 2, the magnitude is 5 and the ratio 0.8, so the vertical part is
	/// kept.
	/// </summary>
	private bool CheckXAndZEssenceMove(ref Vector3 destPos)
	{
		Vector3 dir = destPos - transform.position;
		
		float f = dir.y / dir.magnitude;
		
		return dir.y > capsuleHeight && f > MIN_DISTANCE;
	}

	public bool IsMoving()
	{
		return setDest;
	}
	
	/// <summary>
	/// With forceRealtime false this returns the agent's next step when on the NavMesh, or else
	/// dest; otherwise it returns the accepted destination.
	/// </summary>
	public Vector3 GetPredictBodyDestPos(bool forceRealtime = true)
	{
		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				return forceRealtime ? calculatedDest : navMeshAgent.nextPosition;
			}
		}
		return forceRealtime ? calculatedDest : dest;
	}

	public NavMeshAgent GetAgent()
	{
		if (useNavMesh)
		{
			return navMeshAgent;
		}
		return null;
	}
	
	/// <summary>
	/// On the NavMesh this reports the agent's velocity; otherwise it reports the velocity
	/// MoveToBody or CancelMove stored.
	/// </summary>
	public Vector3 GetCurrentVelocity()
	{
		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				return navMeshAgent.velocity;
			}
		}
		return velocityLast;	
	}

	/// <summary>
	/// The current move ends first, keeping inertia, because EndOnlyServerPos returns early once
	/// doCancel is set. The target is lifted by half the capsule height, so a CapsuleCollider is
	/// required.
	/// </summary>
	public void CancelMove(Vector3 position, float time, bool immediately = false)
	{
		EndOnlyServerPos(false,false,false,true);

		if (cachedCapsuleCollider != null)
		{
			cachedCapsuleCollider.isTrigger = true;
		}
		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				navMeshAgent.enabled = false;
			}
		}

		doCancel = true;
		dest = position + new Vector3(0, cachedCapsuleCollider.height * 0.5f, 0);

		LookAtPos(dest, true);

		if (immediately)
		{
			transform.position = dest;
			BodyScriptCancerTouch();
		}
		else
		{
			Vector3 dir = dest - transform.position;

			// Sets a speed that covers the distance in time seconds; 4 units in 0.5 seconds gives
			// 8 units per second.
			velocityLast = dir / time;
			decelerationLast = Vector3.zero;
		}

	}


	/// <summary>
	/// Casts from 2 units above straight down with no length limit, against the IgnoreCollision
	/// layer only; on a miss signedFocusHeight keeps the input y.
	/// </summary>
	public static bool HeightCheck(Vector3 panishedPos, out float signedFocusHeight, bool forceGround = false)
	{
		signedFocusHeight = panishedPos.y;
		RaycastHit hit;
		
		if (Physics.Raycast(panishedPos + new Vector3(0,2,0), Vector3.down, out hit, float.MaxValue, (1 << (int)Const.Layer.IgnoreCollision))) {
			signedFocusHeight = hit.point.y;

			return true;
		} else {
			AbstractSingleton<Logger>.Instance.DE_LOG("no wall cast");
		}

		return false;
	}

	/// <summary>
	/// With allowPartial, a partial path is accepted as well as a complete one. The ref parameters
	/// are only read, while path is filled by the query.
	/// </summary>
	public static bool CalcPath(ref Vector3 panishedPos, ref Vector3 lastDest, ref NavMeshPath path, int areaMask = 5, bool allowPartial = false)
	{
		NavMesh.CalculatePath(panishedPos, lastDest, areaMask, path);
		if (allowPartial)
		{
			if (path.status != NavMeshPathStatus.PathComplete)
			{
				return path.status == NavMeshPathStatus.PathPartial;
			}
			return true;
		}
		return path.status == NavMeshPathStatus.PathComplete;

	}

	/// <summary>
	/// Plans from the logic's position with the agent's walkable mask, and returns false when there
	/// is no agent.
	/// </summary>
	public bool CalculatePath(Vector3 end, ref NavMeshPath path, bool allowPartial = false)
	{
		if (navMeshAgent != null)
		{
			Vector3 start = logic.GetPosition();
			return CalcPath(ref start, ref end, ref path, navMeshAgent.walkableMask, allowPartial);
		}
		return false;
	}

	/// <summary>
	/// Returns the point on the segment from end toward start that lies maxDistance short of start,
	/// but at least 0.1 from end. For start (10,0,0), end (0,0,0) and maxDistance 3 it returns
	/// (7,0,0), then snaps its height.
	/// </summary>
	private Vector3 AdjustMaxDistancePos(Vector3 start, Vector3 end, float maxDistance)
    {
		if (maxDistance == 0)	//아직 값을 설정하지 않았다면
        {
			return start;			
        }

		Vector3 delta = start - end;
		float len = Mathf.Max(MIN_DISTANCE, delta.magnitude - maxDistance);
		delta.Normalize();
		Vector3 newEnd = end + (delta * len);

		float hit;

		if (HeightCheck(newEnd, out hit)){
			newEnd.y = hit;
		}

		return newEnd;

	}

	/// <summary>
	/// blockCheck is passed as allowPartial; when no acceptable path exists, end comes back
	/// unchanged with isValid false.
	/// </summary>
	public Vector3 AdjustMaxDistancePosForLastStopPosition(Vector3 end, float maxDistance, out bool isValid, bool blockCheck = false)
	{
		NavMeshPath path = new NavMeshPath();
		isValid = CalculatePath(end, ref path, blockCheck);
        	
		if (isValid)
        {
			int count = path.corners.Length;
			// A two-corner path is a straight line, so the point is maxDistance back from its end
			// toward the current position. Longer paths use only their last segment.
			if (count == 2)
            {
				end = AdjustMaxDistancePos(path.corners[1], transform.position, maxDistance);
            }else if (count > 2)
            {
				end = AdjustMaxDistancePos(path.corners[count - 1], path.corners[count - 2], maxDistance);
			}	
		}

		return end;

	}

	public float GetMoveSpeed()
    {
		return moveSpeed;
    }

	/// <summary>
	/// A speed of zero means the parameter's run or walk speed, which is written back to the caller
	/// through ref; returns whether the speed changed.
	/// </summary>
	private bool SetMoveSpeed(bool isRun, ref float speed)
	{
		if (speed == 0)
		{
			speed = isRun ? parameter.RUN : parameter.WALK;
		}

		bool changed = moveSpeed != speed;
		moveSpeed = speed;
		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				navMeshAgent.speed = moveSpeed;
			}
		}
		return changed;
	}

	/// <summary>
	/// Only the run speed is checked, so a zero walk speed alone does not block movement.
	/// </summary>
	private bool IsSpeedZero()
	{
		return parameter.RUN == 0;
	}

	/// <summary>
	/// NONE means the straight line is clear. When it is blocked, the displacement is projected
	/// onto the unit vector from the hit toward the nearest edge, clamped to [-1,1], and pulled
	/// back by 10 percent. For displacement (0,0,2) and edge direction (0,0,1) the result is the
	/// position plus (0,0,0.8), which is then raycast again.
	/// </summary>
	private CheckPositionType CheckPositionOnNavMesh(ref Vector3 creationPosition)
	{
		if (navMeshAgent == null)
		{
			return CheckPositionType.CAN_NOT_GO;
		}

		NavMeshHit hitInNavMesh;

		if (NavMesh.Raycast(transform.position, creationPosition, out hitInNavMesh, navMeshAgent.walkableMask))
		{
			// 벽임 create의 position을 벽의 점으로 설정
			NavMeshHit nearInfo;
			if (NavMesh.FindClosestEdge(transform.position, out nearInfo, navMeshAgent.walkableMask))
			{
				Vector3 edgePointMinusCharPos = nearInfo.position - hitInNavMesh.position;

				edgePointMinusCharPos.Normalize();

				Vector3 creaturePosMinusEdgePoint = creationPosition - transform.position;
				float proj = Vector3.Dot(edgePointMinusCharPos, creaturePosMinusEdgePoint);

				if (proj > 1 )
				{
					proj =1;
				}else if (proj < -1 )
				{
					proj =-1;
				}
				edgePointMinusCharPos *= proj;
				creationPosition = edgePointMinusCharPos + transform.position - creaturePosMinusEdgePoint *0.1f;

				NavMeshHit hitAgain;
				if (NavMesh.Raycast(transform.position, creationPosition, out hitAgain, navMeshAgent.walkableMask))
				{
					return CheckPositionType.CAN_NOT_GO;
				}
				return CheckPositionType.FIND_EDGE;
			}
			return CheckPositionType.CAN_NOT_GO;
		}

		return CheckPositionType.NONE;

	}

	/// <summary>
	/// Only a complete path is accepted; on failure the body just turns toward pos if allowed, and
	/// on success lastDest becomes the path's final corner.
	/// </summary>
	private bool NavMeshOnlyCalcBody(ref Vector3 pos, ref Vector3 lastDest, ref NavMeshPath reservedPath)
	{
		NavMesh.CalculatePath(transform.position, pos, navMeshAgent.walkableMask, reservedPath);
		bool canMoveDest = reservedPath.status == NavMeshPathStatus.PathComplete;
		if (canMoveDest == false)
		{
			if (rotateToDest)
			{
				LookAtPos(pos, true);
			}
		}

		if (canMoveDest)
		{
			lastDest = reservedPath.corners[reservedPath.corners.Length - 1];
		}
		return canMoveDest;
	}

	/// <summary>
	/// Returns true only when a move starts or is handed to the network.
	/// </summary>
	public bool MoveTo(Vector3 end, bool isRun = true, bool rotate = true, float speed = 0, bool needNotify = true, float stopTime = 0, bool endConnect = true)
	{
		if (doCancel)
		{
			return false;
		}

		if (IsSpeedZero())
		{
			EndOnlyServerPos(true, true, true, false);
			return false;
		}

		// A repeat request within 0.1 of the accepted destination only updates the speed; it
		// returns false if the speed is the same and plans the move again if it changed.
		if (setDest)
		{
			if (Vector3.Distance(end, calculatedDest) < MIN_DISTANCE)
			{ // 같은 목적지로 이동중이면 속도만 갱신
				bool speedChanged = SetMoveSpeed(isRun, ref speed);
				if (!speedChanged)
				{
					return false;
				}
			}
		}
		// Only horizontal distance counts, so a target straight overhead gives len 0 and is
		// rejected.
		Vector3 dir = end - transform.position;
		dir.y = 0;
		float len = dir.magnitude;

		// 이동거리가 있는 경우
		bool movingValid = len > MIN_DISTANCE;
		if (movingValid)
		{
			Vector3 calculatedDest = end;
			NavMeshPath calculatedNavMeshPath = null;

			if (UseNavMeshPath())
			{
				calculatedNavMeshPath = new NavMeshPath();
				movingValid = NavMeshOnlyCalcBody(ref end, ref calculatedDest, ref calculatedNavMeshPath);
				if (!movingValid)
				{
					// Retries once with an edge-adjusted target, and only for targets closer than
					// 30 units.
					if (len < TARGET_START_UP)
					{
						if (CheckPositionOnNavMesh(ref end) == CheckPositionType.FIND_EDGE)
						{
							movingValid = NavMeshOnlyCalcBody(ref end, ref calculatedDest, ref calculatedNavMeshPath);
						}
					}
				}
			}

			
			if (movingValid)
			{
				this.calculatedDest = calculatedDest;
				this.stopByStuck = false;
				moveRequested = true;

				// Networked components other than the player's character return true once
				// SendComponentMove succeeds, without setting a speed or destination locally.
				if (needNotify && networkObject.classType != ComponentType.NONE)
				{
					if (!networkObject.IsMyCharacter())
					{
						if (Network.Instance.SendComponentMove(networkObject.classType, NUID.extractNUID(networkObject.networkID), transform.position, end, isRun ? 1 : 0))
						{
							return true;
						}
					}
				}
				
				if (needNotify)
				{
					if (networkObject != null)
                    {
						if (networkObject.IsMyCharacter())
                        {
							// Player moves are sent to the server at most every 0.5 seconds; moves
							// in between only run locally.
							if (AbstractSingleton<MainManager>.Instance.GetTime() - lastSendTime >= 0.5f)
							{
								lastSendTime = AbstractSingleton<MainManager>.Instance.GetTime();

								bool result = Network.Instance.SendPlayerMove(transform.position, end, speed);
							}
						}		
                    }
				}

				SetMoveSpeed(isRun, ref speed);
				rotateToDest = rotate;

				moveStartTime = AbstractSingleton<MainManager>.Instance.GetTime() + stopTime;

				if (UseNavMeshPath())
				{
					this.navMeshPath = calculatedNavMeshPath;
					// Replaces end with the first path corner more than 0.1 away, so MoveToBody
					// heads for that corner rather than the final target.
					cornerIndex = 0;
					NextCorner(ref end);
				}

				if (useNavMesh)
				{
					if (navMeshAgent != null)
					{
						// The agent radius is halved for the move, and EndOnlyServerPos restores
						// the full radius.
						navMeshAgent.radius = capsuleRadius * 0.5f;
						navMeshAgent.SetDestination(end);
						this.calculatedDest = navMeshAgent.destination;
						navMeshAgent.acceleration = Const.Setting.AGENT_ACCELERATION;
						navMeshAgent.speed = speed;
						navMeshAgent.angularSpeed = Const.Setting.AGENT_ANGULAR_SPEED;
						navMeshAgent.updateRotation = rotate;
						rotateToDest = false;
					}
				}

				moveStartPos = transform.position;
				MoveToBody(end);
			}
		}

		// A rejected move clears the destination, keeps velocity only for an inertia glide, and
		// still tells the logic the target.
		if (!movingValid)
		{
			setDest = false;
			if (!IsInertiaMove())
			{
				velocityLast = Vector3.zero;
			}
			moveStartTime = 0;
			if (logic != null)
			{
				logic.OnChangeDest(end);
			}
		}

		// Ends any active lunge; MoveForAttackBody passes false here so its own move does not
		// cancel itself.
		if (endConnect)
		{
			AfterEndConnect();
		}

		return movingValid;
	}

	/// <summary>
	/// Skips corners closer than 0.1 by recursing. Once the corners run out it drops the path,
	/// resets the index and returns false, leaving corner unchanged.
	/// </summary>
	private bool NextCorner(ref Vector3 corner)
	{
		if (navMeshPath != null)
		{
			if (navMeshPath.corners != null)
			{
				if (navMeshPath.corners.Length > cornerIndex)
				{
					corner = navMeshPath.corners[cornerIndex++];
					Vector3 dir = corner - transform.position;
					dir.y = 0;
					if (dir.magnitude < MIN_DISTANCE)
					{
						return NextCorner(ref corner);
					}
					return true;
				}
				navMeshPath = null;
				cornerIndex = 0;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches corners by exact equality, starting at the next unused corner, and reports the
	/// path's final corner on a match.
	/// </summary>
	public bool FindLastCorner(Vector3 corner, ref Vector3 lastCorner)
	{
		if (navMeshPath != null)
		{
			if (navMeshPath.corners != null)
			{
				int index = cornerIndex;
				while (index < navMeshPath.corners.Length)
				{
					if (navMeshPath.corners[index].Equals(corner))
					{
						lastCorner = navMeshPath.corners[navMeshPath.corners.Length - 1];
						return true;
					}
					index += 1;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The vertical part of the direction is dropped unless CheckXAndZEssenceMove finds a steep
	/// climb, so ordinary moves stay horizontal.
	/// </summary>
	private void MoveToBody(Vector3 pos)
	{
		if (rotateToDest)
		{
			LookAtPos(pos, false);
		}

		setDest = true;
		dest = pos;

		Vector3 dir = pos - transform.position;
		if (!CheckXAndZEssenceMove(ref pos))
		{
			dir.y = 0;
		}
		dir.Normalize();

		if (IsInertiaMove())
		{
			// With inertia, the body starts at full speed only when within one capsule radius of a
			// NavMesh edge; otherwise it starts from its current velocity. For speed 4, start
			// ratio 0.5 and direction (1,0,0), decelerationLast becomes (2,0,0).
			inertiaTargetSpeed = 0;
			NavMeshHit edgeHit;
			if (NavMesh.FindClosestEdge(transform.position, out edgeHit, -1))
			{
				if ((transform.position - edgeHit.position).magnitude < capsuleRadius)
				{
					inertiaTargetSpeed = moveSpeed;
					velocityLast = dir * moveSpeed;
				}
			}
			decelerationLast = inertiaStartRatio * dir * moveSpeed;
			inertiaSpeed = moveSpeed;
			inertiaChanged = true;
		}
		else
		{
			velocityLast = dir * moveSpeed;
			decelerationLast = Vector3.zero;
		}

		// Resets the stuck reference so every new move gets a full CHECK_STUCK_TIME before being
		// judged stuck.
		AfterStuckCheck();

		if (logic != null)
		{
			logic.OnChangeDest(dest);
		}
	}

	public void NotifyArrive()
	{
		if (logic != null)
		{
			logic.OnArrive();
		}
	}

	public void SetInertia(bool use, float inertiaStartRatio, float inertiaStopRatio)
	{
		useInertia = use;
		this.inertiaStartRatio = inertiaStartRatio;
		this.inertiaStopRatio = inertiaStopRatio;
		decelerationLast = Vector3.zero;
		inertiaChanged = false;
	}

	/// <summary>
	/// Inertia is ignored on ice, and also while the current stage is in auto-attack.
	/// </summary>
	private bool IsInertiaMove()
	{
		if (useInertia && (movingOnType & MOVING_ON_ICE) == 0)
		{
			if (AbstractSingleton<MainManager>.Instance.stageObject != null)
			{
				return !AbstractSingleton<MainManager>.Instance.stageObject.isAutoAttack;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns early during a cancel, while the agent is on an off-mesh link, or during an active
	/// lunge when keepConnect is set. Any move that was active always reports arrival.
	/// </summary>
	public void EndOnlyServerPos(bool notifyArrive = false, bool keepConnect = false, bool adjustHeight = false, bool keepInertia = false)
	{
		if (doCancel)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("" + name);
			return;
		}

		if (useNavMesh)
		{
			if (navMeshAgent != null)
			{
				if (navMeshAgent.isOnOffMeshLink)
				{
					if (Logger.ENABLE_LOG)
					{
						AbstractSingleton<Logger>.Instance.DE_LOG("" + name);
					}
					return;
				}
			}
		}

		if (attackStartTime > 0 && keepConnect)
		{
			if (Logger.ENABLE_LOG)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("" + name);
			}
			return;
		}

		moveStartTime = 0;
		if (setDest)
		{
			// A stop is sent only if the body is still more than 0.1 from dest, since reaching it
			// needs no correction.
			if (Vector3.Distance(dest, transform.position) > MIN_DISTANCE)
			{
				if (networkObject != null && networkObject.IsMyCharacter())
				{
					Network.Instance.SendPlayerStop(transform.position);
				}
				else if (networkObject.classType != ComponentType.NONE)
				{
					Network.Instance.SendComponentStop(networkObject.classType, NUID.extractNUID(networkObject.networkID), transform.position);
				}
			}

			notifyArrive = true;

			if (adjustHeight && isGrounded)
			{
				if (Mathf.Abs(transform.position.y - dest.y) >= MIN_DISTANCE && !useNavMesh)
				{
					if (cachedCharacterController)
					{
						cachedCharacterController.Move(new Vector3(0, dest.y - transform.position.y, 0));
					}
					else if (cachedRigidBody)
					{
						cachedRigidBody.MovePosition(new Vector3(transform.position.x, dest.y, transform.position.z));
					}
				}
			}

			setDest = false;

			if (IsInertiaMove() && !keepInertia)
			{
				// An inertia stop reverses the current velocity scaled by the stop ratio; velocity
				// (4,0,0) with ratio 2 gives (-8,0,0) and an inertiaSpeed of 4.
				decelerationLast = -inertiaStopRatio * velocityLast;
				inertiaTargetSpeed = 0;
				inertiaSpeed = velocityLast.magnitude;
				inertiaChanged = true;
			}
			else
			{
				velocityLast = Vector3.zero;
				decelerationLast = Vector3.zero;
			}

			if (useNavMesh)
			{
				if (navMeshAgent != null)
				{
					navMeshAgent.Stop();
					navMeshAgent.radius = capsuleRadius;
				}
			}
		}
		else if (!IsInertiaMove())
		{
			velocityLast = Vector3.zero;
			decelerationLast = Vector3.zero;
		}

		if (!keepConnect)
		{
			AfterEndConnect();
		}

		if (notifyArrive)
		{
			NotifyArrive();
		}
	}

	public bool CanRotate()
	{
		return canRotate;
	}

	public void SetCanRotate(bool enable)
	{
		canRotate = enable;
	}

	/// <summary>
	/// The comparison treats MIN_DISTANCE as an angle in degrees. Turns of 0.1 degree or less are
	/// ignored, and a non-immediate turn waits for ApplyRotation.
	/// </summary>
	public void LookAtPos(Vector3 pos, bool immediately = false)
	{
		if (!canRotate)
		{
			return;
		}

		Vector3 dir = pos - transform.position;
		dir.y = 0;
		if (dir.magnitude == 0)
		{
			return;
		}

		Vector3 forward = transform.forward;
		float angle = Vector3.Angle(dir, forward);
		isRotated = angle > MIN_DISTANCE;
		if (isRotated)
		{
			Quaternion rotation = Quaternion.LookRotation(dir, Vector3.up);
			rotation.z = 0;
			rotation.x = 0;
			orgRotationY = rotation.eulerAngles.y;
			if (immediately)
			{
				isRotated = false;
				transform.eulerAngles = new Vector3(0, orgRotationY, 0);
			}
		}
	}

	public void ApplyRotation()
	{
		if (isRotated)
		{
			isRotated = false;
			transform.eulerAngles = new Vector3(0, orgRotationY, 0);
		}
	}
	
	/// <summary>
	/// The lunge lasts at least 0.1 seconds. With a source it leads the target by the target's
	/// velocity over that time and moves until the gap equals attackDistance. A target 5 units away
	/// with attackDistance 1.5 over 0.5 seconds gives 3.5 units at 7 units per second, while a
	/// target 1 unit away gives -0.5, a step back.
	/// </summary>
	private void MoveForAttackBody() {

		float updateTime = Mathf.Max(MIN_DISTANCE, attackEndTime - attackStartTime);
		Vector3 dest = Vector3.zero;

		float moveSpeedForAttack = HORIZONTAL_INIT_SPEED;
		float moveDistance = attackDistance;
		if (sourceAttack) {
			Vector3 attackPos = sourceAttack.transform.position;
			MovableObject movableObject = sourceAttack.GetComponent<MovableObject>();
			if (movableObject != null)
			{
				attackPos = attackPos + movableObject.GetCurrentVelocity() * updateTime;
			}
			Vector3 v  = attackPos- transform.position;
			
			v.y = 0;
			float attackLen = v.magnitude;
			
			// The lunge is abandoned when the target is already farther than a set knockback
			// distance.
			if (distanceForKnockback > MIN_DISTANCE  &&  distanceForKnockback < attackLen)
            {
				AfterEndConnect();
				return;
			}

			moveDistance = attackLen - attackDistance;
			
			v.Normalize();
			
			dest = transform.position + v * moveDistance;
			moveSpeedForAttack = Mathf.Abs(moveDistance)/updateTime;
		} else {
			// Without a source, the sign of attackSpeed picks a forward or backward step of
			// attackDistance at its absolute speed.
			if (attackSpeed >= 0) {
				dest = transform.position + attackDistance *transform.forward;
				moveSpeedForAttack = attackSpeed;
			} else {
				dest = transform.position - attackDistance *transform.forward;
				moveSpeedForAttack = -attackSpeed;
			}
			dest.y =transform.position.y;
			attackSpeed = moveSpeedForAttack;
		}
		
		bool moveResult = false;
		if (navMeshAgent != null)
		{
			NavMeshHit hit;
			// A NavMesh hit clips the lunge at that point, keeping the target height.
			if (NavMesh.Raycast(transform.position, dest, out hit, navMeshAgent.walkableMask))
			{
				Vector3 hitPos = hit.position;
				hitPos.y = dest.y;
				moveResult = MoveTo(hitPos, true, false, moveSpeedForAttack, true, 0, false);
			}
			else
			{
				moveResult = MoveTo(dest, true, false, moveSpeedForAttack, true, 0, false);
			}
		}
		else
		{
			moveResult = MoveTo(dest, true, false, moveSpeedForAttack, true, 0, false);
		}

		if (!moveResult) {
			AfterEndConnect();
		}
	}

	/// <summary>
	/// Any previous lunge is cleared first, and a distance of zero or less leaves it cleared. When
	/// a second, different source arrives, the body faces between both and lunges straight ahead
	/// without tracking.
	/// </summary>
	public void ChangeAttackInfo(float delay, float duration, float speed, float distance, GameObject source = null, AnimationCurve attackCurve = null, float distanceForKnockback = 0) {
		
		AfterEndConnect();

		if (distance > 0)
		{
			if (sourceAttack != null && source != null && sourceAttack != source)
			{
				Vector3 toPrev = sourceAttack.transform.position - transform.position;
				Vector3 toNew = source.transform.position - transform.position;
				Vector3 forward = toPrev + toNew;
				forward.Normalize();
				transform.forward = forward;
				sourceAttack = null;
			}
			else
			{
				sourceAttack = source;
			}

			attackDistance = distance;
			this.distanceForKnockback = distanceForKnockback;
			attackProgress = 0;
			attackSpeed = speed;

			attackStartTime = AbstractSingleton<MainManager>.Instance.GetTime() + delay;
			attackEndTime = AbstractSingleton<MainManager>.Instance.GetTime() + delay + duration;
			this.attackCurve = attackCurve;

			// Delays above 0.1 seconds run the lunge later through Invoke; shorter ones run it
			// now.
			if (delay > MIN_DISTANCE)
			{
				Invoke(MOVE_FOR_ATTACK_BODY, delay);
			}
			else
			{
				MoveForAttackBody();
			}
		}
	}

	/// <summary>
	/// Does nothing unless a lunge is active; otherwise it clears all attack state, cancels the
	/// pending Invoke and tells the logic.
	/// </summary>
	public void AfterEndConnect() {
		if (attackStartTime > 0)
		{
			sourceAttack = null;
			attackDistance = 0;
			attackSpeed = 0;
			attackStartTime = 0;
			attackEndTime = 0;
			attackProgress = 0;
			externalVelocity = Vector3.zero;
			attackCurve = null;
			CancelInvoke (MOVE_FOR_ATTACK_BODY);

			if (logic != null)
			{
				logic.OnEndConnect();
			}
		}
	}

	/// <summary>
	/// Re-enabling reruns SetInitInfo so cached components and sizes are refreshed.
	/// </summary>
	public void Enable(bool enable) {
		enabled = enable;
		if (navMeshAgent != null) {
			if (useNavMesh) {
				navMeshAgent.enabled = enable;
			}
		}

		if (enabled)
		{
			SetInitInfo ();
		}
	}

	/// <summary>
	/// genNavMesh also gates OnChangeStage, so disabling here keeps later stage changes from
	/// setting up the agent again.
	/// </summary>
	public void EnableNavMesh(bool enable) {
		if (navMeshAgent != null) {
			navMeshAgent.enabled = enable;
		}
		useNavMesh = enable;
		genNavMesh = enable;
	}

	/// <summary>
	/// Only a personal agent is destroyed; the stage's shared agent is left for other objects.
	/// </summary>
	void OnDestroy()
	{
		if (navMeshAgent != null)
		{
			if (navMeshType != NavMeshType.AGENT_BY_MAINMANAGER)
			{
				Destroy(navMeshAgent);
				navMeshAgent = null;
			}
		}
	}

	/// <summary>
	/// Results of CheckPositionOnNavMesh: clear path, edge-adjusted target, or blocked.
	/// </summary>
	private enum CheckPositionType
	{
		NONE = 0,
		FIND_EDGE = 1,
		CAN_NOT_GO = 2,
	}
}
