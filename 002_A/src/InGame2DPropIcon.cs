/*
 * Shows a short-lived icon for a prop type: it rises 60 units, waits one second, then rises 200
 * more while fading out and destroys its own object when the fade ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGame2DPropIcon : MonoBehaviour {
    private const float DELAY_HIDE = 1f;

    /// <summary>
    /// Only Heal and OneShot are mapped; any other type makes the indexer in ShowPropIcon throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<InGameUIControl.PROP_TYPE, string> _propIconList = new Dictionary<InGameUIControl.PROP_TYPE, string>();

    private void Awake()
    {
        _propIconList.Add(InGameUIControl.PROP_TYPE.Heal, "propicon_heal");
        _propIconList.Add(InGameUIControl.PROP_TYPE.OneShot, "propicon_shot");
    }

    public void ShowPropIcon(InGameUIControl.PROP_TYPE uiType)
    {
        // Tweens are reused if already on the object and added otherwise, so repeated calls do not
        // pile up components.
        GetComponent<UISprite>().spriteName = _propIconList[uiType];

        TweenPosition movement = GetComponent<TweenPosition>();

        if (null == movement)
        {
            movement = gameObject.AddComponent<TweenPosition>();
        }

        movement.from = transform.localPosition;
        movement.to = new Vector3(movement.from.x, movement.from.y + 60f, movement.from.z);
        movement.duration = 0.3f;
        movement.Reset();
        movement.Play();

        TweenAlpha alphaAni = GetComponent<TweenAlpha>();

        if (null == alphaAni)
        {
            alphaAni = gameObject.AddComponent<TweenAlpha>();
        }

        // The fade is only configured here and not reset or played; HidePropIcon starts it.
        alphaAni.from = 1f;
        alphaAni.to = 0f;
        alphaAni.duration = 0.3f;

        Invoke("HidePropIcon", 1f);
    }

    private void HidePropIcon()
    {
        TweenPosition movement = GetComponent<TweenPosition>();

        if (null == movement)
        {
            movement = gameObject.AddComponent<TweenPosition>();
        }

        movement.from = transform.localPosition;
        // The position is read at hide time, so the second rise continues from where the first
        // ended.
        movement.to = new Vector3(movement.from.x, movement.from.y + 200f, movement.from.z);
        movement.duration = 0.4f;
        movement.Reset();
        movement.Play();

        TweenAlpha alphaAni = GetComponent<TweenAlpha>();

        if (null == alphaAni)
        {
            alphaAni = gameObject.AddComponent<TweenAlpha>();
        }

        alphaAni.from = 1f;
        alphaAni.to = 0f;
        alphaAni.duration = 0.4f;
        alphaAni.Reset();
        alphaAni.Play();
        // DestroyThis is called by name on this object once the fade ends, removing the icon.
        alphaAni.callWhenFinished = "DestroyThis";
        alphaAni.eventReceiver = gameObject;
    }

    private void DestroyThis()
    {
        Destroy(gameObject);
    }
} // end class
