using UnityEngine;

/// <summary>
/// The frame step of a move (arrival, corners, stuck check, the body's velocity) and the members the
/// logics and AI states call on the mover, under the names they use.
/// </summary>
public partial class MovableObject : MonoBehaviour {
	// A follower runs at its run speed times RUN_RATE; a chaser picks a new spot at most every
	// SPEED_TO_NEXT_POSITION seconds, and two spots closer than STOP_AMOUNT (squared) are the same.
	public const float RUN_RATE = 1.5f;
	public const float SPEED_TO_NEXT_POSITION = 0.5f;
	public const float STOP_AMOUNT = MIN_DISTANCE_SQR;

	// Arguments of SetMove and SetJump.
	public const int MOVE_TYPE_STOP = 0;
	public const int MOVE_TYPE_TRACE = 1;
	public const int MOVE_TYPE_CLIENT_STOP = 2;
	public const float DEFAULT_MOVE_DURATION = 0f;
	public const float SPEED_SAME = 0f;
	public const float UNSPECIFIED_DESTINATION_POSITION = 0f;
	public const bool ADJUST_COLLIDER_DEFAULT = false;
	public const bool DONT_NEED_ANIM = false;
	public const bool COLLIDER_USE_FORCE = true;

	private bool canNotMove = false;

	public Transform cachedTransform { get { return transform; } }

	/// <summary>
	/// One step of the body: a cancel glides to its spot, a move walks to its destination (corner
	/// by corner on a path) and ends there, and the body takes its velocity.
	/// </summary>
	private void UpdateThis(float dt)
	{
		if (doCancel)
		{
			if (Vector3.Distance(dest, transform.position) <= Mathf.Max(MIN_DISTANCE, velocityLast.magnitude * dt))
			{
				transform.position = dest;
				BodyScriptCancerTouch();
			}
			else
			{
				transform.position += velocityLast * dt;
			}
			return;
		}

		ApplyRotation();

		if (setDest)
		{
			// A delayed move (stopTime) waits until its start time.
			if (AbstractSingleton<MainManager>.Instance.GetTime() < moveStartTime)
			{
				UpdateBody(Vector3.zero, Physics.gravity, dt);
				return;
			}

			Vector3 toDest = dest - transform.position;
			toDest.y = 0;
			remainingDistance = toDest.magnitude;
			if (remainingDistance <= Mathf.Max(MIN_DISTANCE, moveSpeed * dt))
			{
				Vector3 corner = dest;
				if (NextCorner(ref corner))
				{
					MoveToBody(corner);
				}
				else
				{
					transform.position = new Vector3(dest.x, transform.position.y, dest.z);
					EndOnlyServerPos(true);
					return;
				}
			}
			else if (CheckStuck())
			{
				EndOnlyServerPos(true);
				return;
			}
		}

		if (IsInertiaMove() && inertiaChanged)
		{
			// The deceleration term eases the velocity toward its target speed.
			velocityLast += decelerationLast * dt;
			if (!setDest && Vector3.Dot(velocityLast, decelerationLast) > 0)
			{
				velocityLast = Vector3.zero;
				decelerationLast = Vector3.zero;
				inertiaChanged = false;
			}
		}

		Vector3 velocity = canNotMove ? Vector3.zero : velocityLast;
		if ((movingOnType & MOVING_ON_SLOW) != 0)
		{
			velocity *= movingOnSlowRatio;
		}
		if (useNavMesh && navMeshAgent != null)
		{
			// An own agent does not move the body (updatePosition is off): the body is placed by Warp.
			if (velocity != Vector3.zero)
			{
				navMeshAgent.Warp(transform.position + velocity * dt);
			}
			return;
		}
		UpdateBody(velocity, Physics.gravity, dt);
	}

	/// <summary>
	/// The body walks its path corners itself when it borrows the stage's agent; an own agent plans
	/// the path.
	/// </summary>
	private bool UseNavMeshPath()
	{
		return !useNavMesh && navMeshAgent != null;
	}

	/// <summary>
	/// The lowest and highest corners of an object's bounds (its colliders, else its renderers),
	/// relative to the object; an object with neither gives two zero points.
	/// </summary>
	public static void GetColliderColliderOrgPosAndColliderDestPos(GameObject obj, out Vector3 org, out Vector3 dest, bool includeChildren = true)
	{
		org = Vector3.zero;
		dest = Vector3.zero;
		bool found = false;
		Bounds total = new Bounds(obj.transform.position, Vector3.zero);
		Collider[] colliders = includeChildren ? obj.GetComponentsInChildren<Collider>() : obj.GetComponents<Collider>();
		foreach (Collider c in colliders)
		{
			Encapsulate(ref total, c.bounds, ref found);
		}
		if (!found)
		{
			Renderer[] renderers = includeChildren ? obj.GetComponentsInChildren<Renderer>() : obj.GetComponents<Renderer>();
			foreach (Renderer r in renderers)
			{
				Encapsulate(ref total, r.bounds, ref found);
			}
		}
		if (found)
		{
			org = total.center - total.extents - obj.transform.position;
			dest = total.center + total.extents - obj.transform.position;
		}
	}

	private static void Encapsulate(ref Bounds total, Bounds b, ref bool found)
	{
		Vector3 min = b.center - b.extents;
		Vector3 max = b.center + b.extents;
		if (found)
		{
			Vector3 tmin = total.center - total.extents;
			Vector3 tmax = total.center + total.extents;
			min = new Vector3(Mathf.Min(min.x, tmin.x), Mathf.Min(min.y, tmin.y), Mathf.Min(min.z, tmin.z));
			max = new Vector3(Mathf.Max(max.x, tmax.x), Mathf.Max(max.y, tmax.y), Mathf.Max(max.z, tmax.z));
		}
		total = new Bounds((min + max) * 0.5f, max - min);
		found = true;
	}

	// The bounds under the names their callers use.
	public static void GetBounds(GameObject obj, out Vector3 min, out Vector3 max, bool includeChildren = true) { GetColliderColliderOrgPosAndColliderDestPos(obj, out min, out max, includeChildren); }
	public static void GetMinMax(GameObject obj, out Vector3 min, out Vector3 max, bool includeChildren = true) { GetColliderColliderOrgPosAndColliderDestPos(obj, out min, out max, includeChildren); }
	public static void GetMinAndMaxPoint(GameObject obj, out Vector3 min, out Vector3 max) { GetColliderColliderOrgPosAndColliderDestPos(obj, out min, out max, true); }
	public static void GetComponentInChildrenGOBounds(GameObject obj, out Vector3 min, out Vector3 max, bool includeChildren = true) { GetColliderColliderOrgPosAndColliderDestPos(obj, out min, out max, includeChildren); }

	// A nav mesh path under the names its callers use.
	public static bool SearchPath(ref Vector3 start, ref Vector3 end, ref NavMeshPath path) { return CalcPath(ref start, ref end, ref path, NavMesh.AllAreas, false); }
	public static bool CalculateNavigationPath(ref Vector3 start, ref Vector3 end, ref NavMeshPath path, int areaMask, bool allowPartial) { return CalcPath(ref start, ref end, ref path, areaMask, allowPartial); }

	/// <summary>
	/// The ground height under a point (HeightCheck); the point's own height when no ground is
	/// found.
	/// </summary>
	public static bool GetPosOnTheFieldY(Vector3 pos, out float y, bool forceGround = false) { return HeightCheck(pos, out y, forceGround); }
	public static bool GetGroundHeight(Vector3 pos, out float y, bool forceGround = false) { return HeightCheck(pos, out y, forceGround); }

	/// <summary>
	/// A reachable point within maxDistance of pos: the end of the path there, pulled back by
	/// maxDistance; found tells whether there is a path at all.
	/// </summary>
	public Vector3 GetPosOnMap(Vector3 pos, float maxDistance, out bool found, bool allowPartial = false)
	{
		return AdjustMaxDistancePosForLastStopPosition(pos, maxDistance, out found, allowPartial);
	}

	public Vector3 GetProperDestination(Vector3 pos, float maxDistance, out bool found, bool allowPartial = false)
	{
		return AdjustMaxDistancePosForLastStopPosition(pos, maxDistance, out found, allowPartial);
	}

	/// <summary>
	/// Whether a path leads to pos (it is kept in path).
	/// </summary>
	public bool SetDestinationTarget(Vector3 pos, ref NavMeshPath path, bool allowPartial = false)
	{
		Vector3 start = transform.position;
		return CalcPath(ref start, ref pos, ref path, navMeshAgent != null ? navMeshAgent.walkableMask : NavMesh.AllAreas, allowPartial);
	}

	/// <summary>
	/// Walks to pos; run tells the run speed from the walk speed.
	/// </summary>
	public bool SetDestination(Vector3 pos, bool run = true)
	{
		return MoveTo(pos, run);
	}

	public bool FollowTarget(Vector3 pos, bool run = true)
	{
		return MoveTo(pos, run);
	}

	/// <summary>
	/// Moves one step in the asked directions, relative to the way the body faces.
	/// </summary>
	public bool ApplyMove(bool forward, bool backward, bool left, bool right)
	{
		Vector3 dir = Vector3.zero;
		if (forward) dir += transform.forward;
		if (backward) dir -= transform.forward;
		if (left) dir -= transform.right;
		if (right) dir += transform.right;
		if (dir == Vector3.zero)
		{
			return false;
		}
		return MoveTo(transform.position + dir.normalized, false);
	}

	/// <summary>
	/// Ends the move where the body stands; keepConnect keeps an attack move going.
	/// </summary>
	public void MoveStop(bool notifyArrive = true, bool keepConnect = false)
	{
		EndOnlyServerPos(notifyArrive, keepConnect);
	}

	/// <summary>
	/// Ends the move; immediately drops any inertia at once.
	/// </summary>
	public void Stop(bool notifyArrive, bool immediately, bool adjustHeight, bool keepInertia)
	{
		EndOnlyServerPos(notifyArrive, false, adjustHeight, keepInertia);
		if (immediately)
		{
			velocityLast = Vector3.zero;
			decelerationLast = Vector3.zero;
		}
	}

	public void ClearVelocity()
	{
		velocityLast = Vector3.zero;
		decelerationLast = Vector3.zero;
		externalVelocity = Vector3.zero;
		gravityVelocity = Vector3.zero;
	}

	public float GetSpeed() { return GetMoveSpeed(); }
	public float GetObjectHeight() { return GetNowHeight(); }
	public float GetObjectRadius() { return GetNowRadius(); }
	public void Initialize() { SetInitInfo(); }

	/// <summary>
	/// Whether the body may move now.
	/// </summary>
	public bool GetMove() { return !canNotMove && enabled; }

	/// <summary>
	/// Locks or frees the body's move; a lock stops a move in progress.
	/// </summary>
	public void SetCanNotMove(bool on, bool isRoot = false, bool stopNow = true, bool notifyArrive = false)
	{
		canNotMove = on;
		if (on && stopNow && setDest)
		{
			EndOnlyServerPos(notifyArrive);
		}
	}

	public void SetMovableMode(bool movable) { SetCanNotMove(!movable); }

	/// <summary>
	/// A jump or attack move: a traced one runs ChangeAttackInfo (toward target when given, else
	/// along the facing), a stop ends the one in progress.
	/// </summary>
	public void SetJump(int moveType, float duration, float speed, float distance, GameObject target, AnimationCurve curve, bool adjustCollider)
	{
		if (moveType == MOVE_TYPE_TRACE)
		{
			ChangeAttackInfo(0f, duration, speed, distance, target, curve);
		}
		else
		{
			AfterEndConnect();
		}
	}

	public void SetJumpMove(float delay, float duration, float speed, float distance, GameObject source, AnimationCurve curve, float distanceForKnockback)
	{
		ChangeAttackInfo(delay, duration, speed, distance, source, curve, distanceForKnockback);
	}

	/// <summary>
	/// A move sent by the network: a stop ends the move; a client stop glides to pos and stops
	/// there.
	/// </summary>
	public bool SetMove(int moveType, GameObject target, float duration, float speed = SPEED_SAME, Vector3 pos = default(Vector3), bool needAnim = true, bool colliderUseForce = false)
	{
		if (moveType == MOVE_TYPE_CLIENT_STOP)
		{
			return MoveTo(pos, true, true, speed, false);
		}
		EndOnlyServerPos(false);
		return true;
	}

	/// <summary>
	/// Puts the body at pos at once and ends any move.
	/// </summary>
	public bool SetTeleport2Pos(Vector3 pos, bool teleportable = true, bool toTarget = false, float speed = 0f, bool backOff = false, float delay = 0f, bool blink = false)
	{
		EndOnlyServerPos(false);
		if (useNavMesh && navMeshAgent != null)
		{
			navMeshAgent.Warp(pos);
		}
		transform.position = pos;
		return true;
	}

	public void SetRotateTarget(Vector3 pos, bool useRotateSpeed)
	{
		LookAtPos(pos, !useRotateSpeed);
	}

	/// <summary>
	/// The point the body would reach going to pos: blocked says whether the nav mesh stops it
	/// before.
	/// </summary>
	public Vector3 GetCollidePosition(Vector3 pos, bool onNavMesh, out bool blocked)
	{
		NavMeshHit hit;
		blocked = NavMesh.Raycast(transform.position, pos, out hit, navMeshAgent != null ? navMeshAgent.walkableMask : NavMesh.AllAreas);
		return blocked ? hit.position : pos;
	}

	// The kind of object a class id names, as the logics compare it.
	public enum State
	{
		Monster = ComponentType.MONSTER,
	}

	/// <summary>
	/// The body is told where it will pop up next (the new owner's place): it goes there.
	/// </summary>
	public void ChangeInfoStatusToWillPop(Vector3 pos)
	{
		MoveTo(pos, true);
	}

	/// <summary>
	/// The point this frame's move heads for (the touch pad's direction or the first target):
	/// the body turns to it; removing it stops the turn where the body faces now.
	/// </summary>
	public void FrameRecordMoveMoment(Vector3 pos, bool byInput)
	{
		hasFrameMoveMoment = true;
		LookAtPos(pos, !byInput);
	}

	public void FrameRemoveMoveMoment()
	{
		if (hasFrameMoveMoment)
		{
			hasFrameMoveMoment = false;
			LookAtPos(transform.position + transform.forward, true);
		}
	}

	private bool hasFrameMoveMoment;

	/// <summary>
	/// A dead body no longer blocks the others: its collider only triggers and it leaves the
	/// nav mesh's avoidance.
	/// </summary>
	public void EnableMove_DeadRange(bool x, bool y, bool z, bool avoidance)
	{
		if (cachedCapsuleCollider != null)
		{
			cachedCapsuleCollider.isTrigger = true;
		}
		if (avoidance && navMeshAgent != null && useNavMesh)
		{
			navMeshAgent.enabled = false;
		}
	}

	/// <summary>
	/// Slides to pos so that it arrives after duration seconds (the speed is the distance over
	/// the time).
	/// </summary>
	public bool MoveToPosition(Vector3 pos, float duration, bool rotate)
	{
		float speed = duration > 0f ? Vector3.Distance(transform.position, pos) / duration : 0f;
		return MoveTo(pos, true, rotate, speed);
	}

	public static void GetColliderMinMax(GameObject obj, out Vector3 min, out Vector3 max, bool includeChildren)
	{
		GetColliderColliderOrgPosAndColliderDestPos(obj, out min, out max, includeChildren);
	}

	/// <summary>
	/// Shows or hides an object; a shown one walks on the nav mesh only when asked.
	/// </summary>
	public static void SetActive(GameObject obj, bool active, bool useNavMesh)
	{
		obj.SetActive(active);
		MovableObject movable = obj.GetComponent<MovableObject>();
		if (movable != null)
		{
			movable.EnableNavMesh(active && useNavMesh);
		}
	}

	/// <summary>
	/// A new body may bring another collider: its radius and height are read again.
	/// </summary>
	public void OnAppearanceChanged()
	{
		cachedCapsuleCollider = GetComponent<CapsuleCollider>();
		cachedCharacterController = cachedRigidBody == null ? GetComponent<CharacterController>() : null;
		if (cachedCapsuleCollider)
		{
			capsuleRadius = cachedCapsuleCollider.radius;
			capsuleHeight = cachedCapsuleCollider.height;
		}
		else if (cachedCharacterController)
		{
			capsuleRadius = cachedCharacterController.radius;
			capsuleHeight = cachedCharacterController.height;
		}
	}

	/// <summary>
	/// An active object's mover made ready after its body changed: it walks on the nav mesh only
	/// when asked (a body shown for the lobby only changes nothing of the mover).
	/// </summary>
	public static void ApplyActive(GameObject obj, bool lobbyOnly, bool useNavMesh)
	{
		MovableObject movable = obj.GetComponent<MovableObject>();
		if (movable != null)
		{
			movable.EnableNavMesh(useNavMesh);
		}
	}
}
