/*
 * Drives shader effects on the object's materials through coroutines timed by
 * MainManager.Instance.GetTime: an endless blink that bounces a target position between 1 and 0 at
 * an accelerating rate, a delayed reset of the action, and a hypnotic effect that feeds a circle,
 * a path coordinate and the lion position to every material. The hypnotic loop stops after
 * duration scaled units and then calls SetAbsorbEffect with false and zero values.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class AbstractLogic : MonoBehaviour
{
	//******************* Shader **********************

	protected IEnumerator ActivateBlinkFunction(BlinkSettings blinkSettings)
	{
        Activate(true);

		bool animationState = true;  // blinking case : true - appearance, false - disappearance
		float targetPosition = 1f;
		// Rate per second. For example, oneBlinkPeriod 2 gives 0.5, so the first pass from 1 to 0
		// takes 2 seconds.
		float deltaTargetPostion = 1f / blinkSettings.oneBlinkPeriod; // how much is a full value - smaller then increase speed
		// Makes the rate reach 1 after blinkDuration seconds. With period 2 and duration 5,
		// (1-0.5)/5 = 0.1 per second. A duration of zero or less uses 1.
		float blinkingSpeed = blinkSettings.blinkDuration > 0 ? (1f-deltaTargetPostion) / blinkSettings.blinkDuration : 1f; // check how much is left and devide by seconds
		float currTime = MainManager.Instance.GetTime();
		while (true) {
			float time = MainManager.Instance.GetTime();
			float deltaTime = time - currTime;
			currTime = time;
			bool targetReached = false;
			
			if (animationState) {
				//appearance
				targetPosition = Mathf.Max(0f, targetPosition-deltaTargetPostion*deltaTime);
				// The clamp in Mathf.Max makes this exact comparison with 0 reliable.
				targetReached = targetPosition == 0f;
	  		}
			else {
				//disappearance
				targetPosition = Mathf.Min(1f, targetPosition+deltaTargetPostion*deltaTime);
				targetReached = targetPosition == 1f;
			}

			// Flipping only at 0 or 1 keeps the position bouncing inside that range.
			if (targetReached)
                animationState = !animationState;
	
			// acceleration of blinking
			deltaTargetPostion = Mathf.Min(1f, deltaTargetPostion+blinkingSpeed*deltaTime);

			//change on each material
			SetMaterialTargetPosition(targetPosition);
			 
					// Speed comes from the measured deltaTime, not from this 0.05 s wait. The loop
					// has no exit, so it runs until the coroutine is stopped.
					yield return new WaitForSeconds(0.05f);
				}
	}
	
	protected IEnumerator ActivateAction()
	{
		// Integer Random.Range excludes the upper bound, so this waits 1 or 2 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));

		actionObject.SetAction(
            ActionIndex.Null
            );
	}

IEnumerator ActivateHypnoticLion(Vector3 circleCenter, Vector3 circleNormal, int duration, float changingSpeed)
    {
        Vector3 startPosition;
        Vector3 targetPosition;

        GameObject animation = GetAnimationChild();

        MovableObject.GetColliderColliderOrgPosAndColliderDestPos(this.gameObject, out startPosition, out targetPosition,
                                                                                           false);

        Vector3 innerDirection = targetPosition - startPosition;

        Renderer[] renderers = animation.GetComponentsInChildren<Renderer>();

        foreach (Renderer meshRenderer in renderers)
        {
            if (meshRenderer != null)
            {
                foreach (Material material in meshRenderer.materials)
                {
                material.SetVector(CircleCenterVariableName, new Vector4(circleCenter.x, circleCenter.y, circleCenter.z, 3.0f));

                    material.SetVector(CircleNormalVariableName, new Vector4(circleNormal.x, circleNormal.y, circleNormal.z, 0.0f));

                }
            }
        }

        float startTime = MainManager.Instance.GetTime();
        float localTime = 0f;
        while (localTime < duration)
        {
            float time = MainManager.Instance.GetTime();
            // With changingSpeed 0.5 and duration 2, the loop runs 4 seconds and z falls from 1 to
            // -1.
            localTime = (time - startTime) * changingSpeed;

            Vector4 pathCoordinate = new Vector4(innerDirection.x, innerDirection.z, 1.0f - localTime, 1.0f);

            foreach (Renderer meshRenderer in renderers)
            {
                if (meshRenderer != null)
                {
                    foreach (Material material in meshRenderer.materials)
                    {

                        material.SetVector(PathCoordinateVariableName, pathCoordinate);

                        material.SetVector(PainterPositionVariableName, new Vector4(this.LionPositionObject().position.x, this.LionPositionObject().position.y, this.LionPositionObject().position.z, 0.0f));

                    }
                }
            }

            // Updates every frame, unlike the blink.
            yield return null;
        }

        SetAbsorbEffect(false, Vector3.zero, Vector3.zero, 0f, 0);
    }
}
