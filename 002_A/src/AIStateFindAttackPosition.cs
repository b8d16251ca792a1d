/*
 * Decides whether an AI unit shares its attack angle around a target with an allied neighbour, and
 * if so moves it to its own slot on a fan around that target. IsInFan is static so that
 * transitions can run the same test without angle data, and Do runs it with angles to pick the new
 * spot. Angles are yaws in degrees about the target. Slots are spaced fanRad apart and centred on
 * the middle neighbour once the angles are sorted.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AIStateFindAttackPosition : AIState
{
	private ComponentType compType;
	private float enemyCheckDistance;
	private float fanRad;
	private float minDist;

	public AIStateFindAttackPosition(AbstractLogic parent, string aniName, ComponentType compType, float enemyCheckDistance, float fanRad, float minDist) : base(parent, aniName)
	{
		this.compType = compType;
		this.enemyCheckDistance = enemyCheckDistance;
		this.fanRad = fanRad;
		this.minDist = minDist;
	}

	public struct _SAngles {
		public float angle;
		public int index;

		public _SAngles(float angle, int index) {
			this.angle = angle;
			this.index = index;
		}
	}

	/// <summary>
	/// Returns true only when the target exists and 2 to halfIndex neighbours are found. One of
	/// them, not the caller, must also be closer than minDist on the ground plane and lie within
	/// the sector's cosine of the caller's direction from the target. The loop keeps going after a
	/// hit so that angles and originalIndex are filled for every neighbour.
	/// </summary>
	public static bool IsInFan(AbstractLogic curLogic, ComponentType compType, float enemyCheckDistance, float fanRad, float minDist, bool evaluateAngles, out _SAngles[] angles, out int originalIndex) {
		angles = null;
		originalIndex = int.MaxValue;

		AbstractLogic target = (AbstractLogic) curLogic.GetPublicVariable(StringManager.TARGET_VAR_NAME);
		if(target) {
			List<NetworkObject> neighbors = Network.Instance.GetNearObjects(target.GetTransform().position, enemyCheckDistance, compType, curLogic.IsTaming());
			// Caps how many units the fan can hold, e.g. fanRad 0.5 gives floor(6.283) = 6.
			int halfIndex = Mathf.FloorToInt((float) Math.PI / fanRad);
			if(neighbors != null) {
				if(1 < neighbors.Count) {
					if(neighbors.Count <= halfIndex) {
						// For fanRad 0.5 this is cos(1.571), about 0, so the sector spans roughly
						// 90 degrees either side.
						float sectorMinDot = Mathf.Cos(((float) Math.PI) * fanRad);
						bool ret = false;
						if(evaluateAngles) {
							angles = new _SAngles[neighbors.Count];
						}
						Vector3 dirToTarget = (curLogic.GetTransform().position - target.GetTransform().position);
						dirToTarget.y = 0;
						dirToTarget.Normalize();
						for(int i = 0 ; i < neighbors.Count ; i++) {
							NetworkObject n = neighbors[i];
							Vector3 inverseDirection = n.GetTransform().position - target.GetTransform().position;
							inverseDirection.y = 0;
							inverseDirection.Normalize();
							// Yaw in degrees, from 0 to 360, of this neighbour as seen from the
							// target.
							float angle = Quaternion.LookRotation(inverseDirection).eulerAngles.y;
							if(evaluateAngles) {
								angles[i] = new _SAngles(angle, i);
							}
							if(n.GetLogic() == curLogic) {
								originalIndex = i;
							} else if(!ret) {
								Vector3 dist = n.GetTransform().position - curLogic.GetTransform().position;
								dist.y = 0;
								float magnitude = dist.magnitude;
								if(magnitude < minDist) {
									float dot = Vector3.Dot(dirToTarget, inverseDirection);
									if(dot < sectorMinDot) {
										// A close neighbour outside the sector is skipped, but
										// later neighbours are still checked.
										continue;
									}
									ret = true;
								}
							}
						}
						return ret;
					}
				}
			}
		}
		return false;
	}

	public override void Do()
	{
		AbstractLogic target = (AbstractLogic) GetParent().GetPublicVariable(StringManager.TARGET_VAR_NAME);
		if(target) {
			_SAngles[] angles = null;
			int originalIndex = int.MaxValue;
			bool isInFan = IsInFan(GetParent(), compType, enemyCheckDistance, fanRad, minDist, true, out angles, out originalIndex);
			if(isInFan) {
				// When the caller is not among the neighbours, originalIndex stays int.MaxValue
				// and the message is logged instead.
				if(originalIndex <= angles.Length) {
					// Sorting is by yaw, and index keeps each entry's place in the neighbour list
					// so the caller can be found again.
					Array.Sort<_SAngles>(angles, (a, b) => a.angle.CompareTo(b.angle));
					Vector3 dTarget = GetParent().GetTransform().position - target.GetTransform().position;
					dTarget.y = 0;
					float distance = dTarget.magnitude;
					int centerIndex = (angles.Length / 2);
					for(int i = 0 ; i < angles.Length ; i++) {
						_SAngles a = angles[i];
						if(a.index == originalIndex) {
							// For example, with 5 entries the centre is 2, and a caller sorted to
							// position 4 gets adjust 2. With fanRad 0.5 its yaw becomes centre +
							// 57.3 degrees.
							int adjust = i - centerIndex;
							float sign = angles[centerIndex].angle + (adjust * fanRad * Mathf.Rad2Deg);
							// Keeps the caller's current ground distance from the target and only
							// changes the bearing.
							Vector3 newPosition = target.GetTransform().position + (Quaternion.Euler(new Vector3(0, sign, 0)) * Vector3.forward * distance);
							GetParent().CheckAndSetTargetPosition(newPosition, true, 0, false);
							return;
						}
					}
				} else {
					Logger.Instance.DE_LOG(StringManager.AI_FAN_CENTER_NOT_FOUND_OR_NO_ACTION_FOUND);
				}
			}
		}
	}
}
