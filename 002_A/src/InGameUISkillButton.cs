/*
 * Drives one NGUI skill button. It finds its child sprites and labels, hooks press and release
 * messages back to itself, and forwards each accepted touch to a target object through
 * SendMessage, passing a ButtonData with the pressed flag and the configured value. SetSkillInfo
 * has to run before use: it sets the target, message name, cool time and collider, and parks the
 * cooldown overlay at the hide position. OnSkillActivate starts a cooldown and uses up one charge
 * on multi-charge buttons. Update then counts the cooldown down in steps of more than 0.05 seconds
 * of game time, and input is refused while it runs.
 */
using UnityEngine;

public class InGameUISkillButton : MonoBehaviour
{
	private const float MinColliderSize = 0.4f;
	/// <summary>
	/// Caps the cooldown fill, so even a freshly started cooldown draws at most 0.99 once Update
	/// has run.
	/// </summary>
	private const float MaxRemainTimeRatio = 0.99f;
	/// <summary>
	/// Least game-time gap between two cooldown refreshes in Update.
	/// </summary>
	private const float UpdatingTime = 0.05f;

	private float skillCoolTime = 30;
	private float remainTime = 0.0f;
	private GameObject messageTarget = null;
	private string messageName = string.Empty;
	private object value = null;
	private int skillCount = 0;
	/// <summary>
	/// With this set, a multi-charge button that runs out of charges keeps its object active
	/// instead of clearing its overlay.
	/// </summary>
	private bool doneWhenCoolDown = false;
	private bool playTouchSoundEffect = true;
	private bool soulGaugeUse = false;

	private UISprite bgNGUISprite = null;
	private UISprite iconNGUISprite = null;
	private UISprite remainCoolTimeNGUISprite = null;
	private UILabel remainTimeNGUILabel = null;
	private UILabel skillCountNGUILabel = null;

	private UIButtonMessage skillButtonMessage;
	private UIButtonMessage skillReleaseButtonMessage;
	private UIButtonScale skillButtonScale;
	private BoxCollider skillBoxCollider;

	private bool isMultiButton = false;

	private UISprite inverseSprite;

	private UISprite soulGauge;

	/// <summary>
	/// Local positions of the overlay, time label and gauge, saved before they are parked at the
	/// hide position so they can be restored later.
	/// </summary>
	private Vector3 positionBG = Vector3.zero;
	private Vector3 positionCoolTime = Vector3.zero;
	private Vector3 positionGauge = Vector3.zero;

	private bool isGuardButton = false;
	private bool isEnergyButton = false;
	private bool isEnergyBarMode = false;

	/// <summary>
	/// Game time of the last cooldown refresh; Update measures each step from it.
	/// </summary>
	private float lastUpdateTime;

	/// <summary>
	/// Each lookup runs only while its field is null, so Awake, SetSkillInfo and SetLockLevel can
	/// all call this safely. Icon and Count are searched under BG, and the inverse effect child is
	/// optional.
	/// </summary>
	private void InitSkillUI()
	{
		if( bgNGUISprite == null) { bgNGUISprite = transform.FindChild("BG").GetComponent<UISprite>(); }
		if( iconNGUISprite == null) { iconNGUISprite = bgNGUISprite.transform.FindChild("Icon").GetComponent<UISprite>(); }
		if( skillCountNGUILabel == null) { skillCountNGUILabel = bgNGUISprite.transform.FindChild("Count").GetComponent<UILabel>(); }
		if( remainCoolTimeNGUISprite == null) { remainCoolTimeNGUISprite = transform.FindChild("Cooltime").GetComponent<UISprite>(); }
		if( remainTimeNGUILabel == null) { remainTimeNGUILabel = transform.FindChild("Time").GetComponent<UILabel>(); }
		if( inverseSprite == null )
		{
			Transform inverse = transform.FindChild("ParticleFX_UI_Skill_Inverse");
			if (null != inverse) { inverseSprite = inverse.GetComponent<UISprite>(); }
		}
	}

	// Use this for initialization
	private void Awake()
	{
		InitSkillUI();

		// The count label stays hidden until SetSkillInfo or SetLockLevel decides whether it
		// should show.
		skillCountNGUILabel.gameObject.SetActive( false );

		remainCoolTimeNGUISprite.alpha = 0.0f;
		remainTimeNGUILabel.alpha = 0.0f;
		remainCoolTimeNGUISprite.gameObject.SetActive( true );
		remainTimeNGUILabel.gameObject.SetActive( true );

		// Two message components sit on this object: one fires on press and one on release, and
		// both call back into this class.
		skillButtonMessage = gameObject.AddComponent<UIButtonMessage>();
		skillButtonMessage.target = gameObject;
		skillButtonMessage.trigger = UIButtonMessage.Trigger.OnPress;
		skillButtonMessage.functionName = "OnPressSkillButton";

		skillReleaseButtonMessage = gameObject.AddComponent<UIButtonMessage>();
		skillReleaseButtonMessage.target = gameObject;
		skillReleaseButtonMessage.trigger = UIButtonMessage.Trigger.OnRelease;
		skillReleaseButtonMessage.functionName = "OnReleaseSkillButton";

		float buttonScale = 0.8f;

		skillButtonScale = gameObject.AddComponent<UIButtonScale>();
		skillButtonScale.tweenTarget = bgNGUISprite.transform;
		skillButtonScale.hover = Vector3.one;
		// While pressed, the BG shrinks to 80% on every axis.
		skillButtonScale.pressed = new Vector3(buttonScale, buttonScale, buttonScale);
		skillButtonScale.duration = 0.01f;

		// The gauge is optional; without it SetGauge does nothing.
		Transform gauge = transform.FindChild("SoulGauge");

		if (null != gauge)
		{
			soulGauge = gauge.GetComponent<UISprite>();
		}
	}

	/// <summary>
	/// Guard and energy buttons get a fixed center and size on every call. Any other button gets a
	/// widget-sized collider scaled by 0.4, but only when it has none yet or its collider has zero
	/// size.
	/// </summary>
	public void RefreshCollider()
	{
		float ratio = 0.4f;
		Vector3 minSize = new Vector3(ratio, ratio, ratio);

		if (isGuardButton)
		{
			if(null == skillBoxCollider)
			{
				skillBoxCollider = NGUITools.AddWidgetCollider(gameObject);
			}

			skillBoxCollider.center = new Vector3(0.17f, 4.39f, 0.0f);
			skillBoxCollider.size = new Vector3(6, 6, 13);
		}
		else if(isEnergyButton)
		{
			if(null == skillBoxCollider)
			{
				skillBoxCollider = NGUITools.AddWidgetCollider(gameObject);
			}
			
			skillBoxCollider.center = new Vector3(6, -47.0f, 0.0f);
			skillBoxCollider.size = new Vector3(22, 7f, 13);
		}
		// コライダーサイズを変更する
		else if (null == skillBoxCollider)
		{
			skillBoxCollider = NGUITools.AddWidgetCollider(gameObject);
			// Scales each axis of the widget size by 0.4. For a size of (x, y, z) this
			// gives (0.4x, 0.4y, 0.4z).
			skillBoxCollider.size = Vector3.Scale(skillBoxCollider.size, minSize);
		}
		else if (Vector3.zero == skillBoxCollider.size)
		{
			// A zero-size collider leads to another widget collider being requested, which is then
			// scaled like a new one.
			skillBoxCollider = NGUITools.AddWidgetCollider(gameObject);
			skillBoxCollider.size = Vector3.Scale(skillBoxCollider.size, minSize);
		}

		skillBoxCollider.isTrigger = true;
	}

	/// <summary>
	/// Shows the value as a percentage, so 75 gives "75%". Energy bar mode makes CheckInputEnable
	/// refuse all input until SetSkillInfo clears it.
	/// </summary>
	public void SetEnergyBarValue( int value )
	{
		transform.FindChild("BG").gameObject.SetActive( true );
		transform.FindChild("Cooltime").gameObject.SetActive( true );
		transform.FindChild("Icon").gameObject.SetActive( false );

		transform.FindChild("Count").GetComponent<UILabel>().text		= string.Format( "{0}%" , value );

		isEnergyBarMode = true;
	}

	public void SetSkillInfo(string iconBGTextureName, string iconTextureName, float coolTime, GameObject target, string functionName, object val, bool isUseSoulGauge = true, int skillCount = 0, bool doneWhenCoolDown = false, string spriteName = "", float iconScale = 1 )
	{
		InitSkillUI();

		transform.FindChild("BG").gameObject.SetActive( true );
		transform.FindChild("Icon").gameObject.SetActive( true );

		soulGaugeUse = false;
		isEnergyBarMode = false;

		this.skillCoolTime = coolTime;
		this.messageTarget = target;
		this.messageName = functionName;
		this.value = val;
		this.doneWhenCoolDown = doneWhenCoolDown;
		this.playTouchSoundEffect = true;

		this.skillCount = skillCount;
		// A count above one makes this a multi-charge button. A count of exactly 1 still shows the
		// label, but OnSkillActivate never lowers it.
		this.isMultiButton = skillCount > 1;

		bgNGUISprite.spriteName = iconBGTextureName;
		bgNGUISprite.MakePixelPerfect();

		iconNGUISprite.spriteName = iconTextureName;
		iconNGUISprite.MakePixelPerfect();

		if(iconScale != 1)
		{
			iconNGUISprite.transform.localScale = new Vector3(iconScale, iconScale, iconScale);
		}

		remainCoolTimeNGUISprite.spriteName = iconBGTextureName;
		remainCoolTimeNGUISprite.MakePixelPerfect();

		if (null != inverseSprite)
		{
			inverseSprite.spriteName = spriteName;
		}

		skillCountNGUILabel.gameObject.SetActive(this.skillCount > 0);
		skillCountNGUILabel.text = skillCount.ToString();

		// The type must match exactly. Any other kind of value leaves the guard and energy flags
		// as an earlier call set them.
		if (val.GetType() == typeof(ActionIndex))
		{
			this.isGuardButton = (ActionIndex)val == ActionIndex.GUARD;
			this.isEnergyButton = (ActionIndex)val == ActionIndex.ENERGY;
		}

		// Runs after the flags are set, because the collider shape depends on them.
		RefreshCollider();

		remainCoolTimeNGUISprite.alpha = 1f;
		remainTimeNGUILabel.alpha = 0.5f;

		// Stores the overlay positions, unless already parked, and then parks the overlay at the hide position.
		// OnSkillActivate later restores these stored positions.
		if (remainCoolTimeNGUISprite.transform.position != InGameUIControl.UI_HIDE_POS) { positionBG = remainCoolTimeNGUISprite.transform.localPosition; }
		if (remainTimeNGUILabel.transform.position != InGameUIControl.UI_HIDE_POS) { positionCoolTime = remainTimeNGUILabel.transform.localPosition; }

		remainCoolTimeNGUISprite.transform.position = InGameUIControl.UI_HIDE_POS;
		remainTimeNGUILabel.transform.position = InGameUIControl.UI_HIDE_POS;

		remainCoolTimeNGUISprite.gameObject.SetActive( true );
		remainTimeNGUILabel.gameObject.SetActive( true );

		if (null != soulGauge)
		{
			// The gauge is compared by local position, while the overlays above are compared by
			// world position.
			if (soulGauge.transform.localPosition != InGameUIControl.UI_HIDE_POS) { positionGauge = soulGauge.transform.localPosition; }
			soulGauge.transform.localPosition = InGameUIControl.UI_HIDE_POS;
		}
	}

	/// <summary>
	/// Input is only taken outside energy bar mode and with no cooldown left. Charges only matter
	/// for multi-charge buttons: with 2 charges the result is true, with 0 it is false.
	/// </summary>
	public bool CheckInputEnable()
	{
		bool isInputEnable = false;

		if (!isEnergyBarMode)
		{
			if (remainTime <= 0.0f)
			{
				isInputEnable = !isMultiButton || skillCount > 0;
			}
		}

		return isInputEnable;
	}

	public void OnPressSkillButton(GameObject sender)
	{
		if (!CheckInputEnable())
		{
			return;
		}

		if (playTouchSoundEffect)
		{
			Sound.Instance.PlayTouchSound();
		}

		// The value given to SetSkillInfo goes back to the target, so one handler can tell its
		// buttons apart.
		messageTarget.SendMessage(messageName, new InGameUIControl.ButtonData(true, value));
	}

	/// <summary>
	/// If a cooldown starts between press and release, the release is not sent.
	/// </summary>
	public void OnReleaseSkillButton(GameObject sender)
	{
		if (!CheckInputEnable())
		{
			return;
		}

		messageTarget.SendMessage(messageName, new InGameUIControl.ButtonData(false, value));
	}

	public void OnSkillActivate()
	{
		// クールタイム中には操作を受け付けない
		if (remainTime > 0.0f)
		{
			return;
		}

		// A cool time of 0 shows no overlay but still uses up a charge below.
		remainTime = skillCoolTime;
		lastUpdateTime = MainManager.Instance.GetTime();

		if (remainTime > 0)
		{
			remainCoolTimeNGUISprite.transform.localPosition = positionBG;
			remainTimeNGUILabel.transform.localPosition = positionCoolTime;

			if ( remainCoolTimeNGUISprite.gameObject.activeInHierarchy == false )
			{
				remainCoolTimeNGUISprite.gameObject.SetActive( true );
			}

			if ( remainTimeNGUILabel.gameObject.activeInHierarchy == false )
			{
				remainTimeNGUILabel.gameObject.SetActive( true );
			}

			remainCoolTimeNGUISprite.fillAmount = 1;
			remainCoolTimeNGUISprite.alpha = 1.0f;
			remainTimeNGUILabel.alpha = 1.0f;
			skillButtonScale.enabled = false;

			// Rounded up, so 2.3 seconds left shows as "3".
			string remainString = Mathf.CeilToInt(remainTime).ToString();

			SetRemainCoolTimeText(remainString);
		}

		if (isMultiButton && skillCount > 0)
		{
			skillCount--;

			skillCountNGUILabel.text = skillCount.ToString();
			if (skillCount <= 0)
			{
				// Once the last charge is used, the overlay is either left as is
				// (done-when-cooldown) or its fill and alpha are cleared.
				if (doneWhenCoolDown)
				{
					// 使い切っても消さない
					gameObject.SetActive(true);
				}
				else
				{
					remainCoolTimeNGUISprite.fillAmount = 0.0f;
					remainCoolTimeNGUISprite.alpha = 0.0f;
				}
			}
		}
	}

	/// <summary>
	/// When disabled the overlay drops to half alpha with no fill, and the press scale effect is
	/// turned off.
	/// </summary>
	public void SetOutlineEnabled(bool isEnable)
	{
		UISprite sprite = remainCoolTimeNGUISprite;

		sprite.alpha = isEnable ? 1f : 0.5f;
		remainCoolTimeNGUISprite.fillAmount = 0f;
		skillButtonScale.enabled = isEnable;
	}

	public void SetGauge(float gaugeRatio)
	{
		if (null == soulGauge)
		{
			return;
		}

		// Clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0.
		gaugeRatio = Mathf.Max(0f, Mathf.Min(1f, gaugeRatio));

		// Brings the gauge back from the hide position where SetSkillInfo parked it.
		soulGauge.transform.localPosition = positionGauge;
		soulGauge.fillAmount = gaugeRatio;
	}

	public void OnSoulGaugeUseStart()
	{

	}

	/// <summary>
	/// Pads short numbers with full-width spaces. One digit (3-1=2) runs the loop once at i=0, and
	/// two digits (3-2=1) also run it once, so both get one space. Three or more digits get none.
	/// </summary>
	private void SetRemainCoolTimeText(string text)
	{
		int digit = text.Length;

		if (digit < 3)
		{
			for(int i=0;i<(3-digit); i+=2)
			{
				text = "　" + text;
			}
		}

		remainTimeNGUILabel.text = text;
	}

	// Update is called once per frame
	void Update()
	{
		if (null == remainCoolTimeNGUISprite)
		{
			return;
		}

		if (remainTime > 0.0f)
		{
			float currentTime = MainManager.Instance.GetTime();
			float diff = currentTime - lastUpdateTime;

			// The whole elapsed gap is subtracted, not 0.05, so skipped frames lose no time.
			if (diff > UpdatingTime)
			{
				lastUpdateTime = currentTime;

				// クールタイムの描画
				remainCoolTimeNGUISprite.alpha = 0.5f;

				remainTime = Mathf.Max(0.0f, remainTime - diff);

				// For example, with a cool time of 10 and 10 left, a 0.06 step leaves 9.94. That
				// gives a ratio of 0.994, capped to 0.99, with the text still showing "10".
				remainCoolTimeNGUISprite.fillAmount = Mathf.Min(MaxRemainTimeRatio, Mathf.Max(0.0f, remainTime / skillCoolTime));

				string remainString = Mathf.CeilToInt(remainTime).ToString();
				SetRemainCoolTimeText(remainString);

			}
		}
		else
		{
			// Runs on every frame with no cooldown: it turns the press scale back on, sets the
			// overlay to full alpha and hides the time label.
			if (null != remainCoolTimeNGUISprite)
			{
				skillButtonScale.enabled = true;

				if (remainCoolTimeNGUISprite.alpha != 1.0f)
				{
					remainCoolTimeNGUISprite.alpha = 1.0f;
				}

				if (remainTimeNGUILabel.alpha != 0.0f)
				{
					remainTimeNGUILabel.alpha = 0.0f;
				}
			}
		}
	}

	/// <summary>
	/// The name the skill manager starts a skill's cooldown under (OnSkillActivate).
	/// </summary>
	public void StartCoolDown()
	{
		OnSkillActivate();
	}

	/// <summary>
	/// Ends a running cooldown; the next Update puts the button back to its idle look.
	/// </summary>
	public void CancelCoolDown()
	{
		remainTime = 0.0f;
	}

	public bool IsCoolingDown()
	{
		return remainTime > 0.0f;
	}

	/// <summary>
	/// The button takes touches (and shows its outline) or not.
	/// </summary>
	public void SetEnable(bool enable)
	{
		// The collider exists only after RefreshCollider has run.
		if (null != skillBoxCollider)
		{
			skillBoxCollider.enabled = enable;
		}
		SetOutlineEnabled(enable);
	}

	/// <summary>
	/// A new cool time for the next cooldowns.
	/// </summary>
	public void UpdateCoolDown(float coolTime)
	{
		// Also changes the divisor for the fill of a running cooldown: with 5 seconds left and a
		// new value of 20, the fill becomes 0.25.
		skillCoolTime = coolTime;
	}

	/// <summary>
	/// A skill locked until a level shows that level on the button and takes no touches; 0 unlocks it.
	/// </summary>
	public void SetLockLevel(int lockLevel)
	{
		InitSkillUI();
		// For example, 5 shows "Lv.5" in the count label, which is the same label the skill count
		// uses.
		bool locked = lockLevel > 0;
		skillCountNGUILabel.gameObject.SetActive(locked);
		if (locked)
		{
			skillCountNGUILabel.text = "Lv." + lockLevel;
		}
		SetEnable(!locked);
	}
}
