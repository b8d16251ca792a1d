/*
 * Plays a pop-up effect as a chain of NGUI tweens linked by Invoke: a grow from half size, an
 * overshoot to 1.3 times, an 80-unit rise, then a fade. Play restarts the chain, and OnComplete
 * either destroys the object or parks it off screen for reuse.
 */
using UnityEngine;

public class InGame2DEffect : MonoBehaviour {
    private const float END_SCALE = 1.3f;
    private const float START_SCALE = 0.5f;
    private const string START_MOVING = "StartMoving";
    private const string START_ALPHA = "StartAlpha";

    /// <summary>
    /// When true the object is destroyed after the fade; when false it is parked by
    /// SetEnable(false) and can play again.
    /// </summary>
    public bool destroyAfterUse;

    private TweenAlpha _tweenAlpha;
    private TweenScale _tweenScale;
    private TweenPosition _tweenPos;

    /// <summary>
    /// Each step overwrites this with the delay before the next step, so a value set from outside
    /// does not change the timing.
    /// </summary>
    public float waitTime = 0;

    private float _originScale = 1.0f;

    private void Awake()
    {
        // The tweens are created up front but disabled, so nothing animates before Play.
        _tweenScale = gameObject.AddComponent<TweenScale>();
        _tweenScale.enabled = false;
        _tweenPos = gameObject.AddComponent<TweenPosition>();
        _tweenPos.enabled = false;
        _tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        _tweenAlpha.enabled = false;
    }

    public void Play()
    {
        if (!destroyAfterUse)
        {
            SetEnable(false);
        }

        if (null != _tweenAlpha)
        {
            _tweenAlpha.alpha = 0f;
            _tweenAlpha.enabled = false;
        }
        
        if(null != _tweenPos)
        {
            _tweenPos.enabled = false;
        }

        SetFirstScaling();
    }

    public void SetEnable(bool on)
    {
        // Only hiding does anything, by moving the object to a fixed far local position; true
        // leaves it in place.
        if(!on)
        {
            transform.localPosition = new Vector3(2000f, 100f, 100f);
        }
    }

    private void SetFirstScaling()
    {
        if (null == _tweenScale)
        {
            _tweenScale = gameObject.AddComponent<TweenScale>();
        }
        else
        {
            _tweenScale.enabled = true;
        }

        _tweenScale.scale = new Vector3(_originScale * START_SCALE, _originScale * START_SCALE, _originScale * START_SCALE);
        _tweenScale.from = new Vector3(_originScale * START_SCALE, _originScale * START_SCALE, _originScale * START_SCALE);
        _tweenScale.to = new Vector3(_originScale, _originScale, _originScale);
        _tweenScale.duration = 0.5f;
        _tweenScale.Reset();

        _tweenScale.Play();

        // Timeline: grow at 0 s, overshoot at 0.4 s cutting the 0.5 s grow short, rise at 0.6 s,
        // fade queued at 0.9 s with a 0.3 s delay, ending near 1.5 s.
        waitTime = 0.4f;

        // Cancelling pending steps lets Play be called again mid-chain without two chains
        // interleaving.
        CancelInvoke("SetSecondScaling");
        CancelInvoke("StartMoving");
        CancelInvoke("StartAlpha");

        Invoke("SetSecondScaling", waitTime);
    }

    private void SetSecondScaling()
    {
        // Starting from the current scale avoids a jump, because the first tween is still running
        // when this fires.
        _tweenScale.from = _tweenScale.scale;
        _tweenScale.to = new Vector3(_originScale * END_SCALE, _originScale * END_SCALE, _originScale * END_SCALE);
        _tweenScale.duration = 0.2f;

        _tweenScale.Reset();

        _tweenScale.Play();

        waitTime = 0.2f;

        Invoke("StartMoving", waitTime);
    }

    private void StartMoving()
    {
        if (null == _tweenPos)
        {
            _tweenPos = gameObject.AddComponent<TweenPosition>();
        }
        else
        {
            _tweenPos.enabled = true;
        }

        _tweenPos.from = transform.localPosition;
        _tweenPos.to = new Vector3(transform.localPosition.x, transform.localPosition.y + 80f, transform.localPosition.z);

        _tweenPos.method = UITweener.Method.EaseOut;
        _tweenPos.duration = 0.5f;
        _tweenPos.Reset();
        _tweenPos.Play();

        waitTime = 0.3f;

        Invoke("StartAlpha", waitTime);
    }

    private void StartAlpha()
    {
        if (null == _tweenAlpha)
        {
            _tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        }
        else
        {
            _tweenAlpha.enabled = true;
        }

        _tweenAlpha.from = 1f;
        _tweenAlpha.to = 0f;
        _tweenAlpha.delay = 0.3f;
        _tweenAlpha.duration = 0.3f;
        // The tween calls OnComplete by name on this object when the fade ends.
        _tweenAlpha.eventReceiver = gameObject;
        _tweenAlpha.callWhenFinished = "OnComplete";
        _tweenAlpha.Reset();

        _tweenAlpha.Play();
    }

    private void OnComplete()
    {
        if (destroyAfterUse)
        {
            DestroyObject(gameObject);
        }
        else
        {
            SetEnable(false);
        }
    }

} // end class
