/*
 * Drives a character's per-update logic and its reactions to trigger volumes: off-link crossings,
 * ice slides and slow footstep zones. Trigger enter and exit record the off-link being touched
 * (enteredOffLink and its destination) and a re-entry time. TempCheckOffLinkForward decides
 * whether the character is heading across that link before UpdateTriggerAndTarget is called.
 * UpdateLogic consumes handledOffLink each update, pausing input briefly after a portal, then
 * clears it.
 */
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour {
	#region Main Methods
	public void UpdateLogic() {
		if( Logger.ENABLE_LOG )
			AbstractSingleton<Logger>.Instance.DE_LOG("Updating logic of " + name);
		
		if( movableObject )
			movableObject.ApplyMove(
				false,
				false,
				false,
				false
			);
		
		// Any state other than NORMAL is logged as a warning, and the current position is saved as
		// resurrectionPosition before ChangeState runs.
		if( state != LogicState.NORMAL ) {
			AbstractSingleton<Logger>.Instance.LOG_WARNING(
				"Updating logic of " + name +
				"from " + state
			);
			resurrectionPosition = CharacterPosition().position;
			
			ChangeState();
		}
		
		// handle blocking state
		if( isBlocking ) {
			// The flag is cleared before the move, so a blocked move is retried only once, not on
			// every update.
			isBlocking = false;
			bool moved = TryMoveTo(blockingMovePosition, true, 0.0f, false);
		}
		
		if( handledOffLink ) {
			OffLinkObject offLink = null;
			offLink = handledOffLink.GetComponent<OffLinkObject>();
			if( offLink != null && offLink.isPortal ) {
				ControllableObject co = GetComponent<ControllableObject>();
				if( co )
					co.EnableInput(false, ControllableObject.DisableInputReason.TeleportDelay);
				// Invoke looks the method up by its name string, so renaming EnableInputAfterPoral
				// without changing this string would leave input disabled. With the 0.5f delay,
				// input stays off for half a second.
				Invoke("EnableInputAfterPoral", 0.5f);
			}
		}
		
		// handledOffLink is consumed here whether or not it was a portal, so the next update
		// starts with no handled link.
		handledOffLink = null;
	}
	
	void EnableInputAfterPoral() {
		ControllableObject co = GetComponent<ControllableObject>();
		if( co )
			co.EnableInput(true, ControllableObject.DisableInputReason.TeleportDelay);
	}
	
	protected virtual void OnTriggerEnter(Collider other) {
		// follow path logic
		if( other.CompareTag(Tags.offLink) )
		{
			// If it is OffLink,
			// Do nothing if it is a teleportation gate,
			// unless the character just landed on the teleportation gate.
			OffLinkObject offlink = other.GetComponent<OffLinkObject>();
			// A gate whose CanEnter is false is ignored entirely, so enteredOffLink is not
			// recorded for it.
			if (offlink != null && !offlink.CanEnter())
			{
				if (Logger.ENABLE_LOG)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG(
						"Nothing to do while not standing on while colliding teleportgate OffLink: " + name
					);
				}
				return;
			}
			
			enteredOffLink = other.gameObject;
			// The link is recorded before the grounded and moving checks, so
			// UpdateTriggerIfForward can still use it later after those checks return early.
			enteredOffLinkDest = stageObject.GetDest(enteredOffLink);
			
			if( !movableObject.IsGrounded() ) {
				if( Logger.ENABLE_LOG ) {
					AbstractSingleton<Logger>.Instance.DE_LOG(
						"Nothing to do while not standing on walkable ground: " + name
					);
				}
				
				return;
			}
			
			if( movableObject.IsMoving() ) {
				if( !TempCheckOffLinkForward( movableObject.GetPredictBodyDestPos( true ) ) )
				{
					if (Logger.ENABLE_LOG)
					{
						AbstractSingleton<Logger>.Instance.DE_LOG(
							"Nothing to do while the character is moving away: " + name);
					}
					
					return;
				}
			}
			
			// For a new link, shouldUpdateTrigger is true and the trigger fires. For the link
			// already handled it stays false. If the re-entry time has passed, handled state is
			// cleared so a later enter can fire. Otherwise the wait is pushed to now plus 0.3
			// seconds.
			bool shouldUpdateTrigger = !(handledOffLink == enteredOffLink);
			if (handledOffLink == enteredOffLink)
				if (offLinkReentryTime <= AbstractSingleton<MainManager>.Instance.GetTime())
				{
					handledOffLink = null;
					offLinkReentryTime = 0.0f;
					shouldUpdateTrigger = false;
				}
				else
					offLinkReentryTime = AbstractSingleton<MainManager>.Instance.GetTime() + 0.3f;
				
				if( shouldUpdateTrigger ) {
					UpdateTriggerAndTarget(other.name, true);
				}
		} else
			if( other.CompareTag(Tags.iceGround) ) {
				if( movableObject != null ) {
					if( stageObject.IsIceSlideEnabled() ) {
						if( networkObject.IsMyCharacter() ) {
							// The slide only starts when the character faces within 90 degrees of
							// the ice's forward direction (dot product > 0).
							if( Vector3.Dot(other.transform.forward, CharacterPosition().forward) > 0.0f ) {
								BoxCollider box = other as BoxCollider;
								// Slide end is the box's front face along its forward axis. For
								// example, with center z=0, size.z=4 and forward +z, slideEnd is
								// z=2. From z=-1 that is a distance of 3, and with RUN=6 the
								// duration is 0.5.
								Vector3 slideEnd = other.bounds.center + other.transform.forward * box.size.z * 0.5f;
								float distance = Vector3.Distance(slideEnd, CharacterPosition().position);
								float duration = distance / (parameter.RUN * 1.0f);
								movableObject.MoveToPosition(slideEnd, duration, true);
								bool stateChanged = SetState(LogicState.FROZEN_FOR_ACTION);
								actionObject.BindActions(ActionIndex.MOVING, ActionIndex.MOVING);
								ActionObject.SetActionResult actionResult = actionObject.SetAction(
									ActionIndex.MOVING,
									true,
									true,
									1.0f,
									true,
									1.0f,
									null,
									1.0f,
									1.0f,
									0,
									null,
									1.0f
								);
							}
						}
					}
					// Ice movement is applied whether or not a slide started, at half factor while
					// IsSlow is true.
					movableObject.MovingOnIce(true, other.transform.forward, IsSlow() ? 0.5f : 1.0f);
				}
			} else if( other.CompareTag(Tags.FootStepTrigger) ) {
				float speed = 0.0f;
				PropertyObject po = other.GetComponent<PropertyObject>();
				if( po != null )
					speed = po.speedRatio;
				
				// If speedRatio is missing it stays 0. While already slow, only zones with a ratio
				// of 1 or more are applied.
				if( IsSlow() ) {
					if( speed < 1.0f )
						return;
				}
				
				if (movableObject != null)
					movableObject.MovingOnSlow(true, speed);
			}
	}

	// Reset fields
	protected virtual void OnTriggerExit(Collider other) {
		if( other.CompareTag(Tags.offLink) ) {
			enteredOffLink = null;
			enteredOffLinkDest = null;
			if ( handledOffLink == other.gameObject ) {
				// OnTriggerEnter compares this short delay, 0.1 seconds, against the current time
				// to decide whether re-entering the same link is treated as fresh.
				offLinkReentryTime = AbstractSingleton<MainManager>.Instance.GetTime() + 0.1f;
			}
		} else
			if( other.CompareTag(Tags.iceGround) ) {
				if( movableObject != null )
					movableObject.MovingOnIce(false, Vector3.zero, 1.0f);
				if( actionObject != null )
					actionObject.BindActions(ActionIndex.MOVEMENT, ActionIndex.NONE);
			} else if( other.CompareTag(Tags.FootStepTrigger) )
				if( movableObject != null ) {
					movableObject.MovingOnSlow(false, 0.0f);
				}
	}
	#endregion
	
	public void ApplyMovingAction(int flag, bool forward) {
		// Only INPUT_UP is acted on, and only in the NORMAL state.
		if( flag != AbstractControl.INPUT_UP)
			return;
		
		if( GetCurrentState() == LogicState.NORMAL ) {
			if( actionObject != null ) {
				if( forward ) {
					if( actionObject.GetMovingAction() == ActionIndex.MOVING ) {
						actionObject.BindActions(ActionIndex.MOVING, ActionIndex.MOVING);
						ActionObject.SetActionResult actionResult = actionObject.SetAction(
							ActionIndex.MOVING,
							true,
							true,
							1.0f,
							true,
							1.0f,
							null,
							1.0f,
							1.0f,
							0,
							null,
							1.0f		
						);
					}
				}
				if( !forward ) {
					if( actionObject.GetMovingAction() != ActionIndex.LEFTSIDEMOVING ) {
						actionObject.BindActions(ActionIndex.LEFTSIDEMOVING, ActionIndex.LEFTSIDEMOVING);
						ActionObject.SetActionResult actionResult = actionObject.SetAction(
							ActionIndex.LEFTSIDEMOVING,
							true,
							true,
							1.0f,
							true,
							1.0f,
							null,
							1.0f,
							1.0f,
							0,
							null,
							1.0f
						);
					}
				}
			}
		}
	}
	
	
	
	public bool IsFastFowardMoving(Vector3 dir) {
		if( movableObject )
			return movableObject.IsFastFowardMoving(dir);
		
		return false;
	}
	
	public virtual bool IsValidState() {
		return state == LogicState.NORMAL || state == LogicState.AIMING_ROBOT_ARM;
	}
	
	bool TempCheckOffLinkForward(Vector3 clearTargetPos) {
		bool result = false;
		
		if( IsValidState() ) {
			if( null != enteredOffLink && null != enteredOffLinkDest ) {
				if( null == handledOffLink ) {
					// An exact match between the predicted destination and the link's destination
					// counts as forward at once.
					result = (clearTargetPos == enteredOffLinkDest.transform.position);
					if( !result ) {
						Vector3 v = Vector3.zero;
						float threshold = 0.0f;

						if( networkObject.IsMyCharacter() && inGameUIControl.GetPressDownTouchPadDirectionOnWorld(out v) ) {
						}
						else {
							NavMeshAgent ma = movableObject.GetAgent();
							if( null != ma ) {
								// While the agent is moving, the answer comes from the path: true
								// only if the link position appears among the corners and the
								// destination appears after it, otherwise false.
								if( ma.velocity.sqrMagnitude > 0.002f ) {
									if( null != ma.path ) {
										int offLinkCornerIndex = -1;
										int i = 0;
										while( i < ma.path.corners.Length ) {
											if( ma.path.corners[i].Equals(enteredOffLink.transform.position) ) {
												offLinkCornerIndex = i;
											}
											else if( 0 <= offLinkCornerIndex ) {
												if( ma.path.corners[i].Equals(enteredOffLinkDest.transform.position) ) {
													return true;
												}
											}
											i += 1;
										}
									}
									
									return false;
								}
							}
							
							// Without touch input and with the agent idle, the direction used is
							// from the character toward the target.
							v = clearTargetPos - CharacterPosition().position;
							threshold = 0.0f;
						}
						v.y = 0.0f;
						v.Normalize();
						
						OffLinkObject offLinkObject = enteredOffLink.GetComponent<OffLinkObject>();
						if (offLinkObject != null && offLinkObject.isPortal) {
							result = true;
						}
						else {
							Vector3 v2 = enteredOffLinkDest.transform.position - enteredOffLink.transform.position;
							v2.y = 0.0f;
							v2.Normalize();
							// For example, a link running +z and a flattened v of (0,0,1) give d=1
							// > 0, so the result is true. Sideways movement gives d=0, which is
							// false.
							float d = Vector3.Dot(v, v2);
							result = (d > threshold);
						}
					}
					else {
						// This branch is reached when the exact match above succeeded, and the
						// result stays true.
						AbstractSingleton<Logger>.Instance.DE_LOG("Off-link is not triggered and target position is not set");
					}
				}
			}
		}
		
		return result;
	}
	
	public void UpdateTriggerIfForward(Vector3 clearTargetPos) {
		if( TempCheckOffLinkForward( clearTargetPos ) )
			UpdateTriggerAndTarget(enteredOffLink.name, true);
	}
	
	public static bool IsVerticalInput(int flag) {
		return flag == AbstractControl.INPUT_UP || flag == AbstractControl.INPUT_DOWN;
	}
}
