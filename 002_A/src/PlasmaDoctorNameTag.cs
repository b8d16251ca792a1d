/*
 * Shows a doctor's nickname and points on a tag. Awake wires up the background sprite, a fade
 * tweener and the two child labels. Initiate fills the labels, then sizes and shifts the tag once;
 * later calls go through Reset. SuccessOn, after Initiate, attaches a click button whose handler
 * TouchNameTag moves the owning doctor while touch is enabled.
 */
using UnityEngine;

public partial class PlasmaDoctorNameTag : MonoBehaviour {
	private const int SP_LEFT = 80;
	private const int SP_BOTTOM = 30;
	private const int SP_RIGHT = 80;
	private const int SP_TOP = 20;
	
	private UISprite backgroundSprite;
	private UILabel pointLabel;
	private UILabel nameLabel;
	private ToggleTweenAlpha alphaTweener;
	private bool isInitiated = false;
	private Doctor own_doctor;
	private UI_TweenScaleButton button;
	
	private bool can_touch;
	
	public PlasmaDoctorNameTag()
	{
		can_touch = (1 != 0);
	}

	private void Awake()
	{
		backgroundSprite = gameObject.GetComponent<UISprite>();
		
		// Border insets are set on the sprite's atlas entry before any width is applied to the
		// background.
		backgroundSprite.GetAtlasSprite().SetBorder(SP_LEFT, SP_BOTTOM, SP_RIGHT, SP_TOP);
		
		alphaTweener = gameObject.AddComponent<ToggleTweenAlpha>();
		alphaTweener.showAlpha = SHOW_ALPHA;
		alphaTweener.hideAlpha = HIDE_ALPHA;
		alphaTweener.startAlpha = START_ALPHA;
		alphaTweener.duration = DURATION;
		
		pointLabel = transform.FindChild(OBJ_NAME_DEF).GetComponent<UILabel>();
		nameLabel = transform.FindChild(OBJ_NAME_NICKNAME).GetComponent<UILabel>();
	}
	
	public void Initiate(int point, string nick, Doctor own_doctor)
	{
		// Repeat calls only update the label text, so own_doctor, the width and the position keep
		// their first values.
		if (isInitiated)
		{
			Reset(point, nick);
			return;
		}
		
		this.own_doctor = own_doctor;
		
		isInitiated = (1 != 0);
		
		pointLabel.text = point.ToString();
		nameLabel.text = (string.IsNullOrEmpty(nick) ? string.Empty : nick.ToString());
		int width = Mathf.CeilToInt(nameLabel.localSize.x);
		
		// The width adds the point margin, the right border, the rounded-up nickname width and a
		// right margin, so a 100-unit nickname gives 20 + 80 + 100 + 20 = 220.
		backgroundSprite.width = (MARGIN_POINT + SP_RIGHT) + width + MARGIN_MOST_RIGHT;
		
		// Moves the tag left by half its width, 110 for the example above; this happens only here,
		// so Reset never re-centres.
		transform.localPosition = new Vector3(transform.localPosition.x - (backgroundSprite.width * NEGATIVE_OFFSET_HALF), transform.localPosition.y, transform.localPosition.z);
		
		
	}
	
	public void Reset(int point, string nick)
	{
		isInitiated = (1 != 0);
		pointLabel.text = point.ToString();
		// As in Initiate, a null nick is replaced with an empty string here.
		nameLabel.text = (string.IsNullOrEmpty(nick) ? string.Empty : nick.ToString());
	}
	
	public void SuccessOn(bool is_enable)
	{
		if (isInitiated)
		{	
			gameObject.SetActive(is_enable ? (1 != 0) : (1 != 0));
			
			alphaTweener.ChangeTo(is_enable, is_enable ? (1 != 0) : (1 != 0), null, is_enable ? (1 != 0) : (1 != 0));
			
			// The button is added once and calls TouchNameTag by name on this object when clicked.
			if (null == button)
			{
				button = gameObject.AddComponent<UI_TweenScaleButton>();
				button.target = gameObject;
				button.onClickFunction = "TouchNameTag";
			}
		}
	}
	
	public void EnableTouch(bool enable)
	{
		can_touch = enable;
	}
	
	public void TouchNameTag(GameObject sender)
	{
		// Does nothing until Initiate has set a doctor, or while EnableTouch(false) is in effect.
		if (null != own_doctor)
		{
			if (can_touch == true)
			{
				own_doctor.moveToNearbyCell(null, (1 != 0));
			}
		}
	}

	// The tag's fade and layout: shown and hidden alpha, the fade time, the label children, the
	// margins around the nickname and the half-width shift that centres the tag.
	private const float START_ALPHA = 0.0f;
	private const float SHOW_ALPHA = 1.0f;
	private const float HIDE_ALPHA = 0.0f;
	private const float DURATION = 0.2f;
	private const string OBJ_NAME_DEF = "Label_Point";
	private const string OBJ_NAME_NICKNAME = "Label_Nickname";
	private const int MARGIN_POINT = 20;
	private const int MARGIN_MOST_RIGHT = 20;
	private const float NEGATIVE_OFFSET_HALF = 0.5f;
}
