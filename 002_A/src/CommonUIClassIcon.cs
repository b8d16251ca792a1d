/*
 * Shows a class icon on a child sprite found in Awake, so Awake must run before any icon setter.
 * The sprite comes from a player's class, from a GameDB lookup by class ID, or from the
 * administrator icon for a mail sender, and the player and status are kept for callers to read
 * back.
 */
using UnityEngine;

public class CommonUIClassIcon : MonoBehaviour
{
	private UISprite m_icon;

	private Player m_info;

	private GameDB.PC_Status m_pcStatus;

	private UI_TweenScaleButton m_tweenScaleBtn;

	private void Awake()
	{
		this.m_icon = base.transform.FindChild("icon_class").GetComponent<UISprite>();
	}

	public void SetOnClickFunction(GameObject receiver, string functionName, bool isScalingBtn = true)
	{
		// The button component is added only on the first call; later calls just point it at a new
		// receiver and function.
		if (null == this.m_tweenScaleBtn)
		{
			this.m_tweenScaleBtn = base.gameObject.AddComponent<UI_TweenScaleButton>();
		}
		this.m_tweenScaleBtn.SetOnClickFunction(receiver, functionName);
		this.m_tweenScaleBtn.EnableScaling(isScalingBtn, false);
	}

	public Player GetPlayerInfo()
	{
		return this.m_info;
	}

	public GameDB.PC_Status GetPCStatus()
	{
		return this.m_pcStatus;
	}

	public void SetPlayer(Player info)
	{
		this.m_info = info;
		// info is read directly, so it must not be null.
		this.SetClassIcon(info.byClass);
	}

	public void SetClassIcon(int classID)
	{
		// Class ID 0 skips the database lookup and, like a failed lookup, shows "spt_unknown".
		if (0 != classID && AbstractSingleton<GameDB>.Instance.GetData(classID, out this.m_pcStatus, false))
		{
			this.SetSpriteName(this.m_pcStatus.PartnerIconID);
		}
		else
		{
			this.SetSpriteName("spt_unknown");
		}
	}

	public void SetAtlas(UIAtlas atlas)
	{
		this.m_icon.atlas = atlas;
	}

	public void SetSpriteName(string name)
	{
		this.m_icon.spriteName = name;
	}

	public void SetDefaultIcon()
	{
		this.m_icon.spriteName = "spt_unknown";
	}

	// A mail sent by the game's operators under a sender name: the administrator's icon stands for it.
	public void SetSender(string sender)
	{
		this.m_sender = sender;
		this.SetSpriteName(MailBoxScrollItem.SENDER_ICON_ADMIN);
	}

	private string m_sender;
}
