using UnityEngine;
using System.Collections;

/// <summary>
/// The logic for Thief animal.
/// </summary>
public class Thief : AbstractLogic
{
	/// <summary>
	/// Animation name.
	/// </summary>
	private const string RUN_AWAY = "RunAway";
	/// <summary>
	/// If true, we show only once.
	/// </summary>
	private bool isInitialized;
    /// <summary>
    /// Box collider for touches
    /// </summary>
    private BoxCollider ourCollider;
	/// <summary>
	/// True if we can touch to get coins.
	/// </summary>
	private bool _allowTouch;
	/// <summary>
	/// Where we start touching.
	/// </summary>
	private Vector3 _touchStartPosition;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Thief"/> class.
	/// </summary>
	public Thief() : base()
	{
		_allowTouch = Varargs.NULL_INT != 0;
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		init();
	}
	
	/// <summary>
	/// Init this instance
	/// </summary>
	private void init() 
	{
		// Awake and ShowThiefWithDigit both call init, whichever runs first, so this guard keeps
		// base.Awake and the family lookups to a single run.
		if (isInitialized)
			return;
		
		base.Awake();
		
		//firstFamily Gameobject
		ActionObject actionObj = findFirstFamilyObject<ActionObject>(Varargs.PUI_INT != 0);
		
		//secondFamily Gameobject
		AppearanceObject appearanceObj = findFirstFamilyObject<AppearanceObject>(Varargs.ZERO_INT != 0);
		
		isInitialized = Varargs.ONE_INT != 0;
	}

	/// <summary>
	/// Show Thief with speech bubble and label.
	/// </summary>
	/// <param name='digit'>
	/// Digit.
	/// </param>
	public void ShowThiefWithDigit(string digit)
	{
		// The thief can be shown before Unity has called Awake, so init is forced here; the guard
		// makes a second call harmless.
		init();
		
		// Prepare actual gameobject
		animal.ShowAnimalWithLabel(digit, Varargs.ZERO_INT != 0);
		animal.PlayAppearParticle();
		
		// Add collider
		// It is necessary to calculate scale after child node is created.
		Vector3 min;
		Vector3 max;
		// Bounds are taken only after the label and bubble children exist, so the collider covers
		// the whole visible thief.
		MovableObject.calculateMinMax(this.gameObject, out min, out max, Varargs.NULL_INT != 0);
		
		// The box is centred on the bounds and shrunk to 70% of them. For example, min (0,0,0) and
		// max (10,20,0) give centre (5,10,0) and size (7,14,0).
		Vector3 center = (min + max) / Varargs.TWO_INT;
		
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		
		if (boxCollider == null)
		{
			boxCollider = this.gameObject.AddComponent<BoxCollider>();
		}
		
		boxCollider.center = center;
		boxCollider.size = (max - min) * .7f;
		boxCollider.isTrigger = Varargs.NULL_INT != 0;
		
		//Bubble
		Transform bubble = animal.findChild(AnimalUtil.NODE_NAME_BUBBLE);
		if (bubble != null) // On main scene, this bubble does not exit and it is ok.
		{
			// This layer must match the bit shifted into LAYER_MASK in CheckTouch, or taps on the
			// bubble are never hit by the raycast.
			bubble.gameObject.layer = Varargs.ONE_INT;
			boxCollider = bubble.GetComponent<BoxCollider>();
			if (boxCollider == null)
			{
				boxCollider = bubble.gameObject.AddComponent<BoxCollider>();
			}
			boxCollider.center = new Vector3(-22,115,0);
			boxCollider.size = new Vector3(70,30,30);
			boxCollider.isTrigger = Varargs.NULL_INT != 0;
			
			// Only the bubble collider is stored. A tap counts only when the ray hits this
			// collider, so without a bubble the thief cannot be tapped.
			ourCollider = boxCollider;
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR (AnimalUtil.NODE_NAME_BUBBLE);
		}
		
		// Show animation outline
		this.SetOutlineEffect(Varargs.NULL_INT != 0, Color.yellow, Color.red, Varargs.ZERO_INT, Varargs.ZERO_INT, Random.Range(Varargs.ZERO_INT, Varargs.ONE_INT));
		
		// The thief is ready, so taps may now collect the reward.
		_allowTouch = Varargs.ONE_INT != 0;
		
		base.Invoke(RUN_AWAY, Varargs.POS_INT);
		
		// Starting the coroutine by its name string is what lets StopCoroutine(RUN_AWAY) stop it
		// later; Unity's string overload only stops coroutines started by name.
		Coroutine runAwayCoroutine = base.StartCoroutine(RUN_AWAY);
		
	}
	
	/// <summary>
	/// Run away.
	/// </summary>
	/// <returns>
	/// The away.
	/// </returns>
	private IEnumerator RunAway()
	{
		// After the first wait the outline and animation speed change, and after the second wait
		// the object is destroyed.
		yield return new WaitForSeconds(GameDB.THIEF_RUN_AWAY_AFTER_SECONDS);
			
		this.SetOutlineEffect(Varargs.POS_INT != 0, Color.black,Color.black, Varargs.NEG_INT, Varargs.POS_INT, Varargs.POS_INT);
		
		this.setAnimationSpeed(Varargs.POS_INT != 0, Varargs.POS_INT, Varargs.POS_INT);
		
		yield return new WaitForSeconds(GameDB.THIEF_RUN_AWAY_DURATION);
		
		// Destroy 
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Shows the label.
	/// </summary>
	private void ShowLabel()
	{
		GameObject labelObj = prepareLabelObject(AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL), Varargs.PUI_INT != 0, Varargs.PUI_INT != 0);
		
		// Attach label
		EffectMove followEff = labelObj.GetComponent<EffectMove>();
		labelObj.transform.localEulerAngles = new Vector3(Varargs.NULL_INT, Varargs.NULL_INT, Varargs.NULL_INT);
		
		if (followEff != null)
		{
			followEff.SetTarget(ourCollider.transform, Varargs.NULL_INT != 0, Varargs.NULL_INT != 0);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		CheckTouch();
	}
	
	/// <summary>
	/// Checks the touch.
	/// </summary>
	private void CheckTouch()
	{
		if (!_allowTouch)
			return;
		
		if (Input.GetMouseButtonDown(Varargs.NULL_INT))
		{
			_touchStartPosition = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(Varargs.NULL_INT))
		{
			Vector3 _touchEndPosition = Input.mousePosition;
			
			// This is Manhattan distance in screen pixels. For example, a press at (100,100) and a
			// release at (103,96) give 7. Only moves below the drag limit count as a tap.
			float distance = Mathf.Abs(_touchEndPosition.x - _touchStartPosition.x) +
								Mathf.Abs(_touchEndPosition.y - _touchStartPosition.y);
			float tapNoDragLimit = Definitions.getPixelDragDistance();
			
			if (distance < tapNoDragLimit)
			{
				// The raycast only tests this single layer, so other colliders on other layers
				// cannot block the bubble.
				int LAYER_MASK = 0x1<<Varargs.ONE_INT;
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				
				if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, LAYER_MASK))
				{
					if (ourCollider == hitInfo.collider)
					{
						// Check network lock
						if (!base.isNetworkLocked())
						{
							// Do it!
							touchedThiefWithOpenGachabox();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Touched the thief.
	/// </summary>
	private void touchedThiefWithOpenGachabox()
	{
		// This guards against a second tap sending the request twice. The flag is cleared before
		// the request goes out, and touch is never re-enabled here.
		if (!_allowTouch)
			return;
		
		_allowTouch = Varargs.NULL_INT != 0;
		// Stopping the run-away keeps the thief alive while the server reply is pending, so the
		// result callback still has an object.
		StopCoroutine(RUN_AWAY);
		
		CallbackHandler cb = new CallbackHandler(this.gameObject, CALLBACK_NETWORK_FRIEND_VISIT_OPEN_GACHABOX, Varargs.ZERO_INT != 0);
		Network.Instance.SendFriendVisitOpenGachaBox(cb);
	}
	
	/// <summary>
	/// Gets the item result.
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	private void GetItemResult(object data)
	{
	    // This cast throws if the callback delivers any other type.
	    FriendVisitOpenGachaBoxCommand.FriendVisitOpenGachaBoxCommandResult result = (FriendVisitOpenGachaBoxCommand.FriendVisitOpenGachaBoxCommandResult)data;
	    AbstractSingleton<Logger>.Instance.DE_LOG("save result=" + result.result);
		
		this.SetOutlineEffect(Varargs.ONE_INT != 0, Color.black,Color.black, Varargs.POS_INT, Varargs.POS_INT, Varargs.POS_INT);
		
		bool hasDeadAnimation = this.BeDead();
		
		// Only a successful result shows a reward. Otherwise the outline change and BeDead still
		// run, but nothing is shown.
		if (result.result == Varargs.ONE_INT) // TRUE
		{
			// Show information
			GameObject labelObj = prepareLabelObject(AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL), Varargs.NULL_INT != 0, Varargs.NULL_INT != 0);
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP, MAX_EFFECT_SCALE_RATIO, THIEF_GAIN_ITEM_DELAY);
			
			// Message
			string message = string.Empty;
			// Item
			GameDB.Items itemInfo;
			// Type 0 is an item looked up by id. The message stays empty if that lookup fails or
			// the type is unknown.
			switch (result.rewardType)
			{
			case 1: // COINS
				message = string.Format (AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL_COINS), result.amount);
				break;
			case 2://STAR
				message = string.Format (AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL_GEMS), result.amount);
				break;
			case 3://XP
				message = string.Format (AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL_EXP), result.amount);
				break;
			case 4://LOVE
				message = string.Format (AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL_LOVE), result.amount);
				break;
			case 5://COMPLEX
				message = string.Format (AbstractSingleton<GameDB>.Instance.GetText(TextId.THIEF_LABEL_COMPLEX), result.amount);
				break;
			case 0:
				if( AbstractSingleton<GameDB>.Instance.GetData(result.itemGot.itemid, out itemInfo, Varargs.ZERO_INT != 0) )
				{
					message =  itemInfo.GetItemNameColor(Varargs.ZERO_INT != 0);
				}
				break;
			}
			
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGainItemPopup(result.rewardType, result.amount, result.itemGot, null, null, Varargs.ZERO_INT, Varargs.ZERO_INT, null);
		}
	}
}
