/*
 * Drives the character pick screen in its select, create and other scene modes. It builds a column
 * of helmet-icon buttons, one per player, a ring of character models with their weapons, and
 * labels for the picked player's name, description, default weapon and stats. SetPlayerList is the
 * entry point: it records the mode, maps each player's class to an icon and runs CreateGUI, which
 * fills per-index texts and statuses and then builds buttons, models and labels in that order.
 * Every per-player dictionary is keyed by the player's position in players, and selectedIndex
 * reads from all of them. Select, delete and list requests go to the server with a named callback,
 * and the replies feed RefreshPlayerList, which rebuilds the screen from the new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectClassUIControl : AbstractTweenGUI<SelectClassUIControl>
{
	const float ClassButtonOffsetX = 0.9f; 
	const float QuarterTurnAngle = 90f; 
	/// <summary>
	/// Icon sprite name for each player, filled from classIconTable in the same order as players.
	/// </summary>
	private string[] classIconNames;
	private Player[] players;
	private GameObject characterSlot;
	/// <summary>
	/// Set by CreateCharSlot: with n players spaceAngle is 360/n and baseAngle is 270 minus that.
	/// TouchClassButton turns the two into the ring's target y angle.
	/// </summary>
	private float baseAngle = 0;
	private float spaceAngle = 0;
	private GameObject weaponSlot;
	private UISprite classIconSprite;
	/// <summary>
	/// While true, Update turns characterSlot by rotateAngle until rotatedAngle reaches its size.
	/// </summary>
	private bool isRotating = false;
	private GameObject unClippingButtons;
	private Transform deleteButton;
	private Transform createButton;
	private Transform selectButton;
	/// <summary>
	/// The weapon model now shown; SetLabels hides it before showing the newly picked one.
	/// </summary>
	private GameObject activeWeapon = null;
	/// <summary>
	/// These maps are keyed by index in players: buttons, models, and weapons, where the weapon
	/// entry is null for a player without a weapon.
	/// </summary>
	private Dictionary<int, GameObject> classButtons = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> characterObjects = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> weaponObjects = new Dictionary<int, GameObject>();
	private Dictionary<int, string> nameTexts = new Dictionary<int, string>();
	private Dictionary<int, string> descTexts = new Dictionary<int, string>();
	private Dictionary<int, GameDB.PC_Status> pcStatuses = new Dictionary<int, GameDB.PC_Status>();
	/// <summary>
	/// UI labels found in Awake and looked up by these fixed keys in SetLabels.
	/// </summary>
	private Dictionary<string, UILabel> labels = new Dictionary<string, UILabel>();
	private int selectedIndex = 0;
	private int previousIndex = 0;
	private MainManager.CreationSceneType creationSceneType;
	/// <summary>
	/// Last list reply stored by RefreshPlayerList; SetLabels reads lastslot from it, and
	/// TouchCreateButton reads maxslot and the slot list.
	/// </summary>
	private PlayerListCommand.SPlayerListData playerListData = null;	// Network.Instance.GetCharacterList
	/// <summary>
	/// Set by the select and delete requests and cleared in their result callbacks; while it is
	/// set, the touch handlers show a message and return.
	/// </summary>
	private bool isNetworkRequesting = false;	// 네트워크 처리 중이면 true;
	/// <summary>
	/// rotatedAngle counts degrees turned so far, targetAngle is the final y angle and rotateAngle
	/// is the signed turn; all three are reset when a turn ends.
	/// </summary>
	private float rotatedAngle = 0f;
	private float targetAngle = 0f;
	private float rotateAngle = 0f;

	/// <summary>
	/// Maps a class value to its helmet icon. SetPlayerList looks up every player's byClass here,
	/// so a class outside these three throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, string> classIconTable = new Dictionary<int, string>()
	{
		{(int)GameDB.Class.Miner, "Helmet/11001_01_Mining_Helmet_icon"},
		{(int)GameDB.Class.Fighter, "Helmet/11005_01_Sparta_Helmet_icon"},
		{(int)GameDB.Class.Sniper, "Helmet/41005_01_Sopettr_Helmet_icon"}
	};

	/// <summary>
	/// Caches child transforms, labels, the class icon and both slots once, before any list
	/// arrives; the GameObject.Find paths are resolved scene-wide.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		unClippingButtons = base.transform.FindChild("BtnUnClipping").gameObject;
		createButton = base.transform.FindChild("BtnClipping_01/LeftButtons/BtnCreate");
		deleteButton = base.transform.FindChild("BtnClipping_01/LeftButtons/BtnDelete");
		selectButton = base.transform.FindChild("BtnClipping_01/LeftButtons/BtnSelect");
		labels.Add("LabelName", NGUITools.FindInParents<UILabel>(GameObject.Find("Value/ValueName")));
		labels.Add("LabelDesc", NGUITools.FindInParents<UILabel>(GameObject.Find("Value/ValueDesc")));
		labels.Add("LabelDefaultWeaponName", NGUITools.FindInParents<UILabel>(GameObject.Find("Value/ValueWeponName")));
		labels.Add("LabelPower", NGUITools.FindInParents<UILabel>(GameObject.Find("Status/StStatusPower")));
		labels.Add("LabelSpeed", NGUITools.FindInParents<UILabel>(GameObject.Find("Status/StStatusSpeed")));
		labels.Add("LabelRange", NGUITools.FindInParents<UILabel>(GameObject.Find("Status/StStatusRange")));
		labels.Add("LabelCritical", NGUITools.FindInParents<UILabel>(GameObject.Find("Status/StStatusCritical")));
		classIconSprite = NGUITools.FindInParents<UISprite>(GameObject.Find("title_t/IcClass"));
		characterSlot = GameObject.Find("CharacterSlot");
		weaponSlot = GameObject.Find("WeaponSlot");
	}

	/// <summary>
	/// A non-empty list replaces players and rebuilds the whole GUI, while an empty or null list
	/// leaves the current players untouched.
	/// </summary>
	public void SetPlayerList(Player[] playerList, MainManager.CreationSceneType sceneType)
	{
		creationSceneType = sceneType;
		if (playerList != null && playerList.Length > 0)
		{
			players = playerList;
			classIconNames = new string[playerList.Length];
			for (int i = 0; i < playerList.Length; i += 1)
			{
				classIconNames[i] = classIconTable[playerList[i].byClass];
			}
			CreateGUI();
		}
		else
		{
			// In the selection scene an empty list shows the message and asks the server again.
			// The reply comes back through NetworkGetCharacterListResult.
			if (sceneType == MainManager.CreationSceneType.Select) 	// 캐선상황
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2001), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
				CallbackHandler cbh = new CallbackHandler(base.gameObject, "NetworkGetCharacterListResult", true);
				Network.Instance.GetCharacterList(cbh);
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("PlayerList is null.");
			}
		}
	}

	/// <summary>
	/// Names use the player name and level in the select scene, e.g. a level 12 player named Ab
	/// shows "Ab(Lv.12)"; in other modes they use the class name from GameDB.
	/// </summary>
	private void CreateGUI()
	{
		nameTexts.Clear();
		descTexts.Clear();
		pcStatuses.Clear();
		for (int i = 0; i < classIconNames.Length; i += 1)
		{
			int sourceID = players[i].byClass;
			GameDB.PC_Status outValue;
			if (AbstractSingleton<GameDB>.Instance.GetData(sourceID, out outValue))
			{
				string name = string.Empty;
				if (creationSceneType == MainManager.CreationSceneType.Select)
				{
					name = players[i].playername + "(" + "Lv." + players[i].level + ")";
				}
				else
				{
					name = AbstractSingleton<GameDB>.Instance.GetText(outValue.ClassNameID);
				}
				// A class without PC_Status gets no entry in these maps, while SetLabels reads
				// them directly by selectedIndex.
				nameTexts.Add(i, name);
				descTexts.Add(i, AbstractSingleton<GameDB>.Instance.GetText(outValue.ClassDescID));
				pcStatuses.Add(i, outValue);
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("Player data isn't exist. byClass=" + sourceID);
			}
		}
		// Buttons come first because CreateCharSlot sizes the ring from classButtons.Count, and
		// SetLabels needs the models and weapons made by CreateCharSlot.
		CreateClassButton();
		CreateCharSlot();
		SetLabels();
		// The unclipped buttons are hidden in the select scene and shown in the others.
		unClippingButtons.SetActive(MainManager.CreationSceneType.Select == creationSceneType ? false : true);
	}

	/// <summary>
	/// Replays the base entry tween and rebuilds the buttons and labels, which resets the pick to
	/// index 0 and the ring angle to 0; models and weapons stay. Here the unclipped buttons are
	/// hidden only in the create scene.
	/// </summary>
	public override void RestartTweenEffect()
	{
		base.RestartTweenEffect();
		CreateClassButton();
		SetLabels();
		unClippingButtons.SetActive(MainManager.CreationSceneType.Create == creationSceneType ? false : true);
	}

	/// <summary>
	/// Destroys the old buttons and makes one per icon name from the BtnClass prefab, each one
	/// sliding down into place and fading in.
	/// </summary>
	private void CreateClassButton()
	{
		foreach (KeyValuePair<int, GameObject> it in classButtons)
		{
			if (it.Value)
			{
				Destroy(it.Value);
			}
		}
		classButtons.Clear();
		GameObject obj = AbstractSingleton<ResourceManager>.Instance.Load("Prefabs/BtnClass", typeof(GameObject), true) as GameObject;
		Transform parent = base.transform.FindChild("BtnClipping_01/PartsBtnClass");
		Vector3 orgScale = new Vector3(0.91f, 0.91f, 1.0f);
		float radious = 75.0f;
		float spaceY = 150f;
		float delayTime = 0.2f;
		Vector3 oneBtnScale = Vector3.one;
		string classIconPrefix = "BtnClassHelmet/";
		int maxLength = classIconNames.Length - 1;
		for (int i = 0; i < classIconNames.Length; i += 1)
		{
			GameObject btn = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
			btn.transform.parent = parent;
			btn.transform.localScale = oneBtnScale;

			UI_TweenScaleButton script = btn.GetComponent<UI_TweenScaleButton>();
			script.SetOnClickFunction(gameObject, "TouchClassButton");

			TweenAlpha toAlpha = btn.AddComponent<TweenAlpha>();
			toAlpha.alpha = 1.0f;
			toAlpha.from = 0.0f;
			toAlpha.to = 1.0f;
			toAlpha.duration = 0.1f;
			toAlpha.ignoreTimeScale = false;
			// Delays run in reverse order: with three buttons, button 2 starts at once, button 1
			// after 0.2 s and button 0 after 0.4 s, so button 0 lands last at 0.8 s.
			toAlpha.delay = delayTime * (maxLength - i);

			// The vector orgScale serves as the base position: button i rests at (0.91, 0.91 −
			// 150·i, 1), e.g. button 2 at y −299.09, and starts 75 units above that.
			Vector3 oneBtnPos = orgScale;
			oneBtnPos.y = orgScale.y - spaceY * i;
			TweenPosition toPosition = btn.AddComponent<TweenPosition>();
			toPosition.position = new Vector3(oneBtnPos.x, oneBtnPos.y + radious, oneBtnPos.z);
			toPosition.from = toPosition.position;
			toPosition.to = oneBtnPos;
			toPosition.ignoreTimeScale = false;
			toPosition.delay = delayTime * (maxLength - i);
			toPosition.duration = 0.4f;

			UISprite sprite = NGUITools.FindInParents<UISprite>(btn.transform.FindChild("IcClass").gameObject);
			sprite.spriteName = classIconPrefix + classIconNames[i];

			classButtons.Add(i, btn);
		}
		// Every rebuild resets the pick to the first button and the ring to angle 0, which ends
		// any turn in progress.
		selectedIndex = 0;
		previousIndex = 0;
		isRotating = false;
		rotatedAngle = 0f;
		targetAngle = 0;
		rotateAngle = 0;
		characterSlot.transform.localEulerAngles = new Vector3(0, 0, 0);

		// Button 0 has the longest delay, so its slide finishes last, and its end triggers
		// FinishedUIAllocation.
		TweenPosition btnTween = NGUITools.FindInParents<TweenPosition>(classButtons[selectedIndex]);
		btnTween.eventReceiver = this.gameObject;
		btnTween.callWhenFinished = "FinishedUIAllocation";
	}

	/// <summary>
	/// Removes earlier models and weapons, then places one model per button on a circle of radius
	/// 0.3 around characterSlot, with that player's weapon under weaponSlot.
	/// </summary>
	private void CreateCharSlot()
	{
		// 남아있을 수 있으니까 지워주자.
		foreach (KeyValuePair<int, GameObject> it in characterObjects)
		{
			if (it.Value)
			{
				Destroy(it.Value);
			}
		}
		characterObjects.Clear();

		foreach (KeyValuePair<int, GameObject> it in weaponObjects)
		{
			if (it.Value)
			{
				Destroy(it.Value);
			}
		}
		weaponObjects.Clear();

		float radious = 0.3f; //회전하는 반지름
		Vector3 orgPos = characterSlot.transform.localPosition;
		int maxLength = classButtons.Count;

		// With three buttons spaceAngles is 120, so the models sit at 0, 120 and 240 degrees and
		// baseAngle becomes 150.
		float spaceAngles = 360.0f / maxLength;
		baseAngle = 270f - spaceAngles;
		spaceAngle = spaceAngles;
		for (int i = 0; i < maxLength; i += 1)
		{
			// Converts degrees to radians; e.g. i = 1 of 3 gives 120 degrees, so the offset is
			// (0.3·cos 120°, 0, 0.3·sin 120°) ≈ (−0.15, 0, 0.26).
			float angles = Mathf.PI * spaceAngles * i / 180f;
			float xPos = radious * Mathf.Cos(angles);
			float zPos = radious * Mathf.Sin(angles);
			Vector3 positionOffset = new Vector3(xPos, 0f, zPos);

			GameObject obj = MainManager.CreateOtherPlayer(players[i], false, false, false, false);
			obj.transform.parent = characterSlot.transform;
			obj.transform.localPosition = positionOffset;
			obj.transform.localRotation = Quaternion.identity;
			characterObjects.Add(i, obj);

			// 무기를 만들어주자.
			GameObject weapon = CreateWeapon(players[i]);
			if (weapon)
			{
				weapon.transform.parent = weaponSlot.transform;
			}
			else
			{
				// No weapon item: the slot holds no weapon, which SetLabels skips.
				weaponObjects.Add(i, null);
				continue;
			}
			Vector3 weaponMinPos, weaponMaxPos;
			// Scales the weapon so its largest bound side is 0.3 and moves its bound centre onto
			// weaponSlot's origin. Bounds from (−0.5, 0, −0.1) to (0.5, 1.5, 0.1) give scale 0.2
			// and local position (0, −0.15, 0).
			MovableObject.GetBounds(weapon, out weaponMinPos, out weaponMaxPos, false);
			Vector3 weaponSize = weaponMaxPos - weaponMinPos;
			float maxSizeValue = Mathf.Max(weaponSize.x, Mathf.Max(weaponSize.y, weaponSize.z));
			float orgScale = 1.0f;
			// Zero-size bounds keep scale 1 rather than dividing by zero.
			if (maxSizeValue > 0f)
			{
				orgScale = 0.3f / maxSizeValue;
			}
			weapon.transform.localPosition = -(weaponMinPos + weaponMaxPos) * 0.5f * orgScale;
			weapon.transform.localRotation = Quaternion.identity;
			weapon.transform.localScale = new Vector3(orgScale, orgScale, orgScale);
			// Weapons start hidden; SetLabels shows only the picked one.
			weapon.SetActive(false);
			weaponObjects.Add(i, weapon);
		}
	}

	/// <summary>
	/// Returns the model of the first item whose slot is 0, or null when the player carries none.
	/// </summary>
	private GameObject CreateWeapon(Player data)
	{
		CommonItem[] itemList = data.items;
		for (int i = 0; i < itemList.Length; i += 1)
		{
			CommonItem item = itemList[i];
			if (item.slot == 0) // weapon
			{
				var ret = MainManager.CreateWeaponObject(data.byClass, item, weaponSlot.transform, 999);
				return ret;
			}
		}
		return null;
	}

	private void Update()
	{
		// Nothing runs until a player list has arrived.
		if(players == null)
		{
			return;
		}

		float deltaAngles = 100f;
		if (isRotating)
		{
			if (rotatedAngle < Mathf.Abs(rotateAngle))
			{
				// Each frame turns rotateAngle·delta degrees, with delta = 100·deltaTime. The turn
				// ends once the summed deltas reach 1, i.e. after 0.01 s of frame time; at 60 fps
				// one step (delta ≈ 1.67) already passes that, and the next frame sets targetAngle
				// exactly.
				float delta = deltaAngles * Time.deltaTime;

				characterSlot.transform.Rotate(Vector3.up * rotateAngle * delta);
				rotatedAngle += Mathf.Abs(rotateAngle) * delta;
			}
			else
			{
				// Setting targetAngle removes any overshoot from the last step; a target of 390
				// reads back from localEulerAngles as 30.
				characterSlot.transform.localEulerAngles = new Vector3(characterSlot.transform.localEulerAngles.x, targetAngle, characterSlot.transform.localEulerAngles.z);
				isRotating = false;
				rotatedAngle = 0;
				rotateAngle = 0;
			}
		}

		Transform target = UnityEngine.Camera.main.transform;
		foreach (KeyValuePair<int, GameObject> it in characterObjects)
		{
			// Every model faces a point 90 units along −z from the camera, each frame, so their
			// facing comes from this point and not from the ring's turn.
			it.Value.transform.LookAt(target.position + new Vector3(0, 0, -90f));
		}

		// Escape acts like the cancel button.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			TouchCancleButton(null);
		}
	}

	/// <summary>
	/// Runs when button 0's entry slide ends. It clears that callback so it cannot fire again, and
	/// re-arms each button's tween between its resting place and 0.9 to the left, which
	/// SetClassButtonTween then plays for the picked button.
	/// </summary>
	public void FinishedUIAllocation()
	{
		float offsetX = 0.9f;
		foreach (KeyValuePair<int, GameObject> it in classButtons)
		{
			TweenPosition script = NGUITools.FindInParents<TweenPosition>(it.Value);
			script.eventReceiver = null;
			script.callWhenFinished = string.Empty;
			script.to = script.position;
			script.from = script.position;
			script.from.x -= offsetX;
			script.delay = 0;
		}
		SetClassButtonTween();
	}

	/// <summary>
	/// Finds the touched button by object equality; touching the button that is already picked does
	/// nothing.
	/// </summary>
	public void TouchClassButton(GameObject sender)
	{
		foreach (KeyValuePair<int, GameObject> it in classButtons)
		{
			if (it.Value.Equals(sender))
			{
				if (selectedIndex != it.Key)
				{
					previousIndex = selectedIndex;
					selectedIndex = it.Key;
					SetClassButtonTween();
					SetLabels();
					isRotating = true;
					rotatedAngle = 0f;
					targetAngle = (spaceAngle * (selectedIndex + 1)) + baseAngle;
					rotateAngle = targetAngle - characterSlot.transform.localEulerAngles.y;
					// With three players (spaceAngle 120, baseAngle 150) the targets are 270, 390
					// and 510 for indices 0, 1 and 2. Going from y 30 to index 2 gives a raw turn
					// of 480; since that is 180 or more it drops by 360 to 120, so the ring turns
					// forward 120 to 150, the wrapped form of 510.
					if (Mathf.Abs(rotateAngle) >= 180f)
					{
						rotateAngle = rotateAngle - (rotateAngle > 0f ? 360f : -360f);
					}
					rotateAngle = rotateAngle % 360f;
					// When the ring sits within one step below 360 and the target is exactly 0,
					// the turn is set to one step forward.
					if (characterSlot.transform.localEulerAngles.y >= 360f - spaceAngle)
					{
						if (targetAngle == 0)
						{
							rotateAngle = spaceAngle;
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Fills every label from the maps at selectedIndex and from the Parameter component on that
	/// model; e.g. CRT 12.7 shows as "12(%)" because of the int cast.
	/// </summary>
	private void SetLabels()
	{
		labels["LabelName"].text = nameTexts[selectedIndex];
		labels["LabelDesc"].text = descTexts[selectedIndex];

		GameDB.Items itemsData;
		bool isExist = AbstractSingleton<GameDB>.Instance.GetData(pcStatuses[selectedIndex].DefaultWeaponID, out itemsData);
		labels["LabelDefaultWeaponName"].text = AbstractSingleton<GameDB>.Instance.GetText(itemsData.ItemNameID);

		Parameter param = characterObjects[selectedIndex].GetComponent<Parameter>();
		labels["LabelPower"].text = param.ATK.ToString();
		labels["LabelSpeed"].text = param.AS.ToString();
		labels["LabelRange"].text = param.AR.ToString();
		labels["LabelCritical"].text = (int)param.CRT + "(%)";

		classIconSprite.spriteName = "BtnClassHelmet/" + classIconNames[selectedIndex];

		if (activeWeapon != null)
		{
			activeWeapon.SetActive(false);
		}
		activeWeapon = weaponObjects[selectedIndex];
		if (activeWeapon)
		{
			activeWeapon.SetActive(true);
		}

		// In the create scene, select and delete are shown only for the player whose slot matches
		// lastslot of the last list reply, so playerListData must be set by this point.
		if (MainManager.CreationSceneType.Create == creationSceneType)
		{
			if (deleteButton != null)
			{
				deleteButton.gameObject.SetActive(playerListData.lastslot == players[selectedIndex].slot ? true : false);
			}
			if (selectButton != null)
			{
				selectButton.gameObject.SetActive(playerListData.lastslot == players[selectedIndex].slot ? true : false);
			}
		}
	}

	/// <summary>
	/// Slides the picked button from its resting point to its offset and fades it in, while the
	/// previous button, if it is a different one, slides back and fades out. Each swap of from and
	/// to reverses the tween, so the next pick plays it the other way.
	/// </summary>
	private void SetClassButtonTween()
	{
		float radious = 0.9f;
		float duration = 0.2f;
		float onColor = 1.0f;
		float offColor = 0.0f;
		GameObject originObj = null;
		GameObject targetObj = null;
		// On the first call after FinishedUIAllocation both indices are 0, so only the picked
		// button moves.
		bool isExistOrigin = classButtons.TryGetValue(selectedIndex, out originObj);
		bool isExistTarget = classButtons.TryGetValue(previousIndex, out targetObj);

		TweenPosition btnTween = originObj.GetComponent<TweenPosition>();
		Vector3 btnTemp = btnTween.from;
		btnTween.Reset();
		btnTween.position = btnTween.to;
		btnTween.from = btnTween.to;
		btnTween.to = btnTemp;
		btnTween.duration = duration;
		btnTween.Play();
		if (null != targetObj)
		{
			if (originObj != targetObj)
			{
				TweenPosition btnTween2 = targetObj.GetComponent<TweenPosition>();
				Vector3 btnTemp2 = btnTween2.from;
				btnTween2.from = btnTween2.to;
				btnTween2.to = btnTemp2;
				btnTween2.duration = duration;
				btnTween2.Reset();
				btnTween2.Play();
			}
		}

		// The selected button fades in and the previous one, if another button, fades out, both
		// over 0.2 seconds with no delay.
		TweenAlpha btnTween3 = originObj.GetComponent<TweenAlpha>();
		btnTween3 = originObj.GetComponentInChildren<TweenAlpha>();
		btnTween3.Reset();
		btnTween3.from = offColor;
		btnTween3.to = onColor;
		btnTween3.delay = 0;
		btnTween3.duration = duration;
		btnTween3.Play();
        
		if (null != targetObj && originObj != targetObj)
		{
			TweenAlpha btnTween4 = targetObj.GetComponentInChildren<TweenAlpha>();
			btnTween4.Reset();
			btnTween4.from = onColor;
			btnTween4.to = offColor;
			btnTween4.delay = 0;
			btnTween4.duration = duration;
			btnTween4.Play();
		}
	}

	public void TestFunc()
	{
		Debug.Log("TetestFunc");
	}

	/// <summary>
	/// Leaves this screen by scene type: select goes to the lobby, create shows the main room
	/// parts, and any other type reopens character select.
	/// </summary>
	public void TouchCancleButton(GameObject sender)
	{
		if (creationSceneType == MainManager.CreationSceneType.Select)	// 캐릭터 선택씬이면 로비로 이동.
		{
			MainManager.Instance.LoadLobbyScene(true);
		}
		else if (creationSceneType == MainManager.CreationSceneType.Create)
		{
			AbstractSingleton<MainManager>.Instance.ShowParts("PartsMainRoom");
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.ShowCharacterSelect(true, 0);	// 캐릭터 삭제 선택씬이면 캐릭터 선택씬으로 이동.
		}
	}
	
	/// <summary>
	/// In the create scene the pick is confirmed with the server first, and the game starts from
	/// NetworkSelectCharacterResult; in the select scene the game starts at once with the picked
	/// player.
	/// </summary>
	public void TouchSelectButton()
	{
		if (isNetworkRequesting)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Network requesting.");
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2001), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}
		
		Debug.Log("TouchSelectButton");
		if (creationSceneType == MainManager.CreationSceneType.Create)	// 캐릭터 만들기 씬
		{
			// Set before sending, so a second touch gets the busy message until the reply arrives.
			isNetworkRequesting = true;
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2002), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			
			CallbackHandler cbh = new CallbackHandler(this.gameObject, "NetworkSelectCharacterResult", true);
			Network.Instance.SelectCharacter(players[selectedIndex].slot, cbh);
			
		}
		else	// 캐릭터 선택 씬
		{
			AbstractGlobalInstance<CreateCharScene>.GetGlobalInstance().StartGame("PartsMainRoom", players[selectedIndex]);
		}
	}

	/// <summary>
	/// Opens character creation on a free slot when there are fewer players than maxslot; this path
	/// sends no request and leaves isNetworkRequesting unchanged.
	/// </summary>
	public void TouchCreateButton()
	{
		if (isNetworkRequesting)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Network requesting.");
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(2000), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}

		// Free slots are searched from 1 up to maxslot, leaving out those taken by the current
		// list. The first remaining entry is used, and 1 if none remain.
		if (players.Length < playerListData.maxslot)
		{
			Dictionary<byte, bool> list = new Dictionary<byte, bool>();
			// With maxslot 4 and slots 1 and 3 taken, slots 2 and 4 remain, and the first entry
			// the dictionary enumerates is used.
			for (byte i = 1; i <= playerListData.maxslot; ++i) list[i] = false;
			foreach (var it in playerListData.playerList)
				list.Remove(it.slot);

			byte slot = 1;
			foreach (var it in list)
			{
				slot = it.Key;
				break;
			}

			AbstractSingleton<Logger>.Instance.DE_LOG("NewCharacter slot : " + slot);

			AbstractSingleton<MainManager>.Instance.ShowCharacterCreation(MainManager.CreationSceneType.Create, slot);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("slot length is max.");
		}
	}

	/// <summary>
	/// Asks the server to delete the picked player's slot; the reply arrives in
	/// NetworkDeleteCharacterResult.
	/// </summary>
	public void TouchDeleteButton()
	{
		if (isNetworkRequesting)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("Network requesting.");
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(6003), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}

		isNetworkRequesting = true;
		Debug.Log("TouchDeleteButton");
		CallbackHandler cbh = new CallbackHandler(this.gameObject, "NetworkDeleteCharacterResult", true);
		Network.Instance.DeleteCharacter(players[selectedIndex].slot, cbh);
	}

	/// <summary>
	/// Result 0 means success: the slot is dropped from the cached list and the screen is rebuilt
	/// from that list with no new list request. Any other code is shown after text 6007.
	/// </summary>
	private void NetworkDeleteCharacterResult(object value)
	{
		isNetworkRequesting = false;

		PlayerDeleteCommand.SPlayerDeleteData data = (PlayerDeleteCommand.SPlayerDeleteData)value;
		if (data.result == 0)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, true);
			int eraseCount = playerListData.playerList.RemoveAll(delegate(Player x) 
			{
				return x.slot == data.slot;
			});
			RefreshPlayerList(playerListData, true);
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(6007) + "(" + data.result + ")", true, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
	}

	/// <summary>
	/// The reply is an int code: 0 starts the game with no player passed, and other codes are
	/// logged and shown.
	/// </summary>
	private void NetworkSelectCharacterResult(object value)
	{
		isNetworkRequesting = false;
		int result = (int)value;
		AbstractSingleton<Logger>.Instance.DE_LOG("SelectCharacterResult : " + result);

		if (result == 0)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, true);
			AbstractGlobalInstance<CreateCharScene>.GetGlobalInstance().StartGame("PartsMainRoom", null);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("SelectCharacterResult : " + result);
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(6007) + "(" + result + ")", true, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
	}

	private void NetworkGetCharacterListResult(object value)
	{
		// An int reply is an error code, and any other reply is the list data.
		if( value.GetType() == typeof(int) ) // 에러 상황
		{
			int resultCode = (int)value;
			AbstractSingleton<Logger>.Instance.LOG_ERROR("NetworkGetCharacterListResult : " + resultCode);
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(6005) + "(" + resultCode + ")", true, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, true);
			RefreshPlayerList((PlayerListCommand.SPlayerListData)value, true);
		}
	}

	/// <summary>
	/// Stores the list reply before rebuilding, because SetPlayerList and SetLabels then read
	/// lastslot and maxslot from it.
	/// </summary>
	private void RefreshPlayerList(PlayerListCommand.SPlayerListData value, bool restartEffect = false)
	{
		if (restartEffect)
		{
			base.RestartTweenEffect();
		}

		playerListData = value;
		List<Player> playerList = playerListData.playerList;
		// Select and delete act on a listed character. In the creation scene SetLabels narrows them to the last slot.
		if (deleteButton != null)
		{
			deleteButton.gameObject.SetActive(playerList.Count > 0);
		}
		if (selectButton != null)
		{
			selectButton.gameObject.SetActive(playerList.Count > 0);
		}

		if (playerList.Count > 0)
		{
			// Passing the current scene type keeps the mode, and a non-empty list rebuilds the
			// buttons, models and labels.
			SetPlayerList(playerList.ToArray(), creationSceneType);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("No Character.");
			// The last character is gone: its button, model and weapon go too, and no player is left to pick.
			players = playerList.ToArray();
			foreach (Dictionary<int, GameObject> objects in new Dictionary<int, GameObject>[] { classButtons, characterObjects, weaponObjects })
			{
				foreach (GameObject obj in objects.Values)
				{
					if (obj)
					{
						Destroy(obj);
					}
				}
				objects.Clear();
			}
		}

		if (createButton != null)
		{
			// Create stays available while there are fewer players than maxslot, e.g. 2 of 3.
			createButton.gameObject.SetActive(playerList.Count < playerListData.maxslot);
		}
	}
}
