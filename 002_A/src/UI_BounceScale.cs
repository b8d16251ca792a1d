/*
 * Plays a scale bounce with NGUI's TweenScale by chaining tweens. PlayTweenScaleBounce resets the
 * counter and starts from→to. Each finished tween calls TweenScaleFinished, which picks the next
 * leg. When the count is reached it returns to origin, and on the leg after that it sends
 * finishFunctionName to the notify target. Each leg's duration depends on whether it shrinks or
 * grows.
 */
using UnityEngine;

public class UI_BounceScale : MonoBehaviour {
#region EXPOSED_VARIABLE
    // 통보 받을 오브젝트. 비워두면 자기 자신에게 보낸다.
    public GameObject finishNotiTarget;
    public string finishFunctionName;

    public int count = 1;
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
    public Vector3 origin = Vector3.zero;
    public float expandTime = 0.12f;
    public float diminishTime = 0.304f;
#endregion EXPOSED_VARIABLE

    private int bounceCount;
    private Vector3 currentFrom = Vector3.zero;
    private Vector3 currentTo = Vector3.zero;
    private float duration = 0.2f;
    private TweenScale tweenComp;

#region UNITY_FUNCTION
#endregion UNITY_FUNCTION

#region INTERFACE
    public void PlayTweenScaleBounce()
    {
        bounceCount = 0;
        currentFrom = from;
        currentTo = to;
        // Only the x scale decides the direction: a shrinking leg uses diminishTime, a growing one
        // uses expandTime.
        duration = ((currentFrom.x > currentTo.x) ? diminishTime : expandTime);
        // An empty notify target falls back to this object.
        finishNotiTarget = ((finishNotiTarget == null) ? gameObject : finishNotiTarget);

        SetTweenScalingComp();
    }

    private void SetTweenScalingComp()
    {
        tweenComp = gameObject.GetComponent<TweenScale>();
        if (null == tweenComp)
        {
            tweenComp = gameObject.AddComponent<TweenScale>();
        }
        tweenComp.duration = duration;
        tweenComp.scale = currentFrom;
        tweenComp.from = currentFrom;
        tweenComp.to = currentTo;
        // The finish callback comes back to this component by name, which is what chains the legs
        // together.
        tweenComp.eventReceiver = gameObject;
        tweenComp.callWhenFinished = "TweenScaleFinished"; // 애니메이션 완료 시 호출 할 함수

        tweenComp.Reset();
        tweenComp.Play();
    }

    public void TweenScaleFinished()
    {
        bounceCount++;

        // With count = 1: from→to plays, then bounceCount 1 reaches count and to→origin plays,
        // then bounceCount 2 exceeds count and the notify message is sent.
        if (bounceCount > count)
        {
            if (finishFunctionName != null)
            {
                if(null != finishNotiTarget)
                {
                    // NGUI 에서는 SendMessage 로 해야 Mask 등의 문제가 발생하지 않는다.
                    finishNotiTarget.SendMessage(finishFunctionName);
                }
            }
            return;
        }

        if (bounceCount >= count)
        {
            currentFrom = currentTo;
            currentTo = origin;
        }
        else
        {
            // Even counts play to→from and odd counts play from→to.
            currentFrom = (((bounceCount % 2) == 0) ? to : from);
            currentTo = (((bounceCount % 2) == 0) ? from : to);
        }
        
        duration = ((currentFrom.x > currentTo.x) ? diminishTime : expandTime);

        SetTweenScalingComp();
    }
#endregion INTERFACE

#region MONO_BEHAVIOUR
    private void OnDestroy()
    {
        if (null != tweenComp)
        {
            // Removes the TweenScale this component may have added, together with this component.
            Destroy(tweenComp);
        }
    }
#endregion MONO_BEHAVIOUR
}
