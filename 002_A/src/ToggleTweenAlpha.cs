/*
 * Fades every NGUI sprite and label on this object and its children, other than those whose names
 * are excluded, between a shown and a hidden alpha. Awake applies the start alpha and gives each
 * accepted widget a disabled TweenAlpha, which it keeps in a list. ChangeTo replays all of those
 * tweens toward one endpoint. The last tween reports back through EndChangeForShow or
 * EndChangeForHide, which run the stored callback. After a fade to exactly zero, EndChangeForHide
 * also deactivates the faded objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("UI/Misc/ToggleTweenAlpha")]
public class ToggleTweenAlpha : MonoBehaviour {

    public float showAlpha = 1.0f;
    public float hideAlpha = 0.0f;
    /// <summary>
    /// Written to accepted widgets and their tweeners once, in Awake, before any fade runs.
    /// </summary>
    public float startAlpha = 1.0f;
    public float duration = 0.1f;
    public float delay;

    /// <summary>
    /// Filled only by checkExcept, so it holds exactly the widgets Awake accepted.
    /// </summary>
    private List<TweenAlpha> tweenerList = new List<TweenAlpha>();
    private string[] hideExceptNameArray;        
    private CallbackHandler onEndCallback;

    /// <summary>
    /// checkExcept runs only from Awake, so names set here take effect only if this is called
    /// before Awake runs.
    /// </summary>
    public void setExceptArray( string[] hideExceptNameArray ) {
        this.hideExceptNameArray = hideExceptNameArray;
    }

    //--------------------------------------------------------------
    //内部函数
    //--------------------------------------------------------------
	void Awake () {
        UISprite[] allSprite = gameObject.GetComponentsInChildren<UISprite>();
        UILabel[] allLabel = gameObject.GetComponentsInChildren<UILabel>();
        // The root object's own widgets are checked here as well as in the loops below.
        UISprite sp = gameObject.GetComponent<UISprite>();
        UILabel la = gameObject.GetComponent<UILabel>();

        if( null != sp ) {
            if( checkExcept( sp.gameObject ) ) {
                sp.alpha = startAlpha;
            }
        }

        if( null != la ) {
            if( checkExcept( la.gameObject ) ) {
                la.alpha = startAlpha;
            }
        }

        for( int i = 0; i < allSprite.Length; ++i ) {
            if( checkExcept( allSprite[i].gameObject ) ) {
                allSprite[i].alpha = startAlpha;
            }
        }

        for( int i = 0; i < allLabel.Length; ++i ) {
            if( checkExcept( allLabel[i].gameObject ) ) {
                allLabel[i].alpha = startAlpha;
            }
        }
	}

    /// <summary>
    /// Returns false for the fixed names below or for names in the caller's array, leaving those
    /// widgets untouched. Otherwise it prepares a tweener held at startAlpha and registers it.
    /// </summary>
    bool checkExcept( GameObject gObj ) {
        if( gObj.name == "groupInfo" ||
            gObj.name == "grpBg" ||
            gObj.name == "grpFriend" ||
            gObj.name == "Name" ||
            gObj.name == "FriendSelect" ||
            gObj.name == "btnFriendSelect" ||
            gObj.name == "lblInfo" ||
            gObj.name == "btnBigInfo" ||
            gObj.name == "RedAlert Sign" ||
            gObj.name == "BadgeSupply" ||
            gObj.name == "TooltipTrialQuest" ||
            gObj.name == "TooltipMainQuest" ||
            gObj.name == "TooltipCollabo" ||
            gObj.name == "newIcon" ||
            gObj.name == "MomentOfElegance" ||
            gObj.name == "ShopDiscount" ) {
            return false;
        }

        if( ( null != hideExceptNameArray ) && ( 0 < hideExceptNameArray.Length ) ) {
            foreach( string nonHideName in hideExceptNameArray ) {
                if( gObj.name == nonHideName ) {
                    return false;
                }
            }
        }

        // Reuses a TweenAlpha that already exists on the object and adds one only if none is
        // there.
        TweenAlpha tweener = gObj.GetComponent<TweenAlpha>();
        if( null == tweener ) {
            tweener = gObj.AddComponent<TweenAlpha>();
        }
        tweener.alpha = startAlpha;
        tweener.from = startAlpha;
        tweener.to = startAlpha;
        // Stays disabled so the widget holds startAlpha until ChangeTo plays the tween.
        tweener.enabled = false;
        tweener.duration = duration;
        tweener.delay = delay;

        tweenerList.Add( tweener );
        return true;
    }

    /// <summary>
    /// Sets alpha directly on every tweener with no animation, no callback and no change to active
    /// state.
    /// </summary>
    public void ChangeToShow( bool isShow ) {
        for( int i = 0; i < tweenerList.Count; ++i ) {
            TweenAlpha tweener = tweenerList[i];
            tweener.alpha = isShow ? showAlpha : hideAlpha;
        }
    }

    //---------------------------------------------------------
    //外部调用函数
    //---------------------------------------------------------
    public void ChangeTo( bool isShow, bool isQuick = false, CallbackHandler onEndCB = null, bool isKeepAlpha = true ) {
        //--------------
        // 显示物件
        if( isShow ) {
            gameObject.SetActive( true );
        }
        else {
            //已经是隐藏状态,不做任何处理
            if( !gameObject.activeInHierarchy ) {
                return;
            }
        }

        // Overwrites any pending callback, so a fade started while another runs reports only to
        // the newer caller.
        onEndCallback = onEndCB;

        for( int i = 0; i < tweenerList.Count; ++i ) {
            TweenAlpha tweener = tweenerList[i];
            
            // With isKeepAlpha the fade starts from the opposite endpoint. Without it, it starts
            // from the current alpha: with show 1, hide 0 and a current alpha of 0.4, a show fades
            // 0.4 to 1.
            if( isKeepAlpha ) {
                tweener.from = isShow ? hideAlpha : showAlpha;
            }
            else {
                tweener.from = tweener.alpha;
            }

            tweener.to = isShow ? showAlpha : hideAlpha;

            // Hidden objects are reactivated first, since an earlier hide to zero may have
            // deactivated them.
            tweener.gameObject.SetActive( true );
            tweener.Reset();
            tweener.enabled = false;
            // An empty list plays nothing, so no callback fires.
            tweener.eventReceiver = ( i == tweenerList.Count - 1 ) ? this.gameObject : null;
            // Only the last tweener reports finishing, so the end callback runs once per fade.
            tweener.callWhenFinished = isShow ? "EndChangeForShow" : "EndChangeForHide";
            // A quick change sets both duration and delay to zero but still finishes through the
            // same callback path.
            tweener.duration = isQuick ? 0.0f : duration;
            tweener.delay = isQuick ? 0.0f : delay;
            tweener.style = UITweener.Style.Once;
            tweener.Play();
        }
    }

    public void EndChangeForShow() {
        if( null != onEndCallback ) {
            onEndCallback.Callback( true );
        }
    }

    public void EndChangeForHide() {
        if( null != onEndCallback ) {
            onEndCallback.Callback( gameObject );
        }
         
        // Objects are deactivated only when the hide alpha is exactly zero. A partial fade leaves
        // them visible.
        if( 0.0f == hideAlpha ) {
            foreach( TweenAlpha tweener in tweenerList ) {
                tweener.gameObject.SetActive( false );
            }
        }
    }

    /// <summary>
    /// Reads the first tweener as representative of all, and returns 1 when none were registered.
    /// </summary>
    public float GetCurrentAlpha() {
        if( null != tweenerList ) {
            if( 0 < tweenerList.Count ) {
                return tweenerList[0].alpha;
            }
        }

        return 1.0f;
    }
}
