/*
 * Builds and fills a character-info panel from NGUI labels and sprites that are created in code.
 * Awake loads the fonts and points the close button at a popup object found by scene path. It then
 * creates every stat label at fixed coordinates and keeps the value labels in a dictionary keyed
 * by stat. SetCharacterData needs those labels to exist already: it writes a player's level, name,
 * class and stats into them, then rebuilds two rows of skill buttons whose x positions come from
 * the current counts of the active and passive lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryPopupCharacterInfoUI : MonoBehaviour 
{
	// Atlas를 로딩할 폴더나 파일 경로
	private const string PREFAB_SKILL_INFO_ATLAS = "UI/Inventory_Skill_CharInfo/AtlasInventorySkillCharInfo";
	
	
	
	// Open Close 버튼
	public UI_TweenScaleButton CloseButton;
	
	// UI_InventoryPopupCharacterInfo 스크립트가 작성된 게임오브젝트
	// Callback 메소드를 호출할 때 필요
	private GameObject mBasePopupGameObject;
	
	
	// 폰트 이름을 기준으로 각각의 폰트들을 담아놓을 Dictionary
	private Dictionary<string, UIFont> mFontList = new Dictionary<string, UIFont> ();
	
	
	// 이하 캐릭터 스테이터스들을 문맥으로 가지고 있는 각종 UILabel
	private enum CharStats
	{
		LEVEL,
		NICKNAME,
		CLASS_NAME,
		
		HP,
		CRITICAL,
		ANTI_CRITICAL,
		HIT,
		EVADE,
		ATTACK,
		DEFENCE,
		ATTACK_SPD,
		ATTACK_RADIUS,
		SPEED
	}
	
	// CharStats enum이 키가 되어 해당 글자를 나타내는 라벨
	private Dictionary<CharStats, UILabel> mWordLabels = new Dictionary<CharStats, UILabel> ();
	
	
	
	
	
	/// <summary>
	/// Buttons created by the last SetCharacterData call. Each list's current count picks the next
	/// button's slot in its row, and RemoveAllSkillButtons destroys and empties both lists.
	/// </summary>
	private List<GameObject> mActiveSkillButtons = new List<GameObject> ();
	private List<GameObject> mPassiveSkillButtons = new List<GameObject> ();
	
	private int TEST = 50101;
	void Awake () 
	{	
		// GameObject.Find returns null when nothing sits at this path. The object it finds
		// receives the close click and every skill click.
		mBasePopupGameObject = GameObject.Find("PopupItemInfoCanvas/AnchorCenter/PanelItemInfo");
		
		// The close button is set up with this target object and the method name below, not with
		// this component.
		CloseButton.name = "CloseButton";
		CloseButton.target = mBasePopupGameObject;
		CloseButton.onClickFunction = "OnClickCloseButton";
		
		string [] fontPrefabName = new string [] {
			CONSTANTS.PREFAB_FONT1,
			CONSTANTS.PREFAB_FONT2,
			CONSTANTS.PREFAB_FONT3,
			CONSTANTS.PREFAB_FONT4,
			CONSTANTS.PREFAB_FONT6
		};
		
		
		// Each font prefab is loaded and its UIFont stored under a key taken from its path, so
		// later code can fetch fonts by CONSTANTS.FONT_NAME_* names.
		int fontArraySize = fontPrefabName.Length;
		for( int i = 0; i < fontArraySize; ++i )
		{
			GameObject fontPrefab = AbstractSingleton< ResourceManager >.Instance.Load( fontPrefabName[i], typeof(GameObject) ) as GameObject;
			
			// The key is the last path segment, so a path "Fonts/Title" is stored as "Title". Two
			// paths ending in the same segment would make Add throw, and a name that matches no
			// segment makes the indexer lookups below throw.
			string [] fontNameSplitText = fontPrefabName[i].Split('/');
			
			mFontList.Add(fontNameSplitText[ fontNameSplitText.Length - 1 ], fontPrefab.GetComponent<UIFont>());
		}
		
		
		// 레이블 초기화 코드
		
		// 스테이터스 표시 위치, 문맥
		const float statStartX = 1043;
		const float statStartY = 494;
		const float statGap = 30;
		
		
		// The LEVEL label starts as "Level." and SetCharacterData later replaces that text with
		// the level number. The nickname and class labels start empty.
		mWordLabels.Add( CharStats.LEVEL, CreateLabel(gameObject, 1043, 368, "Level.", 32, mFontList[ CONSTANTS.FONT_NAME_1 ], UIWidget.Pivot.Left, 3, new Vector3(212, 212, 216) ).GetComponent<UILabel>() );
		mWordLabels.Add( CharStats.NICKNAME, CreateLabel(gameObject, 1254, 368, string.Empty, 32, mFontList[ CONSTANTS.FONT_NAME_1 ], UIWidget.Pivot.Left, 3, new Vector3(212, 212, 216) ).GetComponent<UILabel>() );
		mWordLabels.Add( CharStats.CLASS_NAME, CreateLabel(gameObject, 1455, 368, string.Empty, 32, mFontList[ CONSTANTS.FONT_NAME_1 ], UIWidget.Pivot.Left, 3, new Vector3(212, 212, 216) ).GetComponent<UILabel>());
		
		
		// Localized captions for the left column of stats. Each entry becomes a caption label plus
		// a number label.
		Dictionary<CharStats, string> statsToString = new Dictionary<CharStats, string> ();
		statsToString.Add(CharStats.HP, GameDB.GetLocalizedString("INV_HP") );
		statsToString.Add(CharStats.CRITICAL, GameDB.GetLocalizedString("INV_CRIT") );
		statsToString.Add(CharStats.ANTI_CRITICAL, GameDB.GetLocalizedString("INV_ANTICRIT") );
		statsToString.Add(CharStats.HIT, GameDB.GetLocalizedString("INV_HIT") );
		statsToString.Add(CharStats.EVADE, GameDB.GetLocalizedString("INV_EVA") );
		
		float currStatX = statStartX;
		float currStatY = statStartY;
		const float statX_Offset = 30;
		
		// Rows are placed in the order the dictionary yields its entries. HP's caption sits at
		// (1043, 494) and its number at (1073, 524), and the next caption starts at y 524.
		foreach( KeyValuePair< CharStats, string > aWord in statsToString )
		{
			GameObject stat = CreateLabel(gameObject, currStatX, currStatY, aWord.Value, 20, mFontList[ CONSTANTS.FONT_NAME_2 ], UIWidget.Pivot.Left, 3, new Vector3(212, 212, 216) );
			GameObject statNumber = CreateLabel(gameObject, currStatX + statX_Offset, currStatY + statGap, "1", 20, mFontList[ CONSTANTS.FONT_NAME_1 ], UIWidget.Pivot.Left, 3, new Vector3(217, 217, 217) );
			
			// Only the number label is stored, because SetCharacterData writes values into it. The
			// caption label is not kept.
			mWordLabels.Add( aWord.Key, statNumber.GetComponent<UILabel>() );
			
			currStatY += statGap;
		}
		
		// The dictionary is reused for the right column, and the start point is reset so both
		// columns begin at the same height.
		statsToString.Clear();
		statsToString.Add(CharStats.ATTACK, GameDB.GetLocalizedString("INV_DAMAGE") );
		statsToString.Add(CharStats.DEFENCE, GameDB.GetLocalizedString("INV_DEF") );
		statsToString.Add(CharStats.ATTACK_SPD, GameDB.GetLocalizedString("INV_ASPD") );
		statsToString.Add(CharStats.ATTACK_RADIUS, GameDB.GetLocalizedString("INV_ARAD") );
		statsToString.Add(CharStats.SPEED, GameDB.GetLocalizedString("INV_SPD") );
		
		currStatX = statStartX;
		currStatY = statStartY;
		
		// Shifts the right column 680 to the right: ATTACK's caption sits at (1723, 494) and its
		// number at (1753, 524).
		const float statX2ndOffset = 680.0f;
		foreach( KeyValuePair<CharStats, string> aWord in statsToString )
		{
			GameObject stat = CreateLabel(gameObject, currStatX + statX2ndOffset, currStatY, aWord.Value, 20, mFontList[ CONSTANTS.FONT_NAME_2 ], UIWidget.Pivot.Left, 3, new Vector3(212, 212, 216) );
			GameObject statNumber = CreateLabel(gameObject, currStatX+ statX2ndOffset + statX_Offset, currStatY + statGap, "1", 20, mFontList[ CONSTANTS.FONT_NAME_1 ], UIWidget.Pivot.Left, 3, new Vector3(217, 217, 217) );
			
			mWordLabels.Add( aWord.Key, statNumber.GetComponent<UILabel>() );
			
			currStatY += statGap;
		}
	}
	
	
	/// <summary>
	/// Needs Awake to have filled mWordLabels, and myPlayer must carry a Parameter component, which
	/// supplies every number shown below.
	/// </summary>
	public void SetCharacterData( Player info, GameObject myPlayer ) {
		Parameter param = myPlayer.GetComponent<Parameter>();
		
		GameDB.PC_Status data;
		// Fills data with the class's status row, which is used for the fallback name and for the
		// class name.
		bool IsExist = AbstractSingleton< GameDB >.Instance.GetData( info.byClass, out data );
		
		// Lv.
		mWordLabels[ CharStats.LEVEL ].text = info.level.ToString();
		
		// NickName
		string Name        = info.playername;
		// A null or empty player name is replaced by the class's default name text.
		Name               = string.IsNullOrEmpty(Name) ? AbstractSingleton< GameDB >.Instance.GetText( data.NameID ) : Name;
		
		// ClassName
		string ClassName   = AbstractSingleton< GameDB >.Instance.GetText( data.ClassNameID );
		
		mWordLabels[ CharStats.NICKNAME ].text = Name;
		mWordLabels[ CharStats.CLASS_NAME ].text = ClassName;
		
		// HP
		mWordLabels[ CharStats.HP ].text = param.GetMAXHP().ToString();
		mWordLabels[ CharStats.CRITICAL ].text = param.CRT.ToString();
		mWordLabels[ CharStats.ANTI_CRITICAL ].text = param.ANTI_CRT.ToString();
		mWordLabels[ CharStats.HIT ].text = param.HIT.ToString();
		mWordLabels[ CharStats.EVADE ].text = param.EVD.ToString();
		mWordLabels[ CharStats.ATTACK ].text = param.ATK.ToString();
		mWordLabels[ CharStats.DEFENCE ].text = param.DEF.ToString();
		mWordLabels[ CharStats.ATTACK_SPD ].text = param.AS.ToString();
		mWordLabels[ CharStats.ATTACK_RADIUS ].text = param.AR.ToString();
		mWordLabels[ CharStats.SPEED ].text = param.RUN.ToString();
		
		
		// Old buttons must go first. Otherwise repeated calls would stack buttons, and the list
		// counts would push new buttons further right.
		RemoveAllSkillButtons();

		GameObject prefabSkillAtlas = AbstractSingleton< ResourceManager >.Instance.Load( CONSTANTS.PREFAB_SKILL_INFO_ATLAS, typeof(GameObject) ) as GameObject;
		// Searches the loaded prefab and its parents for the UIAtlas that every skill sprite below
		// is drawn from.
		UIAtlas atlas = NGUITools.FindInParents<UIAtlas>(prefabSkillAtlas);

		ushort[] SkillList = info.GetSkillList();
		foreach( ushort skillIndex in SkillList )
		{		
			GameDB.Skills skillData;
			if( AbstractSingleton<GameDB>.Instance.GetData(skillIndex, out skillData) )
			{
				// Type2 0 goes to the active row at y 322 and 1 goes to the passive row at y 396.
				// Any other value, or an index GetData does not find, creates no button.
				if( skillData.Type2 == 0)
				{
					GameObject prefab = CreateActiveSkillButton(skillData.S_Level, skillData.MaxLevel, skillData.S_Icon, atlas);
					this.mActiveSkillButtons.Add(prefab);
					// The button's name carries the skill index.
					prefab.name = skillIndex.ToString();
				}
				else if (skillData.Type2 == 1)
				{
					// For passive skills, these icon names are swapped for "none", so the icon is
					// looked up in the atlas under that name instead.
					switch (skillData.S_Icon) {
					case "Button_Skill_SwiftSlash_Disable":
					case "Button_Skill_RapidAction_Disable":
					case "Button_Skill_DarkStrike_Disable":
					case "Button_Skill_FireWall_Disable":
					case "Button_Skill_IceRain_Disable":
					case "Button_Skill_WindBolt_Disable":
						skillData.S_Icon = "none";
						break;
					}
					
					
					GameObject prefab = CreatePassiveSkillButton( skillData.S_Level, skillData.MaxLevel, skillData.S_Icon, atlas);
					this.mPassiveSkillButtons.Add(prefab);
					prefab.name = skillIndex.ToString();
				}
			}
		}

	}
	
	/// <summary>
	/// Destroy only marks the objects for removal, so the lists are cleared afterwards to restart
	/// the slot counts at zero.
	/// </summary>
	public void RemoveAllSkillButtons()
	{
		for (int i = 0; i < mActiveSkillButtons.Count; i++) {
			Destroy(mActiveSkillButtons[i]);
		}
		for (int i = 0; i < mPassiveSkillButtons.Count; i++) {
			Destroy(mPassiveSkillButtons[i]);
		}
		
		mActiveSkillButtons.Clear();
		mPassiveSkillButtons.Clear();
	}
	
	public GameObject CreatePassiveSkillButton( int skillLevel, int maxSkillLevel, string iconSprite, UIAtlas atlas)
	{
		// The background index is skillLevel - 1 clamped to the table. Level 0 gives index 0,
		// level 3 gives index 2, and a level past the table's end uses the last entry.
		string sprite_name = CONSTANTS.PASSIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillLevel-1, 0), CONSTANTS.PASSIVE_SKILL_BACKGROUND.Length - 1)];
		
		
		int skillCount = this.mPassiveSkillButtons.Count;
		
		float newX = 1043f;
		float newY = 396f;
		const float startX = 1043f;
		const float gap = 80f;

		const float globalScale = 0.8f;
		
		// Each earlier passive button moves this one 80 right: the third button (count 2) sits at
		// x 1043 + 160 = 1203.
		newX = startX + gap * skillCount;
		
		GameObject prefabSkillRoot = CreateBlankObject( this.gameObject, newX, newY );
		
		// 스킬 이미지 Sprite 붙이기
		// 주의! 만약 Pivot을 Center로 주지 않을 경우 Skill Root 자체가 UI를 넘어서는 문제가 생김
		GameObject slot = CreateSprite(prefabSkillRoot, 0.0f, 0.0f, atlas, sprite_name, UIWidget.Pivot.Center, 3);
		slot.name = "SLOT";
		
		// 만약에 스케일을 주려면 일단 슬롯의 스케일을 주고 상대 위치를 조정해야 옳바른 위치에 나타남
		slot.transform.localScale = new Vector3(globalScale, globalScale, globalScale);
		
		UISprite slotSprite = slot.GetComponent<UISprite>();
		// Shifts the centre-pivoted, 0.8-scaled slot by half its scaled size so that its top-left
		// corner lands on the root. A 100×100 sprite gives (40, -40), and width and height are
		// halved as integers before scaling.
		slot.transform.localPosition = new Vector3((slotSprite.width / 2) * globalScale, -(slotSprite.height / 2) * globalScale, 0.0f);
		
		
		// 자식으로 스킬 버튼 스프라이트 붙이기
		GameObject skillIcon = CreateSprite(slot, 0.0f, 0.0f, atlas, iconSprite, UIWidget.Pivot.Center, 4);
		// The icon is a child of the slot, so it inherits the 0.8 scale and sits centred on it,
		// drawn one depth above.
		skillIcon.name = "SKILL";
		
		
		// 밑에는 레벨이 들어갈 Label
		//      "0" << 스킬 레벨
		GameObject skillLevelTxt = CreateLabel(prefabSkillRoot, 0.0f, 24.0f, skillLevel.ToString() + "/" + maxSkillLevel.ToString(), 1, mFontList[CONSTANTS.FONT_NAME_3_EUNJIN_BLACK_ASIA], UIWidget.Pivot.Center, 3, new Vector3(238, 238, 238));

		
		// PRESS!!!
		UI_TweenScaleButton clickBehaviour = prefabSkillRoot.AddComponent<UI_TweenScaleButton>();
		// The click is set up with the popup object and the method name "OnClickSkillButton". The
		// skill level text, such as "3/5", is a single-line label at (0, 24) on the root.
		clickBehaviour.SetOnClickFunction(mBasePopupGameObject, "OnClickSkillButton");
		
		
		
		return prefabSkillRoot;
	}
	
	public GameObject CreateActiveSkillButton( int skillLevel, int maxSkillLevel, string iconSprite, UIAtlas atlas )
	{
		// Same construction as the passive button, except for the background table and the row
		// height of y 322.
		string sprite_name = CONSTANTS.ACTIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillLevel-1, 0), CONSTANTS.ACTIVE_SKILL_BACKGROUND.Length - 1)];

		
		
		int skillCount = this.mActiveSkillButtons.Count;
		
		float newX = 1043f;
		float newY = 322f;
		const float startX = 1043f;
		
		const float gap = 80f;

		const float globalScale = 0.8f;
		
		// The slot position advances by 80 per active button already in the list.
		newX = startX + gap * skillCount;
		
		GameObject prefabSkillRoot = CreateBlankObject( this.gameObject, newX, newY );
		
		// 스킬 이미지 Sprite 붙이기
		GameObject slot = CreateSprite(prefabSkillRoot, 0.0f, 0.0f, atlas, sprite_name, UIWidget.Pivot.Center, 3);
		slot.name = "SLOT";
		
		// 만약에 스케일을 주려면 일단 슬롯의 스케일을 주고 상대 위치를 조정해야 옳바른 위치에 나타남
		slot.transform.localScale = new Vector3(globalScale, globalScale, globalScale);
		
		UISprite slotSprite = slot.GetComponent<UISprite>();
		slot.transform.localPosition = new Vector3((slotSprite.width / 2) * globalScale, -(slotSprite.height / 2) * globalScale, 0.0f);
		
		
		// 자식으로 스킬 버튼 스프라이트 붙이기
		GameObject skillIcon = CreateSprite(slot, 0.0f, 0.0f, atlas, iconSprite, UIWidget.Pivot.Center, 4);
		skillIcon.name = "SKILL";
		
		
		// 밑에는 레벨이 들어갈 Label
		//      "0" << 스킬 레벨
		GameObject skillLevelTxt = CreateLabel(prefabSkillRoot, 0.0f, 24.0f, skillLevel.ToString() + "/" + maxSkillLevel.ToString(), 1, mFontList[CONSTANTS.FONT_NAME_3_EUNJIN_BLACK_ASIA], UIWidget.Pivot.Center, 3, new Vector3(238, 238, 238));
		
		// PRESS!!!
		UI_TweenScaleButton clickBehaviour = prefabSkillRoot.AddComponent<UI_TweenScaleButton>();
		clickBehaviour.SetOnClickFunction(mBasePopupGameObject, "OnClickSkillButton");
		
		
		return prefabSkillRoot;
	}
	
	public GameObject CreateSprite( GameObject parent, float x, float y, UIAtlas atlas, string spriteName, UIWidget.Pivot pivot, int depth )
	{
		// The sprite object gets its position from CreateBlankObject, and that position is set
		// again after the UISprite is attached.
		GameObject sprite = CreateBlankObject( parent, x, y );
		UISprite comp = AddSpriteComponent(sprite, atlas, spriteName, pivot, depth);
		
		sprite.transform.localPosition = new Vector3(x, y, 0);
		return sprite;
	}

	public UISprite AddSpriteComponent( GameObject target, UIAtlas atlas, string spriteName, UIWidget.Pivot pivot, int depth )
	{
		UISprite sprite = target.AddComponent<UISprite>();
		
		// The sprite's width and height come from the atlas entry. A name the atlas lacks gives
		// spriteData null and a 0×0 sprite.
		UISpriteData spriteData = atlas.GetSprite(spriteName);
		
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.width = (spriteData != null) ? spriteData.width : 0;
		sprite.height = (spriteData != null) ? spriteData.height : 0;
		
		sprite.pivot = pivot;
		sprite.depth = depth;
		
		return sprite;
	}
	
	public GameObject CreateLabel( GameObject parent, float x, float y, string initString, 
	                              int maxLine, UIFont font, UIWidget.Pivot pivot, int depth, Vector3 color )
	{
		GameObject label = CreateBlankObject(parent, x, y);
		// The color arrives as 0–255 channels and is scaled to Unity's 0–1 range, so 212 becomes
		// about 0.831. Alpha stays at 1.
		Color uiColor = new Color( color.x / 255, color.y / 255, color.z / 255 );
		UILabel comp = AddLabelComponent(label, initString, maxLine, font, pivot, depth, uiColor);
		label.transform.localPosition = new Vector3(x, y, 0.0f);
		return label;
	}

	public GameObject CreateBlankObject( GameObject parent, float x = 0.0f, float y = 0.0f, float z = 0.0f ) {
		// A new GameObject starts at the scene root. Setting its parent keeps its world transform,
		// so scale and position are then reset in local terms under the parent.
		GameObject obj = new GameObject ();
		obj.transform.parent = parent.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = new Vector3 (x, y, z);
		return obj;
	}

	public UILabel AddLabelComponent( GameObject target, string initString, int maxLineCount, 
	                                        UIFont font, UIWidget.Pivot pivot, int depth,
	                                        Color color)
	{
		// The text, line limit, font, pivot, depth and color are all set on the newly added
		// UILabel before it is returned to the caller.
		UILabel label = target.AddComponent<UILabel>();
		
		label.text = initString.ToString();
		label.maxLineCount = maxLineCount;
		label.font = font;
		label.pivot = pivot;
		label.depth = depth;
		label.color = color;
		return label;
	}
}
