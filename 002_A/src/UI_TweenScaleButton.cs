/*
 * Wraps an NGUI button. It makes sure a collider exists, puts a UIButtonScale on the first
 * matching child resource, and routes presses through two UIButtonMessage components. The OnPress
 * message runs CheckTouchButton, which asks MainManager whether touch is allowed and then forwards
 * to target.onClickFunction. The message added in Start runs PressButton, which plays the touch
 * sound. Callers can also disable touch, dim the widgets or start a ping-pong pulse.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TweenScaleButton : MonoBehaviour
{
	public GameObject target;
	
	public string onClickFunction;
	
	public bool noneScaling = false;
	
	float pressedScale = 0.9f;
	public float hoverScale = 1.05f;
	float scalingDuration;
	
	public BoxCollider boxCollider;
	
	public bool soundPlay = true;

	public bool isCloseButton = false;

	private UIButtonScale btnScaleComp = null;
	private TweenScale tweenScaleComp = null;

	private Vector3 from = new Vector3(0.95f, 0.95f, 1.0f);
	private Vector3 to = new Vector3(1.05f, 1.05f, 1.0f);

	/// <summary>
	/// Names are tried in order, and only the first child found gets the scale effect, because
	/// AddButtonTweenScaleComp ignores later calls.
	/// </summary>
	string[] btnResourceName = { //사용할 bnt resource 이름, child object 순회
			CONSTANTS.UI_BTN_RESOURCE_NAME_SPRITE1,
			CONSTANTS.UI_BTN_RESOURCE_NAME_SPRITE2,
			CONSTANTS.UI_BTN_RESOURCE_NAME_SPRITE3,
			CONSTANTS.UI_BTN_RESOURCE_NAME_SPRITE4,
			CONSTANTS.UI_BTN_RESOURCE_NAME_TEXTURE1,
			CONSTANTS.UI_BTN_RESOURCE_NAME_TEXTURE2
	};
	
	string touchSound = CONSTANTS.SOUND_CLICK;
	
	UIButtonMessage msgComp = null;
	
	public List<UIWidget> widgetList = new List<UIWidget>();
	
	private bool pingPong = false;
	
	private bool setDimmedKeep = false;

	public MainManager.UI_CONDITION_TYPE uiType;
	
	private void Awake()
	{
		scalingDuration = 0.06f;
		pressedScale = 0.9f;
		
		boxCollider = gameObject.GetComponent<BoxCollider>();
		if (null == boxCollider)
		{
			boxCollider = NGUITools.AddWidgetCollider(gameObject);
		}
		
		//스케일링 컴포넌트
		if (!noneScaling)
		{
			foreach (string name in btnResourceName)
			{
				Transform btnResourceTransform = gameObject.transform.FindChild(name);
				if (null != btnResourceTransform)
				{
					AddButtonTweenScaleComp(gameObject, btnResourceTransform);
				}
			}
		}
		
		
		//터치성공 메세지 수신 컴포넌트
		UIButtonMessage pressMsgComp = gameObject.AddComponent<UIButtonMessage>();
		pressMsgComp.trigger = UIButtonMessage.Trigger.OnPress;
		pressMsgComp.target = gameObject;
		pressMsgComp.functionName = "CheckTouchButton";
		
		// isCloseButton is read only here, so it must be set before Awake; SetTouchSound can still
		// replace the sound later.
		touchSound = isCloseButton ? CONSTANTS.SOUND_UI_CLOSE : touchSound;
	}
	
	// Use this for initialization
	void Start ()
	{
		scalingDuration = 0.06f;
		
		// msgComp is assigned nowhere else, so this always adds a second UIButtonMessage, left on
		// its default trigger, separate from the OnPress one made in Awake.
		if (null == msgComp)
		{
			msgComp = gameObject.AddComponent<UIButtonMessage>();
		}
		msgComp.target = gameObject;
		msgComp.functionName = "PressButton";
	}
	
	public static readonly Color DIMMED_COLOR = new Color(100 / 255.0f, 100 / 255.0f, 100 / 255.0f);

	public void SendTouched()
	{
		target.SendMessage(onClickFunction, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetOnClickFunction(GameObject target, string functionName)
	{
		this.target = target;
		this.onClickFunction = functionName;
		
		if (null == target || string.IsNullOrEmpty(functionName))
		{
			if (null != boxCollider)
			{
				// A zero-size collider takes no touches, which disables the button when it has
				// nothing to call.
				boxCollider.size = Vector3.zero;
			}
		}
		else
		{
			if (null == boxCollider)
			{
				NGUITools.AddWidgetCollider(gameObject);
			}
			else if (boxCollider.size.Equals(Vector3.zero))
			{
				// A collider shrunk to zero by the branch above is fitted to the widgets again.
				NGUITools.AddWidgetCollider(gameObject);
			}
		}

	}
	
	//스케일링을 위해 버튼오브젝트(target)에 UIButtonScale 컴포넌트 추가
	private void AddButtonTweenScaleComp(GameObject target, Transform tweenTarget)
	{
		if (null != btnScaleComp)
		{
			return;
		}
		btnScaleComp = target.AddComponent<UIButtonScale>();
		btnScaleComp.tweenTarget = tweenTarget;
		btnScaleComp.hover = new Vector3(hoverScale, hoverScale, hoverScale);
		btnScaleComp.pressed = new Vector3(pressedScale, pressedScale, pressedScale);
		btnScaleComp.duration = scalingDuration;
	}
	
	private void PressButton()
	{
		if (soundPlay)
		{
			if (!string.IsNullOrEmpty(touchSound))
			{
				Sound.Instance.PlayEffectSound(null, touchSound);
			}
		}
	}
	
	public void EnableTouch(bool isEnable)
	{
		if (null != boxCollider)
		{
			boxCollider.enabled = isEnable;
		}
	}
	
	public void EnableScaling(bool isEnable, bool soundPlay = true)
	{
		// soundPlay is overwritten on every call, so disabling scaling with the default argument
		// keeps the sound on.
		this.soundPlay = soundPlay;
		
		if (null != btnScaleComp)
		{
			btnScaleComp.enabled = isEnable;
		}
	}
	
	public void SetPingPongEffect(bool set)
	{
		// Repeating the current state returns early, so a running pulse is not restarted.
		if (pingPong.Equals(set))
		{
			return;
		}
		
		pingPong = set;
		
		tweenScaleComp = gameObject.GetComponent<TweenScale>();
		if (null == tweenScaleComp)
		{
			tweenScaleComp = gameObject.AddComponent<TweenScale>();
		}
		
		if (set)
		{
			tweenScaleComp.enabled = true;
			
			//기본 사이즈로 변경
			tweenScaleComp.scale = to;
			
			tweenScaleComp.from = from;
			tweenScaleComp.to = to;
			tweenScaleComp.duration = 0.5f;
			// The scale loops between 0.95 and 1.05 every 0.5 seconds until turned off; turning it
			// off leaves the scale at 1.05.
			tweenScaleComp.style = UITweener.Style.PingPong;
			tweenScaleComp.Reset();
			tweenScaleComp.Play();
		}
		else
		{
			tweenScaleComp.enabled = false;
			tweenScaleComp.scale = to;
		}
	}
	
	void OnEnable()
	{
		if (setDimmedKeep)
		{
			SetDimmed(true);
		}
	}
	
	public void SetDimmed(bool set)
	{
		Color color = set ? DIMMED_COLOR : Color.white;
		
		// The list is filled from children only while it is empty, so widgets created later are
		// not dimmed unless they are added to widgetList.
		if (widgetList.Count == 0)
		{
			UIWidget[] comps = this.gameObject.GetComponentsInChildren<UIWidget>();
			foreach (UIWidget comp in comps)
			{
				widgetList.Add(comp);
			}
		}
		
		if (widgetList.Count > 0)
		{
			foreach (UIWidget widget in widgetList)
			{
				// Assigning color also replaces alpha, so the previous alpha is restored;
				// DIMMED_COLOR is a gray of about 0.39.
				float preAlpha = widget.alpha;
				
				widget.color = color;
				widget.alpha = preAlpha;
			}

			// The dimmed flag follows the last call, so OnEnable dims the button again only if
			// it was left dimmed.
			setDimmedKeep = set;
		}
		else
		{
			// 알파가 잠시 0일 수 있으니까 일단 기억해둔다.
			setDimmedKeep = set;
		}
	}

	public void SetUIConditionType(MainManager.UI_CONDITION_TYPE type)
	{
		this.uiType = type;
	}

	public void CheckTouchButton(GameObject sender)
	{
		// If MainManager refuses the touch, nothing else runs, including the guide flash and the
		// click message.
		if (!MainManager.Instance.CanTouchButton(gameObject))
		{
			Logger.Instance.DE_LOG("UI_TweenScaleButton.SendOnPress returned," + " sender = " + gameObject.name);
			return;
		}

		// 라벨 색 플래시.
		if (null != transform.FindChild("LabelContent"))
		MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(true, transform, true);

		// The guide flash above applies only when a LabelContent child exists; the click message
		// below is sent either way.
		if (null != target)
		{
			if (!string.IsNullOrEmpty(onClickFunction))
			{
				target.SendMessage(onClickFunction, sender, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetTouchSound(string sound)
	{
		this.touchSound = sound;
	}

}
