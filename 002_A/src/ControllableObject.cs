/*
 * Turns mouse and touch input into movement and target commands for the character logic object,
 * and sizes the character's CharacterController. Awake swaps any CapsuleCollider and Rigidbody for
 * a CharacterController of the same size and builds the raycast layer masks, and Start finds the
 * UI camera. Each frame, Update picks which touch or mouse press to act on, then, unless input is
 * disabled, hands it to the joypad path or to the tap path in CheckSimpleTouch. SetInput keeps a
 * bit set of reasons, and input counts as enabled only while that set is empty. SetAccount must
 * run before any press reaches CheckSimpleTouch or SetInput disables input, because acchr is used
 * there without a null check.
 */
using UnityEngine;

public partial class ControllableObject : MonoBehaviour
{
	public	enum	InputType		// 操作方式
	{
		SIMPLE_TOUCH,
		JOYPAD,
	}
	
	/// <summary>
	/// Each reason is its own bit, so several reasons can hold input off at once, and input comes
	/// back only when every one of them has been cleared.
	/// </summary>
	public	enum	DisableInputReason		// 入力を無効化した理由
	{
		BY_AUTO		= 1 << 0,
		BY_CLIMB	= 1 << 1,
		BY_LOCK		= 1 << 2,
		BY_SCENE	= 1 << 3,
		FOR_ACTION	= 1 << 4,
		TeleportDelay	= 1 << 5,
		FINISH_STAGE	= 1 << 6,
		Story		= 1 << 7,
		CUTSCENE_DIALOG	= 1 << 8,
	}
	
	private	CharacterController	cc;
	private	AbstractLogic		acchr;
	private	Parameter			animctrl;
	
	/// <summary>
	/// SetInput rewrites this field from disabledFlg; a direct write does not change disabledFlg or
	/// IsEnableInput.
	/// </summary>
	public	bool				enableInput = true;
	/// <summary>
	/// OR of the DisableInputReason bits that currently hold input off; zero means input is
	/// enabled.
	/// </summary>
	private	int					disabledFlg;
	private	int					buttonMask;
	private	int					buttonMask2;
	
	public	InputType			inputType = InputType.SIMPLE_TOUCH;
	
	private	const int		NO_TOUCH = -1;
	
	/// <summary>
	/// touchId is a slot in this frame's Input touch array, while fingerId identifies the same
	/// finger across frames; NO_TOUCH means neither is tracked.
	/// </summary>
	private	int					touchId = NO_TOUCH;
	private	int					fingerId = NO_TOUCH;
	
	/// <summary>
	/// Horizontal distance under which a cover point counts as already reached; it is also the snap
	/// value passed to GoToPoint.
	/// </summary>
	private	const float		CENTER_SNAP = 0.15f;
	
	private InGameUIControl		inGameUi;
	
	private Camera				uiCamera;
	
	private	bool				leftPointDrag;
	private	bool				leftPointDragged;
	private	bool				leftPointPressed;
		
	/// <summary>
	/// The object needs a NetworkObject; when no ControllableObject is present, one is added
	/// through the logic before it is bound.
	/// </summary>
	public static void SetTargetObject(GameObject obj)
	{
		var networkObject = obj.GetComponent<NetworkObject>();
		var logic = networkObject.GetLogic();
		var controllableObj = obj.GetComponent<ControllableObject>();
		if(controllableObj == null)
		{
			controllableObj = logic.AddObjectComponent<ControllableObject>(true);
		}
		controllableObj.SetAccount(logic);
	}
	
	public	void	SetAccount(AbstractLogic logic)
	{
		acchr = logic;
	}
	
	/// <summary>
	/// Example: disabling BY_LOCK gives 4, then disabling BY_SCENE gives 12; enabling BY_LOCK
	/// leaves 8, so input stays off and changed is false.
	/// </summary>
	public	void	SetInput(bool enable, DisableInputReason reason)
	{
		if(enable)
		{
			disabledFlg &= ~(int)reason;
		}
		else
		{
			disabledFlg |= (int)reason;
		}
		bool next = (disabledFlg == 0x0);
		bool changed = (next != enableInput);
		enableInput = next;
		if (changed)
		{
			// The touch pad is changed only in joypad mode and only when the enabled state flips.
			if ((int)inputType == (int)InputType.JOYPAD)
			{
				// For scene or lock reasons the pad is never hidden: ShowTouchPad(0f) is used when
				// disabling or when a press on the pad is still held, and a plain ShowTouchPad
				// otherwise. Other reasons hide it with HideTouchPad(false).
				if ((int)reason == (int)DisableInputReason.BY_SCENE || (int)reason == (int)DisableInputReason.BY_LOCK)
				{
					if (enableInput)
					{
						Vector3 direction;
						if(inGameUi.GetPressDownTouchPadDirectionOnWorld(out direction))
						{
							inGameUi.ShowTouchPad(0f);
						}
						else
						{
							inGameUi.ShowTouchPad();
						}
					}
					else
					{
						inGameUi.ShowTouchPad(0f);
					}
				}
				else
				{
					if(enableInput)
					{
						inGameUi.ShowTouchPad();
					}
					else
					{
						inGameUi.HideTouchPad(false);
					}
				}
			}
		}
		
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("入力設定変更:"+enable+" => "+next);
		}
			
		if (changed && !enableInput)
		{
			// オンからオフになった瞬間は動作を止める
			acchr.TriggerAttackButton(AbstractLogic.AttackButtonMode.NONE);
		}
	}
	
	public	bool				IsEnableInput()
	{
		return disabledFlg == 0x0;
	}
	
	void Awake()
	{
		inGameUi = InGameUIControl.GetGlobalInstance();
		
		// Used when there is no CapsuleCollider. The collider and rigidbody are removed because
		// the CharacterController handles collision; a height of 1.75 gives a stepOffset of 0.525.
		Vector3 center = new Vector3(0f, 0.75f, 0f);
		float radius = 0.25f;
		float height = 1.75f;
		var collider = gameObject.GetComponent<CapsuleCollider>();
		if(collider != null)
		{
			center		= collider.center;
			radius		= collider.radius;
			height		= collider.height;
			Object.Destroy(collider);
		}
		var rigid = gameObject.GetComponent<Rigidbody>();
		if(rigid != null)
		{
			Object.Destroy(rigid);
		}
		cc = gameObject.GetComponent<CharacterController>();
		if (cc == null)
		{
			cc = gameObject.AddComponent<CharacterController>();
		}
		cc.center		= center;
		cc.radius		= radius;
		cc.height		= height;
		cc.slopeLimit	= 45.0f;
		cc.stepOffset	= height * 0.3f;
		cc.material		= AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.DEFAULT_PHYSICS_MATERIAL, typeof(PhysicMaterial), false) as PhysicMaterial;
		
		buttonMask = 0;
		buttonMask |= (int)(1 << LayerMask.NameToLayer( "BestHide" ));
		buttonMask |= (int)(1 << LayerMask.NameToLayer( "Obstacle" ));
		buttonMask |= (int)(1 << LayerMask.NameToLayer( "Target" ));
		buttonMask |= (int)(1 << LayerMask.NameToLayer( "Item" ));
		buttonMask |= 1 << LayerMask.NameToLayer( "UI" );
		// The raycast mask hits only these layers: cover, obstacles, targets, items and UI while
		// the button is held.
		
		buttonMask2 = 0;
		buttonMask2 |= (int)(1 << LayerMask.NameToLayer( "BestHide" ));
		buttonMask2 |= (int)(1 << LayerMask.NameToLayer( "Obstacle" ));
		buttonMask2 |= (int)(1 << LayerMask.NameToLayer( "Target" ));
		buttonMask2 |= (int)(1 << LayerMask.NameToLayer( "Item" ));
		// Same as above but without UI, so the release raycast does not hit UI-layer colliders.
		
		Input.multiTouchEnabled = true;
	}
	
	void Start()
	{
		// If this object is not found, uiCamera stays null and IsTouchedOnUI always returns false.
		var cameraObj = GameObject.Find("FollowingCamera");
		if (cameraObj != null)
		{
			uiCamera = cameraObj.GetComponentInChildren<Camera>();
		}
		
		var MO = GetComponent<MovableObject>();
		if(MO != null)
		{
			MO.Initialize();
		}
		
		animctrl = GetComponent<Parameter>();
	}
		
	private	void	CheckSimpleTouch(int touchIndex)
	{
		// The argument is a mouse button index. On the release frame the raycast uses buttonMask2
		// instead of buttonMask.
		bool isUp = Input.GetMouseButtonUp(touchIndex);
		
		if (Input.GetMouseButton(touchIndex) || isUp)
		{
			bool flg = true;
			var v = Input.mousePosition;
			// A pointer past the left, right or top edge of the screen skips the raycast but still
			// reaches the release handling below.
			if(v.x > Screen.width || v.y > Screen.height || v.x < 0)
			{
				flg = false;
			}
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (flg)
			{
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 30f, isUp ? buttonMask2 : buttonMask))
				{
					if (hit.collider.CompareTag("Hide") || hit.collider.CompareTag("BestHide"))
					{
						// カバーに向かう
						var moveVector = transform.position - hit.point;
						moveVector.y = 0f;
						float len = moveVector.magnitude;
						// No move is requested when the character is already within CENTER_SNAP;
						// for example, 0.1 away does nothing.
						if (len > CENTER_SNAP)
						{
							var done = acchr.GoToPoint(hit.point, hit.normal, false, isUp, CENTER_SNAP, true);
						}
					}
					else if (hit.collider.CompareTag("Item") || hit.collider.CompareTag("Wanted"))
					{
						// While continue-object mode is active, a tap on an item ends that mode
						// instead of selecting a new target. Either way the character walks to the
						// item.
						if(acchr.IsContinueObjectMode())
						{
							acchr.SetContinueObjectMode(false);
						}
						else
						{
							acchr.SelectTargetObject(hit.collider.GetComponent<AbstractLogic>());
						}
						var done = acchr.GoToPoint(hit.collider.transform.position, Vector3.up, false, isUp, CENTER_SNAP, true);
					}
					else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Target"))
					{
						var done = acchr.GoToPoint(hit.collider.transform.position, Vector3.up, false, isUp, CENTER_SNAP, true);
					}
					else
					{
						// A hit on any other collider only cancels continue-object mode and does
						// not move the character.
						acchr.SetContinueObjectMode(false);
					}
				}
			}
		}
		
		// Called on every release frame, even when nothing was hit.
		if (isUp)
		{
			acchr.IsUpSpecialMode();
		}
	}
	
	/// <summary>
	/// Only the first collider the ray hits is checked. It counts as UI if it has the UI tag or a
	/// UISprite.
	/// </summary>
	public	static	bool	IsTouchedOnUI(Camera UICamera, Vector3 point)
	{
		if (UICamera)
		{
			var ray = UICamera.ScreenPointToRay(point);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.CompareTag("UI" ) || hit.collider.GetComponent<UISprite>() != null)
				{
					// UIに接触した
					return (true);
				}
			}
		}
		return (false);
	}
		
	void Update () 
	{
		int touchIndex = NO_TOUCH;
		
		// The press is chosen before the enableInput check, so finger tracking stays current while
		// input is disabled.
		if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.touchCount > 0)
		{
			if ((int)inputType == (int)InputType.JOYPAD)
			{
				for(int i=0; i < Input.touchCount; i++)
				{
					var phase = Input.GetTouch(i).phase;
					var fingerId = Input.GetTouch(i).fingerId;
					if (this.fingerId == fingerId)
					{
						// When the tracked finger lifts, its slot is still reported this frame so
						// the release can be handled, and tracking is then cleared.
						if ((int)phase == (int)TouchPhase.Ended || (int)phase == (int)TouchPhase.Canceled)
						{
							// 押されていない
							touchIndex = i;
							touchId = NO_TOUCH;
							this.fingerId = NO_TOUCH;
							continue;
						}
					}
					if ((int)inputType == (int)InputType.JOYPAD && !inGameUi.IsInTouchPadArea(Input.GetTouch(i).position))
					{
						continue;
					}
					else if (IsTouchedOnUI(uiCamera, Input.GetTouch(i).position))
					{
						continue;
					}
					// A finger is adopted only when none is tracked and it has just begun. The
					// tracked finger's slot is refreshed every frame because its index can change.
					if (touchId == NO_TOUCH && phase == TouchPhase.Began)
					{
						// タッチが座標に変換できてれば……
						touchId = i;
						touchIndex = touchId;
						this.fingerId = fingerId;
					}
					else if (this.fingerId == fingerId)
					{
						touchId = i;
						touchIndex = touchId;
					}
				}
			}
			else
			{
				// A press that starts over UI sets leftPointDrag and is ignored. Over UI, only a
				// release from a press that began elsewhere gets through.
				bool rightButtonDown = Input.GetMouseButtonDown(0);
				if (rightButtonDown)
				{
					leftPointDrag = false;
				}
				if (IsTouchedOnUI(uiCamera, Input.mousePosition))
				{
					if (rightButtonDown)
					{
						leftPointDrag = true;
						return;
					}
					if (leftPointDrag || !Input.GetMouseButtonUp(0))
					{
						return;
					}
				}
				touchId = 0;
				touchIndex = touchId;
			}
		}
		
		// This runs after the press selection, so a disabled state drops the press without losing
		// which finger is tracked.
		if(!enableInput)
		{
			return;
		}
		
		// ドラクエ目線方式
		if ((int)inputType == (int)InputType.JOYPAD)
		{
			// Receives NO_TOUCH when no qualifying finger was found this frame.
			UpdateTouchInput(touchIndex);
		}
		// シンプルタップ方式
		else if((int)inputType == (int)InputType.SIMPLE_TOUCH)
		{
			// シンプルタップ方式
			CheckSimpleTouch(0);
		}
	}
}
