/*
 * Holds the widgets for one partner entry in a scrolling list, plus the partner record and a user
 * id. On wake it finds the UI root and fills both skill heading labels with text looked up from
 * the game database.
 */
using UnityEngine;

public class PartnerUIScrollPartnerInfo : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite gradeIcon;
	public UILabel activeSkillLabel;
	public UILabel passiveSkillLabel;
	public UILabel activeSkillTitleLabel;
	public UILabel passiveSkilTitlelLabel;
	public Transform characterSlot;
	public GameObject remainTimeBG;
	public UILabel remainTimeLabel;
	public GameObject JoinCombatIcon;
	
	private GameObject uiRoot;
	private GameObject cachedGameObject;
	public Player partnerInfo;
	private long userID;
	
	// Use this for initialization
	void Awake()
	{
		uiRoot = GameObject.Find(Defines.UIRootPath);
		// Awake runs as soon as the object is created, so the game database must already hold
		// these texts by then.
		activeSkillTitleLabel.text = AbstractSingleton<GameDB>.Instance.GetText(Defines.Skill_Active);
		passiveSkilTitlelLabel.text = AbstractSingleton<GameDB>.Instance.GetText(Defines.Skill_Passive);
	}
}
