/*
 * Drives a character-creation screen in which the player picks a background, face and hair and
 * names the character, plus a separate class-browsing mode. Awake caches the panels, localizes the
 * labels and builds one face list and one hair list per background. Init binds a player and a
 * preview object, chooses which panels are on screen and applies the first look. Each arrow touch
 * steps an index with wraparound, and the chosen item is then put on the preview's InventoryBox.
 * TouchCreate checks the name and the cost, sends one request at a time, and holds serverResult at
 * -1 until NetworkCreateCharacterResult stores the server's code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class NewCreateCharUIControl : AbstractTweenGUI<NewCreateCharUIControl>
{

	/// <summary>
	/// Positions within bgNames and within the current face and hair lists. RefreshBG sets the face
	/// and hair indices back to 0, because their lists change with the background.
	/// </summary>
	int selectedBGIndex = 0;
	int selectedFaceIndex =0;
	int selectedHairIndex = 0;
	
	/// <summary>
	/// bgNames, bgSprites, listBloodLine01 and listBloodLine02 are all indexed by selectedBGIndex,
	/// so each must hold the same number of entries (two each, as built in Awake).
	/// </summary>
	string[] bgNames;
	string[] bgSprites;
	string[] thumbSprites;
	
	UILabel labelBGName;
	UISprite spriteBGImage;
	UILabel labelFaceName;
	UILabel labelHairName;
	UILabel labelNickname;
	UIInput inputNickname;
	
	TweenAlpha tweeninput;
	
	Player player;
	
	GameObject classSelection;
	GameObject fakeGO;
	bool isCharNaming = false;
	bool isSend = false;
	bool isCloseMe = false;
	
	Transform rlPanel;
	Transform createCharPanel;
	Transform classSelectionPanel;
	Transform savePanel;
	UISprite classThumb;
	UILabel className;
	UILabel classDesciption;
	Transform bloodline01;
	Transform bloodline02;
	Transform bloodlineSwitch;
	
	List<GameObject> charList;
	GameObject rotatePlane;
	
	/// <summary>
	/// curIndex is the class value being browsed and is kept between Knight and Hacker.
	/// desiredClassRotation is the plane's target yaw; it grows or shrinks by 90 with each step and
	/// is never wrapped.
	/// </summary>
	int curIndex = 0;
	float desiredClassRotation = 0;
	SettingUIControl settingUI;
	
	List<int[]> listBloodLine01 = new List<int[]>();
	List<int[]> listBloodLine02 = new List<int[]>();
	/// <summary>
	/// Face item ids (01) and hair item ids (02) for the current background. RefreshBG replaces
	/// them with the lists from Awake.
	/// </summary>
	int[] curBloodLine01 = new int[(int)HairIndex.Max];
	int[] curBloodLine02 = new int[(int)HairIndex.Max];
	/// <summary>
	/// Stays -1 until TouchSelectClass copies curIndex into it.
	/// </summary>
	int curclassIndex = -1;
	
	/// <summary>
	/// Set to -1 while a create request is in flight and to the server's code once the reply
	/// arrives, so a caller can poll it.
	/// </summary>
	public int serverResult = 0;
	
	public void Init( Player _player, GameObject go, bool _isCharNaming = true, bool _isCloseMe = false )
	{
		player = _player;
		isCharNaming = _isCharNaming;
		isCloseMe    = _isCloseMe;
		AbstractSingleton<Logger>.Instance.DE_LOG( "?? " + _isCloseMe );
		fakeGO = go;
		// The preview object gets an InventoryCharRotate component each time Init runs, so Init is
		// meant to be called once per preview object.
		fakeGO.AddComponent<InventoryCharRotate>().mainCamera = Camera.main;
		
		selectedBGIndex = 0;
		// Resets to the first background and applies its first face and hair. This needs the lists
		// and labels from Awake and the fakeGO that was just stored.
		RefreshBG();
		
		if( _isCloseMe )
		{	
			int str, dex;
			// Only the close-me mode shows the starting-stat panels. The first stat is written to
			// rlPanel and the second to savePanel.
			bool dataResult = GameDB.Formula.GetStartStat( player.byClass, out str, out dex );
			string strFormat = GameDB.GetLocalizedString( "STR_CH_STAT_CHANGER_VALUE" );
			rlPanel.FindChild("STR/Values").GetComponent<UILabel>().text = string.Format( strFormat, str );
			savePanel.FindChild("STR/Values").GetComponent<UILabel>().text = string.Format( strFormat, dex );
		}
		// The two modes are exclusive. Close-me brings rlPanel and savePanel into view and hides
		// the creation panel, and otherwise it is the reverse.
		rlPanel.localPosition = _isCloseMe ? new Vector3(1650, 90, 660) : InGameUIControl.UI_HIDE_POS;
		savePanel.localPosition = _isCloseMe ? new Vector3(74, 33, -272) : InGameUIControl.UI_HIDE_POS;
		createCharPanel.localPosition = _isCloseMe ? InGameUIControl.UI_HIDE_POS : new Vector3(-429, 0, 0);
		
		// When no naming is done, the account name fills the field, the collider is turned off so
		// the field can't be edited, and the special-create button is hidden. TouchCreate still
		// checks that name with CheckNickname.
		if (!_isCharNaming)
		{
			Player myInfo = Network.Instance.GetMyInfo();
			base.transform.FindChild("CreateCharPanel/InputNickname").GetComponent<UIInput>().value = myInfo.accountname;
			base.transform.FindChild ("CreateCharPanel/InputNickname").GetComponent<BoxCollider>().enabled = false;
			base.transform.FindChild ("ButtonCreateSpecial").gameObject.SetActive(false);
			
		}
		// Sets the placeholder blinking to match the field's current content.
		ChangedInputField(true);
		
		AbstractSingleton<Logger>.Instance.DE_LOG("Create character init done!");
	}
	
	
	protected override void Awake()
	{
		base.Awake();
		rlPanel = base.transform.FindChild("RLPanel");
		createCharPanel = base.transform.FindChild("CreateCharPanel");
		savePanel = base.transform.FindChild("SavePanel");
		base.transform.FindChild("CreateCharPanel/ButtonCreate/Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( 1010255 );
		base.transform.FindChild("CreateCharPanel/ButtonCreateSpecial/Label").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( 1010256 );
		// All three panels start off screen, and Init later places the ones that apply.
		rlPanel.localPosition = InGameUIControl.UI_HIDE_POS;
		createCharPanel.localPosition = InGameUIControl.UI_HIDE_POS;
		savePanel.localPosition = InGameUIControl.UI_HIDE_POS;
		labelNickname = base.transform.FindChild("CreateCharPanel/InputNickname/Label").GetComponent<UILabel>();
		tweeninput = labelNickname.GetComponent<TweenAlpha>();
		labelNickname.text = AbstractSingleton<GameDB>.Instance.GetText(1015102);
		inputNickname = base.transform.FindChild("CreateCharPanel/InputNickname").GetComponent<UIInput>();
		
		// The labels and sprites are in matching order: entry 0 is the first background's name and
		// sprite.
		bgNames = new string[2] { AbstractSingleton<GameDB>.Instance.GetText(3019060), AbstractSingleton<GameDB>.Instance.GetText(3019050) };
		bgSprites = new string[2] { "하-1", "하-2" };
		thumbSprites = new string[3] { "하-1", "하-2", "하-3" };
		// Each background gets one face list (01) and one hair list (02). Each list is built from
		// a seed array of HairIndex.Max slots with its first slot set. Background 0 owns entry 0
		// of both lists.
		int[] bloodLineA = new int[(int)HairIndex.Max];
		bloodLineA[0] = 559;
		listBloodLine01.Add(AbstractSingleton<GameDB>.Instance.GetBloodLineItems(bloodLineA, 560));
		int[] bloodLineB = new int[(int)HairIndex.Max];
		bloodLineB[0] = 565;
		listBloodLine01.Add(AbstractSingleton<GameDB>.Instance.GetBloodLineItems(bloodLineB, 561));
		int[] bloodLineC = new int[(int)HairIndex.Max];
		bloodLineC[0] = 555;
		listBloodLine02.Add(AbstractSingleton<GameDB>.Instance.GetBloodLineItems(bloodLineC, 558));
		int[] bloodLineD = new int[(int)HairIndex.Max];
		bloodLineD[0] = 565;
		listBloodLine02.Add(AbstractSingleton<GameDB>.Instance.GetBloodLineItems(bloodLineD, 561));
		labelBGName = base.transform.FindChild("CreateCharPanel/BGPanel/LabelBGName").GetComponent<UILabel>();
		spriteBGImage = base.transform.FindChild("CreateCharPanel/BGPanel/SpriteBGImage").GetComponent<UISprite>();
		labelFaceName = base.transform.FindChild("CreateCharPanel/FacePanel/LabelFaceName").GetComponent<UILabel>();
		labelHairName = base.transform.FindChild("CreateCharPanel/HairPanel/LabelHairName").GetComponent<UILabel>();
		// descIds[t] fills Score/LabelDesc{t}, so there must be a label for every index from 0 up
		// to descIds.Length - 1. The first six labels share one text.
		int[] descIds = new int[] { 3019049, 3019049, 3019049, 3019049, 3019049, 3019049, 3019050, 3019051, 3019052, 3019053, 3019054, 3019055, 3019056, 3019057, 3019058, 3019059, 3019060, 3019061, 3019062, 3019063, 3019064, 3019065, 3019066, 3019067, 3019068, 3019069, 3019070, 3019071, 3019072, 3019073, 3019074, 3019075, 3019076, 3019077, 3019078, 3019079, 3019080, 3019081, 3019100 };
		for (int t = 0; t < descIds.Length; t++)
			base.transform.FindChild("Score/LabelDesc" + t.ToString()).GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( descIds[t] );
		
		base.transform.FindChild("ClassSelectionPanel/SaveLabel").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(3019082);
		base.transform.FindChild("ClassSelectionPanel/SaveLabel/Info").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(3019083);
		bloodline01 = base.transform.FindChild("ClassSelectionPanel/Bloodline01");
		bloodline02 = base.transform.FindChild("ClassSelectionPanel/Bloodline02");
		classSelectionPanel = base.transform.FindChild("ClassSelectionPanel");
		bloodlineSwitch = classSelectionPanel.FindChild("BackPlane");
	}
	
	/// <summary>
	/// The arguments are stored before the early return, so the plane and the models are kept even
	/// when the panel is turned off. The bloodline panels are shown only when class selection is
	/// hidden.
	/// </summary>
	public void ShowClassSelection( bool on, GameObject rotationPlane, List<GameObject> charList )
	{
		this.charList = charList;
		rotatePlane = rotationPlane;
		bloodline01.gameObject.SetActive(!on);
		bloodline02.gameObject.SetActive(!on);
		classSelectionPanel.gameObject.SetActive(on);
		if (!on)
			return;
		
		classSelectionPanel.FindChild("Class/ClassName").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( 3019084 );
		classThumb = classSelectionPanel.FindChild("Class/ClassThumb").GetComponent<UISprite>();
		className = classSelectionPanel.FindChild("Class/ClassTitle").GetComponent<UILabel>();
		classDesciption = classSelectionPanel.FindChild("Class/ClassDesc").GetComponent<UILabel>();
		desiredClassRotation = 0f;
		// Browsing always starts again at Knight, with the plane's target yaw set back to zero.
		curIndex = (int)Definitions.Class.Knight;
		UpdateClassInfo();
		
	}
	
	void UpdateClassInfo()
	{
		// The class's offset from the first browsable class selects the header text (3019085 +
		// offset) and the thumbnail. A class whose offset falls outside thumbSprites keeps the
		// previous thumbnail.
		int cla = curIndex - 2;
		GameDB.PC_Status curStatus;
		bool result = AbstractSingleton<GameDB>.Instance.GetData( curIndex, out curStatus, false );
		className.text = "< " + AbstractSingleton<GameDB>.Instance.GetText( curStatus.ClassNameID ) + ">";
		classDesciption.text = AbstractSingleton<GameDB>.Instance.GetText( 3019085 + cla ) + "\n" + AbstractSingleton<GameDB>.Instance.GetText( curStatus.ClassDescID );
		if (thumbSprites != null)
		{
			if (cla >= 0 && cla < thumbSprites.Length)
				classThumb.spriteName = thumbSprites[cla];
		}
		
		// charList[i] is the model for class value i + 2. Only that model can be spun by hand and
		// plays Victory. Every model is first set back to its identity rotation.
		for (int i = 0; i < charList.Count; i++)
		{
			bool on = (i + 2) == curIndex;
			InventoryCharRotate cr = charList[i].GetComponent<InventoryCharRotate>();
			if (cr != null)
				cr.enabled = on;
			charList[i].transform.localRotation = Quaternion.identity;
			
			if (on)
			{
				ActionObject act = charList[i].GetComponent<ActionObject>();
				if ( act != null )
					act.SetAction( ActionIndex.Victory, true, on, 0f, false, 0f, null, 1f, 1f, 0, null, 1f );
			}
		}
		// The bloodline switch is shown only while Knight is browsed.
		bloodlineSwitch.gameObject.SetActive(curIndex == (int)Definitions.Class.Knight);
		
		// The running rotation loop is stopped before a new one starts, because the old loop keeps
		// turning toward its stale targets forever. Stopping by name works because the coroutine
		// is always started by name.
		StopCoroutine("RotateCharacterInvoke");
		StartCoroutine("RotateCharacterInvoke");
	}
		
	
	void TouchPrevClass( GameObject sender )
	{
		// Steps back one class and one quarter turn. Going back from Knight wraps to Hacker, while
		// the plane keeps turning the same way.
		desiredClassRotation -= 90f;
		curIndex -= 1;
		if (curIndex < (int)Definitions.Class.Knight)
			curIndex = (int)Definitions.Class.Hacker;
		
		UpdateClassInfo();
	}
	void TouchNextClass( GameObject sender )
	{
		// Steps forward one class and one quarter turn. Going forward from Hacker wraps to Knight.
		desiredClassRotation += 90f;
		curIndex += 1;
		if (curIndex > (int)Definitions.Class.Hacker)
			curIndex = (int)Definitions.Class.Knight;
		
		UpdateClassInfo();
	}
	
	IEnumerator RotateCharacterInvoke()
	{
		Transform planeTrans = rotatePlane.transform;
		Vector3 newPlaneRot  = new Vector3(0f, desiredClassRotation, 0f);
			
		// The current model and the next two around the ring of four each get a fixed facing. For
		// example, at offset 3 the current model is charList[3], the next is (3 + 1) % 4 = 0 and
		// the one after is (3 + 2) % 4 = 1. The fourth model is not moved.
		Transform handsome = charList[curIndex - (int)Definitions.Class.Knight].transform.parent;
		Transform hotGirl = charList[(curIndex - (int)Definitions.Class.Knight + 1) % 4].transform.parent;
		Transform sexyMan = charList[(curIndex - (int)Definitions.Class.Knight + 2) % 4].transform.parent;
		
		// The loop never ends by itself, so UpdateClassInfo is what stops it. The plane turns at
		// 120 degrees per second and the models at 90.
		while (true)
		{
			RotateCharacterTowards(planeTrans, newPlaneRot, 120f);
			RotateCharacterTowards(handsome, new Vector3(0f, 90f, 0f), 90f);
			RotateCharacterTowards(hotGirl, new Vector3(0f, 270f, 0f), 90f);
			RotateCharacterTowards(sexyMan, new Vector3(0f, 180f, 0f), 90f);
			yield return null;
		}
	}
	
	void RotateCharacterTowards(Transform tr, Vector3 to, float speed = 360)
	{
		// The sign of the adjusted difference sets the turn direction. The step is capped at speed
		// × deltaTime, so the turn never passes the target. For example, with a difference of 30,
		// speed 90 and deltaTime 0.02, the step is 1.8; with a difference of -1, the step is -1
		// and the target is reached.
		float diffRot = Definitions.GetDegreeDifferenceY(to.y - tr.eulerAngles.y);
		float moveRot = 0;
		if (diffRot > 0)
			moveRot = Mathf.Min(diffRot, speed * Time.deltaTime);
		else
			moveRot = -Mathf.Min(Mathf.Abs(diffRot), speed * Time.deltaTime);
		
		Vector3 rot = tr.eulerAngles;
		// Only yaw is kept; pitch and roll are set to zero on every step.
		rot.x = 0f;
		rot.z = 0f;
		rot.y += moveRot;
		tr.eulerAngles = rot;
	}
	
	public int GetSelectedClass()
	{
		return curclassIndex;
	}
	
	
	void TouchSelectClass( GameObject sender )
	{		
		// Only this touch commits the browsed class; GetSelectedClass returns -1 (none picked, which
		// the intro lab waits on) until it is pressed.
		curclassIndex = curIndex;
	}
	
	
	public void RefreshBG()
	{
		labelBGName.text 	= bgNames[selectedBGIndex];
		spriteBGImage.spriteName = bgSprites[selectedBGIndex];
		// Switching the background changes the face and hair lists, so both indices go back to 0
		// before the look is applied again.
		curBloodLine01 = listBloodLine01[selectedBGIndex];
		curBloodLine02 = listBloodLine02[selectedBGIndex];
		selectedFaceIndex = 0;
		selectedHairIndex = 0;
		
		SetFaceName();
		RefreshHair();
	}
	
	void SetFaceName()
	{
		GameDB.Items iteObject;
		// If the item lookup fails, the label and the preview stay as they were. The preview gets
		// the item in its Face slot only when fakeGO is set and not destroyed.
		int id = curBloodLine01[selectedFaceIndex];
		if( AbstractSingleton<GameDB>.Instance.GetData( id, out iteObject, true ) )
		{
			labelFaceName.text = AbstractSingleton<GameDB>.Instance.GetText( iteObject.ItemNameID );
			if( fakeGO )
			{
				CommonItem iteComm = new CommonItem();
				iteComm.itemid = id;
				iteComm.slot = (byte)ItemPart.Face;
				fakeGO.GetComponent<InventoryBox>().PutItem( (ItemPart) iteComm.slot, iteComm );
			}
		}
	}
	
	void RefreshHair()
	{	
		GameDB.Items iteObject;
		// Same as SetFaceName, but it reads the hair list and fills the Head slot.
		int id = curBloodLine02[selectedHairIndex];
		if( AbstractSingleton<GameDB>.Instance.GetData( id, out iteObject, true ) )
		{
			labelHairName.text = AbstractSingleton<GameDB>.Instance.GetText( iteObject.ItemNameID );
			if( fakeGO )
			{
				CommonItem iteComm = new CommonItem();
				iteComm.itemid = id;
				iteComm.slot = (byte)ItemPart.Head;
				fakeGO.GetComponent<InventoryBox>().PutItem( (ItemPart) iteComm.slot, iteComm );
			}
		}
	}
	
	public void TouchGenderButton( GameObject sender )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("TouchGenderButton");
		
		// Left and right wrap around the backgrounds. For example, with two entries, Left from 0
		// goes to 1 and Right from 1 goes to 0. A sender with any other name leaves the index
		// alone, but RefreshBG still resets the face and hair.
		int maxCount = (int)bgNames.Length-1;
		
		if( sender.name == "ButtonLeft" )
		{
			selectedBGIndex = (selectedBGIndex-1 < 0) ? maxCount : selectedBGIndex-1;
		}
		else if( sender.name == "ButtonRight" )
		{
			selectedBGIndex = (selectedBGIndex+1 > maxCount) ? 0 : selectedBGIndex+1;
		}
		
		RefreshBG();
	}
	
	public void TouchFaceButton( GameObject sender )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("TouchFaceButton");
		
		string indexStr = sender.name.Substring(sender.name.Length-1, 1);
	
		// Wraps within the current face list. Like every arrow handler here, it only reacts to
		// senders named exactly ButtonLeft or ButtonRight.
		int maxCount = (int)curBloodLine01.Length-1;
		
		if( sender.name == "ButtonLeft" )
		{
			selectedFaceIndex = (selectedFaceIndex-1 < 0) ? maxCount : selectedFaceIndex-1;
		}
		else if( sender.name == "ButtonRight" )
		{
			selectedFaceIndex = (selectedFaceIndex+1 > maxCount) ? 0 : selectedFaceIndex+1;
		}
		
		
		SetFaceName();
	}
	
	public void TouchHairButton( GameObject sender )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("TouchHairButton");
		
		string indexStr = sender.name.Substring(sender.name.Length-1, 1);
	
		// Wraps within the current hair list and leaves the face untouched.
		int maxCount = (int)curBloodLine02.Length-1;
		
		if( sender.name == "ButtonLeft" )
		{
			selectedHairIndex = (selectedHairIndex-1 < 0) ? maxCount : selectedHairIndex-1;
		}
		else if( sender.name == "ButtonRight" )
		{
			selectedHairIndex = (selectedHairIndex+1 > maxCount) ? 0 : selectedHairIndex+1;
		}
		
		
		RefreshHair();
	}
	
	public void TouchCreate( GameObject sender )
	{
		// Senders other than the two create buttons keep the default of 0, which means a normal
		// creation.
		byte specialCreate = 0; //일반캐릭생성
		if( sender.name == "ButtonCreateSpecial" ) //스페셜캐릭생성
		{
			specialCreate = 1;
		}
		else if( sender.name == "ButtonCreate" ) //일반캐릭생성
		{
			specialCreate = 0;
		}
		
		
		string name = inputNickname.value;
		// An empty name is refused only in naming mode. After that, every path must pass
		// CheckNickname and the bad-word filter, each failure showing its own popup.
		if( isCharNaming )
		{
			if ( string.IsNullOrEmpty( name ) )
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( AbstractSingleton<GameDB>.Instance.GetText( 1015086 ), AbstractSingleton<GameDB>.Instance.GetText( 1015090 ), true );
				return;
			}
		}
		
		if( !CheckNickname(name) )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( AbstractSingleton<GameDB>.Instance.GetText( 1015085 ), AbstractSingleton<GameDB>.Instance.GetText( 1015090 ), true );
			return;
		}
		
		if( AbstractSingleton<GameDB>.Instance.IsBadSentence(true, name) )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( AbstractSingleton<GameDB>.Instance.GetText( 1015085 ), AbstractSingleton<GameDB>.Instance.GetText( 1013904 ), true );
			return;
		}
		
		// Only a special creation checks the cost. The two outputs of GetStartStat are taken as
		// the gold and cash amounts, and a special creation from the special button needs the cash
		// amount. If the player can't pay, CreateCharacter is not called.
		bool isEnoughMoney = true;
		if( specialCreate != 0 )
		{
			int nCash, nGold;
			bool result = GameDB.Formula.GetStartStat(player.byClass, out nGold, out nCash);
			if (specialCreate == 1)
			{
				if (!Network.Instance.CanBuy(Currency.Cash, nCash, false))
				{
					isEnoughMoney = false;
				}
			}
			else if (specialCreate == 2)
			{
				if (!Network.Instance.CanBuy(Currency.Gold, nGold, false))
				{
					isEnoughMoney = false;
				}
			}
		}
		
		
		if( isEnoughMoney )
			CreateCharacter(specialCreate);
	}
	
	
	/// <summary>
	/// Loops over the characters and stops at the first one it rejects. An empty name passes, and a
	/// null name throws NullReferenceException at ToCharArray.
	/// </summary>
	public static bool CheckNickname( string _nickname, bool _checkNicknameOnlyEng = true )
	{
		bool isRight = true;
		// When the game's English-only setting is on, only ASCII digits and letters are allowed,
		// plus underscore when the second argument is true (the default). For example, "Abc_1"
		// passes by default and fails when the argument is false.
		if( AbstractSingleton<GameDB>.Instance.GetOtherData().checkNicknameOnlyEng )
		{
			char[] charArr = _nickname.ToCharArray();
			if( _checkNicknameOnlyEng )
			{
				foreach( char c in charArr )
				{
					int unicodeVal = (int)c;
					if((unicodeVal < 48 || unicodeVal > 57) 
						&& (unicodeVal < 65  || unicodeVal > 90 )
						&& (unicodeVal < 97  || unicodeVal > 122)
						&& unicodeVal != 95 // 언더바 허용
						)
					{
						isRight = false;
						break;           
					}
				}
			}
			else
			{
				foreach( char c in charArr )
				{
					int unicodeVal = (int) c;
					if((unicodeVal < 48 || unicodeVal > 57) 
						&& (unicodeVal < 65  || unicodeVal > 90 )
						&& (unicodeVal < 97  || unicodeVal > 122))
					{
						isRight = false;
						break;
					}
				}
			}
		}
		else
		{
			// When the setting is off, any character except a plain space is allowed. For example,
			// "Abc 1" fails.
			char[] charArr = _nickname.ToCharArray();
			foreach( char c in charArr )
			{
				int unicodeVal = (int) c;
				if( unicodeVal == 32 )
				{
					isRight = false;
					break;
				}
			}
		}
		
		return isRight;
	}
	
	
	
	
	
	
	void CreateCharacter( byte specialCreate )
	{
		// The name that is sent and logged is the nickname label's text, not the input's value.
		if( isCharNaming )
		{
			if( string.IsNullOrEmpty( labelNickname.text ) )
				return;
		}
		
		// isSend lets only one request go out until NetworkCreateCharacterResult clears it, so
		// repeated touches are dropped. The handler is given the result method's name as text.
		if (!isSend)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Create Char Name : "+ labelNickname.text);

			isSend = true;
			serverResult = -1;
			CallbackHandler handler = new CallbackHandler( base.gameObject, "NetworkCreateCharacterResult", true );
			// Naming mode sends the name. The other mode sends no name but passes the
			// special-creation flag. Both send the selected face and hair entries as bytes.
			if (isCharNaming)
				Network.Instance.CreateCharacter(player.slot, labelNickname.text, player.byClass, (byte)curBloodLine01[selectedFaceIndex], (byte)curBloodLine02[selectedHairIndex], handler);
			else
				Network.Instance.CreateCharacterClass(player.slot, player.byClass, (byte)curBloodLine01[selectedFaceIndex], (byte)curBloodLine02[selectedHairIndex], specialCreate, handler);
		}
	}
	
	void NetworkCreateCharacterResult(object value)
	{
		// Clearing isSend first allows a new attempt whether the request succeeded or failed.
		isSend = false;
		serverResult = (int)value;
		if (serverResult == (int)CONSTANTS.ERROR_INFO.SUCCESS)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ch " + serverResult);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("create char result " + serverResult);
			// A result of 0 shows its own message. Any other failure shows its code in the
			// message.
			if( serverResult == 0 )
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( string.Empty, 
					AbstractSingleton<GameDB>.Instance.GetText( 1015089 ), true );
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText( string.Empty, 
					AbstractSingleton<GameDB>.Instance.GetText( 1015091 ) + " : " + serverResult + "]", true );
			}
		}
	}
	
	public void TouchLoadData( GameObject sender )
	{
		// The options UI is made from its prefab only the first time, while still inactive, and
		// then reused. A touch while it is already open does nothing.
		if (null == settingUI)
		{
			GameObject obj = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPTION_UI, typeof(GameObject), true)) as GameObject;
			obj.transform.localScale = UnityEngine.Vector3.one;
			obj.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
			obj.SetActive(false);
			settingUI = obj.GetComponent<SettingUIControl>();
		}

		if(settingUI.gameObject.activeInHierarchy)
			return;

		settingUI.gameObject.SetActive(true);
		settingUI.Show();
	}
	
	
	public override bool BackKeyFunction()
	{
		// While a common popup is open, the back key is reported as handled but nothing closes.
		// Otherwise an open options UI is cancelled first, and only then does the base behaviour
		// run.
		if( IsMessagePopupExsit() )
		{
			return true;
		}		
		if( null != settingUI )
		{
			if( settingUI.gameObject.activeInHierarchy )
			{
				settingUI.TouchCancel(null);
				return true;
			}
		}

		return base.BackKeyFunction();
	}

	// The hair (bloodline) choices of one background.
	enum HairIndex { First, Second, Third, Max }

	/// <summary>
	/// The nickname prompt blinks while the field is empty and stands still once a name is typed.
	/// </summary>
	public void ChangedInputField(bool changed)
	{
		// Turning the tween off stops the label at whatever alpha it had reached, so the alpha is
		// set back to fully visible once a name is present.
		bool isEmpty = string.IsNullOrEmpty(inputNickname.value);
		tweeninput.enabled = isEmpty;
		if (!isEmpty)
		{
			labelNickname.alpha = 1f;
		}
	}

	bool IsMessagePopupExsit()
	{
		return AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown();
	}
}
