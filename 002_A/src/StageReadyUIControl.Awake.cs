/*
 * Awake wires up the stage-ready screen. It looks up its UI parts by fixed child paths under this
 * transform and stores them in fields of the partial class, then builds the repeated pieces from
 * templates: booster balloons cloned from a leader balloon, and item slots created from a loaded
 * prefab. Touches on balloons, slots and both item lists are sent by method name to this
 * GameObject through CallbackHandler. The ticket booster labels depend on the player's level from
 * Network.Instance. Each path must exist in the scene hierarchy, because FindChild returns null
 * for a missing child and the next GetComponent or property access then throws.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
	void Awake()
	{
		// Width divided by height, with a 1.3 limit. A 2048x1536 screen gives 1.333, so
		// isWideScreen is false. A 1536x2048 screen gives 0.75, so it is true. The flag is later
		// passed to the balloon and item slot click handlers.
		isWideScreen = Screen.width / (float)Screen.height <= 1.3f ? true : false;
		
		transform_connectingInfo = transform.FindChild("UIRoot-UI/anchor-connecting");
		
		Transform transform_connecting = transform_connectingInfo.FindChild("TEXTURE-connectingBg");
		uiLabel_connectingLoginText = transform_connecting.FindChild("LABEL-guideText").GetComponent<UILabel>();
		gameObject_connectingNetworkError = transform_connecting.FindChild("ANCHOR-networkError").gameObject;
		uiLabel_connectingNetworkError = transform_connecting.FindChild("LABEL-guideText2").GetComponent<UILabel>();
		uiSprite_connectingIcon = transform_connecting.FindChild("PLANE-connectingIcon").GetComponent<UISprite>();
		uiLabel_connectingText = transform_connecting.FindChild("LABEL-connectingText").GetComponent<UILabel>();
		uiLabelTouchTotalItemInfo = transform_connecting.FindChild("LABEL-touchTotalItemInfo").GetComponent<UILabel>();
				
		// Ten slots, looked up as ANCHOR-itemSlot0 to ANCHOR-itemSlot9. A slot missing from the
		// scene leaves null in its place in the array rather than throwing.
		int itemOptionNum = 10;
		itemSolt = new Transform[itemOptionNum];
		for (int i = 0; i < itemOptionNum; ++i)
			itemSolt[i] = transform_connecting.FindChild("ANCHOR-itemSlot" + i);
		
		transform_touchMove_slideIcon = transform.FindChild("UIRoot-UI/anchor-slideIcon");
		// The slide icon is hidden by moving it to the shared hide position, not by deactivating
		// it, so it stays active and can be moved back into view.
		transform_touchMove_slideIcon.localPosition = InGameUIControl.UI_HIDE_POS;
		
		uiSprite_touchMove_slideIcon = transform.FindChild("UIRoot-UI/anchor-slideIcon").GetComponent<UISprite>();
		uiTexture_slideMagnitude_connecting = transform.FindChild("UIRoot-UI/anchor-connecting/TEXTURE-slideMagnitudeImg").GetComponent<UITexture>();
		
		// One handler instance is shared by every balloon, so all balloon clicks arrive at
		// OnItemCallBack.
		CallbackHandler callbackHandler = new CallbackHandler( gameObject, "OnItemCallBack", (isWideScreen ? true : false) );
		int[] ticketBoosterPrice = new int[3];
		GameDB.Formula.GetTicketBoosterPrice( out ticketBoosterPrice[0], out ticketBoosterPrice[1], out ticketBoosterPrice[2] );
		activeBalloons = new List<BattleBuffItemUI>();
		
		var leaderBalloon = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-activeBalloon");
		activeBalloons.Add( leaderBalloon.GetComponent<BattleBuffItemUI>() );
		
		// Local offsets indexed by balloon number. Entry 0 is the leader's own position. Clones 1
		// to 3 move 18 units down, right or left, and each steps z back by 0.1, which gives each
		// clone its own depth.
		Vector3[] collocates = 
		{ 
			new Vector3(), 
			new Vector3( 0.0f, -18.0f, -0.1f ), 
			new Vector3( 18.0f, 0.0f, -0.2f ), 
			new Vector3( -18.0f, 0.0f, -0.3f ) 
		};
		
		// The loop reads collocates[i], so ACTIVE_MAX_BOOSTER above 3 would go out of range. The
		// fixed indices [1] and [3] after the loop require it to be at least 3.
		for ( int i = 1; i <= AbstractSingleton<ActiveBalloonManager>.Instance.ACTIVE_MAX_BOOSTER; ++i )
		{
			// Each clone copies the leader, is named by its index, is reparented beside the
			// leader, and is then offset. Local scale is reset to one so the reparented clone is
			// not left with a different scale.
			Transform balloon = Instantiate(leaderBalloon) as Transform;
			
			balloon.name = i.ToString();
			balloon.parent = leaderBalloon.parent;
			balloon.localPosition = leaderBalloon.localPosition + collocates[i];
			balloon.localScale = Vector3.one;
			
			activeBalloons.Add( balloon.GetComponent<BattleBuffItemUI>() );
			// activeBalloons[0] is the leader, so list index i matches clone i and receives
			// BoosterKey i.
			activeBalloons[i].SetBalloonOptionKey( (BoosterKey)i );
			activeBalloons[i].SetOnClickCallback( callbackHandler );
		}
		
		// The loop only handles clones, so the leader gets its click callback here. Its option key
		// is not set in this method.
		activeBalloons[0].SetOnClickCallback( callbackHandler );
		// This overrides the key set in the loop, so balloon 1 ends up with BoosterKey 0 instead
		// of 1.
		activeBalloons[1].SetBalloonOptionKey( (BoosterKey)0 );
		activeBalloons[3].ShowPrice( false );
		
		GameObject prefabsUIItemSlot = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null) 
			as GameObject;
		Vector3 itemSlotPos = new Vector3(0.0f, 0.0f, -0.5f);
		
		GameObject prefabsUIPartnerIcon = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject), false, null) 
			as GameObject;
		
		criterionUIPartnerIcon = new CommonUIPartnerIcon[2];
		
		criterionUIItemSlot = new CommonUIItemSlot[2];
		uiSprite_questCollectPartnerType = new UISprite[2];
		uiLabel_questCollectItemCount = new UILabel[2];
		// There are two collect-item anchors. Each gets a tribe sprite, a count label and a
		// freshly instantiated item slot.
		for (int i = 0; i < criterionUIItemSlot.Length; ++i)
		{
			uiSprite_questCollectPartnerType[i] = (UISprite)transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoCollectItem" + i.ToString() + "/TEXTURE-tribe").GetComponent<UISprite>();
			uiLabel_questCollectItemCount[i] = (UILabel)transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoCollectItem" + i.ToString() + "/LABEL-itemCount").GetComponent<UILabel>();
			
			// Instantiate takes a world position, so after reparenting, localPosition is set again
			// to keep the slot at z -0.5 within its anchor.
			GameObject go = ((GameObject)MonoBehaviour.Instantiate( prefabsUIItemSlot, itemSlotPos, Quaternion.identity ));
			go.transform.parent = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoCollectItem" + i.ToString());
			go.transform.localPosition = itemSlotPos;
			go.transform.localScale = Vector3.one;
			
			criterionUIItemSlot[i] = go.GetComponent<CommonUIItemSlot>();
			criterionUIItemSlot[i].SetOnClickFunction( gameObject, "TouchDropItemSlot", (isWideScreen ? true : false) );
			// Slots start out empty.
			criterionUIItemSlot[i].SetEmptyItemSlot(false, false, string.Empty);
			
			// Naming the slot "0" or "1" gives each slot that shares the TouchDropItemSlot
			// callback a distinct name.
			criterionUIItemSlot[i].name = i.ToString();
		}
		
		
		transform_itemListInfo = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem");
		uiButton_touchChangeItemListMode = transform_itemListInfo.FindChild("Button_Changemode").GetComponent<UI_TweenScaleButton>();
		transform_touchMakeItemInfo = transform_itemListInfo.FindChild("ANCHOR-makeItemInfo");
		// The make-item panel is optional. When it is present, its material part is hidden by
		// scaling it to zero.
		if (transform_touchMakeItemInfo != null)
		{
			gameObject_touchMakeItemInfo = transform_touchMakeItemInfo.gameObject;
			transform_touchMakeItemInfo_Material = transform_touchMakeItemInfo.FindChild("ANCHOR-material");
			transform_touchMakeItemInfo_Material.localScale = Vector3.zero;
		}
		

		uiLabel_ItemListModeText = transform_itemListInfo.transform.FindChild("LABEL-textModeChange").GetComponent<UILabel>();
		
		itemListManager = transform.FindChild("ANCHOR-itemList").GetComponent<StageReadyUIItemListManager>();
		// Unity does not deliver SendMessage to inactive objects, so the list is activated before
		// Initialize is sent. DontRequireReceiver avoids an error if no receiver exists.
		if ( !itemListManager.gameObject.activeInHierarchy )
			itemListManager.gameObject.SetActive(true);
		itemListManager.SendMessage( "Initialize", true, SendMessageOptions.DontRequireReceiver );

		// List touches come back by method name. A potion touch goes to TouchPotionListItem, and
		// the make-item button goes to TouchEmptyItemAddButton.
		itemListManager.SetTouchItemCallback( new CallbackHandler( this.gameObject, "TouchPotionListItem", true ) );
		itemListManager.SetTouchMakeItemCallback( new CallbackHandler( this.gameObject, "TouchEmptyItemAddButton", true ) );
		
		dropItemListManager = transform.FindChild("ANCHOR-dropItemList").GetComponent<StageReadyUIDropItemListManager>();
		if ( dropItemListManager.gameObject.activeInHierarchy == false )
			dropItemListManager.gameObject.SetActive(true);
		// The drop list reports touches to the same TouchDropItemSlot method as the two
		// collect-item slots above.
		dropItemListManager.SetTouchItemCallback( new CallbackHandler( this.gameObject, "TouchDropItemSlot", true ) );
		uiTexture_itemSlotBg = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/TEXTURE-itemSlotBg").GetComponent<UITexture>();
		uiSprite_itemListCurrentItem_Slot = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/TEXTURE-itemSlotBg/PLANE-slot/Texture_ItemIcon/Sprite_CurrentItemIcon").GetComponent<UISprite>();
		uiLabel_itemListCurrentItem_Count = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/TEXTURE-itemSlotBg/PLANE-slot/Texture_ItemIcon/Label_CurrentUseItemCount").GetComponent<UILabel>();

		uiLabel_itemListCurrentItem_Name = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/TEXTURE-itemNameBg/LABEL-ItemName").GetComponent<UILabel>();
		uiLabel_itemListCurrentItem_Description = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/TEXTURE-txtbox/LABEL-ItemInfo").GetComponent<UILabel>();
		uiLabel_itemListCurrentItem_Description.text = string.Empty;
		
		Transform questInfo = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo");
		uiLabel_questInfo_difficult = questInfo.Find("LABEL-difficultRate/LABEL-difficultRate_00").GetComponent<UILabel>();
		ruby_UI_BackObjComponent = questInfo.FindChild("TEXTURE-objectBg").GetComponent<UITexture>();
		ruby_UI_BackMapObj = questInfo.FindChild("PLANE-gameObject");
		// The map object is pushed to z 15 within the stage info anchor.
		ruby_UI_BackMapObj.localPosition = new Vector3( 0.0f, 0.0f, 15.0f );
	
		uiLabel_ticket = questInfo.FindChild("LABEL-ticket/LABEL_TICKET").GetComponent<UILabel>();
		uiLabel_exp = questInfo.FindChild("LABEL-exp/LABEL_EXP").GetComponent<UILabel>();
		uiLabel_ruby = questInfo.FindChild("LABEL-bonusRuby/LABEL_BonusRuby").GetComponent<UILabel>();
		uiSprite_experiencePointTable = questInfo.FindChild("COUNTER-experiencePointTable/PLANE-counterBg/PLANE-counter1/LABEL-counter").GetComponent<UISprite>();
		
		uiLabelCorpCoinCountingText = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-bonusCorpCoin/LABEL-countingText").GetComponent<UILabel>();

		resultTicketBooster = new Transform[3];
		
		// The output arrays are filled in parallel. Index i pairs a required player level with a
		// multiplier. The loop runs over the multiplier array's length, so ticketBoosterLevel must
		// be at least as long, and ANCHOR-resultTicket0 up to that count must exist.
		GameDB.Formula.GetTicketBoosterData( out ticketBoosterLevel, out ticketBosterMultipleValue );
		for (int i = 0; i < ticketBosterMultipleValue.Length; ++i)
		{
			Transform ticketBooster = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-resultTicket" + i.ToString() );
			// Each ticket booster is renamed to its index, so it is known by "0", "1" and so on
			// from here on.
			ticketBooster.name = i.ToString();
			
			// Unlocked or locked display. For a required level of 10, a player at level 12 sees
			// "x" followed by the multiplier, and RULE-label is hidden. A player at level 5 sees
			// "LV10" on a 52-wide label, and RULE-label is shown.
			if ( Network.Instance.GetMyInfo().level >= ticketBoosterLevel[i] )
			{
				ticketBooster.FindChild("LABEL-title").GetComponent<UILabel>().text = string.Format( "x{0}", ticketBosterMultipleValue[i] );
				ticketBooster.FindChild("RULE-label").localScale = Vector3.zero;
			}
			else
			{
				ticketBooster.FindChild("LABEL-title").GetComponent<UILabel>().text = string.Format( "LV{0}", ticketBoosterLevel[i] );
				ticketBooster.FindChild("LABEL-title").GetComponent<UILabel>().width = 52;
				ticketBooster.FindChild("RULE-label").localScale = Vector3.one;
			}
			// The check icon starts hidden at the hide position for every booster, whether it is
			// locked or not.
			ticketBooster.FindChild("ICON-iconCheck").transform.localPosition = InGameUIControl.UI_HIDE_POS;
		}
		
		ruby_UI_BackObj = transform.FindChild("UIRoot-UI/anchor-backgroundImg/anchor-startBackMapObj").gameObject;
		// The background map object starts out deactivated.
		ruby_UI_BackObj.SetActive(false);

		uiSprite_partyPartnerCost = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/PLANE-partyCostBoxBg/ICON-partyCost").GetComponent<UISprite>();
		uiLabel_partyCurrentCostAmount = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/PLANE-partyCostBoxBg/LABEL-partyCostCount").GetComponent<UILabel>();
		uiLabel_partyMaxCostAmount = transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/LABEL-partyMaxCostCount").GetComponent<UILabel>();
		
		// Static captions are filled with localized text from GameDB by numeric id. Both
		// collect-item captions use the same id.
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/LABEL-LvPlayer").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5029);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/PLANE-partyCostBoxBg/LABEL-partyCostName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5032);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-expName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5037);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-ticketName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5038);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-rubyName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5039);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-corpCoinName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5040);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-costAmount").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5041);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-stageInfo/LABEL-resultTicket").GetComponent<UILabel>().text =
			AbstractSingleton<GameDB>.Instance.GetText(5042);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoCollectItem0/LABEL-collectItem").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(6012);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoCollectItem1/LABEL-collectItem").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(6012);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoDetail/LABEL-PartyName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5033);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/LABEL-ItemSlotName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5034);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/LABEL-drpoSlotName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5035);
		transform.FindChild("UIRoot-UI/anchor-connecting/ANCHOR-infoUsableItem/LABEL-freeSlotName").GetComponent<UILabel>().text = 
			AbstractSingleton<GameDB>.Instance.GetText(5036);
	}
}
