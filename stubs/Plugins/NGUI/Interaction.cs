// Stand-in for NGUI (the Unity UI plug-in): its input side. No screen is touched; UICamera.Tap delivers a tap to an
// object the way NGUI's UICamera does when a finger goes down and up on it where its raycast hits, and the components
// that answer taps (UIButtonMessage, UIToggle) or hold input state (UIInput, UISlider, UIButtonScale, the anchors and drag cameras) keep what
// the game sets.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// Taps the object: OnPress(true), OnPress(false), then OnClick, each sent to it by name. As NGUI's raycast, the tap
    /// hits only an active object whose collider is enabled and not of zero size; false when it hits nothing there.
    /// </summary>
    public static bool Tap(GameObject target)
    {
        if (!CanHit(target)) return false;
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>Whether a ray can hit the object: active, with an enabled collider whose world box is not of zero size.</summary>
    public static bool CanHit(GameObject target)
    {
        if (target == null || !target.activeInHierarchy) return false;
        Collider collider = target.GetComponent<Collider>();
        return collider != null && collider.enabled && collider.bounds.size != Vector3.zero;
    }
}

/// <summary>Sends `functionName` to `target` (or to its own object) with the tapped object, on its trigger.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Send();
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick) Send();
    }

    void OnHover(bool isOver)
    {
        if (enabled && (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut)) Send();
    }

    void OnPress(bool isPressed)
    {
        if (enabled && (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public class UIInput : MonoBehaviour
{
    /// <summary>What the field shows while nothing is typed.</summary>
    public string defaultText = "";

    [SerializeField] string mValue = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; if (label != null) label.text = mValue; } }

    /// <summary>The label that shows what is typed.</summary>
    public UILabel label;
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>Keeps its object at a side of the screen; with no screen here the object stays where it is.</summary>
public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;

    public void Update() { }
}

/// <summary>A camera that a panel is dragged with; `scale` is how far it moves per dragged pixel.</summary>
public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
}

/// <summary>Hands drags on its object to a draggable camera.</summary>
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

/// <summary>Plays the sprites of one name prefix in turn; without art, it keeps its rate.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] int mFPS = 30;

    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
}

/// <summary>
/// NGUI's toggle: a tap flips its state, and the state goes to `functionName` on `eventReceiver` (the toggle's
/// message form, which the lobby scene's panel buttons use to send their open/close flag).
/// </summary>
public class UIToggle : MonoBehaviour
{
    public bool startsActive;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) { mStarted = true; mIsActive = startsActive; }
            if (mIsActive == value) return;
            mIsActive = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mIsActive, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}
