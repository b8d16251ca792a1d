/*
 * Slides this object between a shown and a hidden local position with one reusable TweenPosition.
 * Awake places it at startPos. The first ChangeTo overload reports the end of a move through a
 * stored callback, even for instant moves. The second overload passes an event receiver and method
 * name straight to the tweener instead. Both record the requested state that IsShown returns.
 */
using UnityEngine;

[AddComponentMenu("UI/Misc/ToggleTweenPosition")]
public class ToggleTweenPosition : MonoBehaviour {

    public Vector3 showPos = Vector3.zero;
    public Vector3 hidePos = Vector3.zero;
    public Vector3 startPos = Vector3.zero;//Awake用的位置.
    public float duration = 0.1f;

    TweenPosition currentTweener = null;
    //-----------------------------------------------

	void Awake () {
        // Sets the position directly, with no tween.
        this.gameObject.transform.localPosition = startPos;
	}

    //======================================================
    // for client
    //------------------------------------------------------
    bool toShow = false;
    /// <summary>
    /// Cleared in EndMoving, so each stored callback fires at most once.
    /// </summary>
    CallbackHandler doneCallback = null;
    object doneCallbackArg = null;

    /// <summary>
    /// Stores the callback and argument before any move, because EndMoving reads them from fields.
    /// </summary>
    public void ChangeTo( bool toShow, CallbackHandler doneCallback, bool isQuick = false, object doneCallbackArg = null ) {
        this.doneCallbackArg = doneCallbackArg;
        this.doneCallback = doneCallback;
        this.toShow = toShow;

        // The tweener is looked up or added on first use only, then cached.
        if( null == currentTweener ) {
            currentTweener = this.gameObject.GetComponent<TweenPosition>();
            if( null == currentTweener ) {
                currentTweener = this.gameObject.AddComponent<TweenPosition>();
            }
        }

        //没动画时,直接调整到目标位子
        if( isQuick ) {
            currentTweener.Reset();
            currentTweener.position = toShow ? showPos : hidePos;
            currentTweener.enabled = false;

            // An instant move calls the callback synchronously, before ChangeTo returns.
            EndMoving();
            return;
        }
        else {
            currentTweener.Reset();
            currentTweener.enabled = false;
            // An animated move always starts from the opposite endpoint, not from the current
            // position, so a move interrupted halfway jumps back before sliding.
            currentTweener.position = toShow ? hidePos : showPos;
            currentTweener.from = toShow ? hidePos : showPos;
            currentTweener.to = toShow ? showPos : hidePos;
            currentTweener.duration = duration;

            // With no callback, the receiver and method name are cleared so an earlier
            // registration cannot fire.
            if( null != doneCallback ) {
                currentTweener.eventReceiver = this.gameObject;
                currentTweener.callWhenFinished = "EndMoving";
            }
            else {
                currentTweener.eventReceiver = null;
                currentTweener.callWhenFinished = string.Empty;
            }

            currentTweener.Play();
        }
    }

    void EndMoving() {
        if( null != doneCallback ) {
            // Passes the caller's argument if one was given, otherwise the boolean target state.
            doneCallback.Callback( null != doneCallbackArg ? doneCallbackArg : toShow );
        }

        this.doneCallback = null;
        this.doneCallbackArg = null;
    }

    //======================================================
    // for live2d update bg
    //------------------------------------------------------
    public void ChangeTo( bool toShow, GameObject eventReceiver = null, string callWhenFinished = "", bool isQuick = false ) {
        // This overload never touches doneCallback. An instant move here notifies nobody.
        this.toShow = toShow;

        if( null == currentTweener ) {
            currentTweener = this.gameObject.GetComponent<TweenPosition>();
            if( null == currentTweener ) {
                currentTweener = this.gameObject.AddComponent<TweenPosition>();
            }
        }

        //没动画时,直接调整到目标位子
        if( isQuick ) {
            currentTweener.Reset();
            currentTweener.position = toShow ? showPos : hidePos;
            currentTweener.enabled = false;
            return;
        }
        else {
            currentTweener.Reset();
            currentTweener.enabled = false;
            currentTweener.position = toShow ? hidePos : showPos;
            currentTweener.from = toShow ? hidePos : showPos;
            currentTweener.to = toShow ? showPos : hidePos;
            currentTweener.duration = duration;

            // The receiver and method name go to the tweener as given, and may be null or empty.
            currentTweener.eventReceiver = eventReceiver;
            currentTweener.callWhenFinished = callWhenFinished;
            currentTweener.Play();
        }
    }

    //============================================
    // 外部其他呼叫
    //--------------------------------------------
    public bool IsShown() {
        // Reports the last requested state, which is set before any move finishes.
        return this.toShow;
    }
}
