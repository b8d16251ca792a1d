using UnityEngine;
using System.Collections.Generic;

// Members that the other StageReadyUIControl pieces use and that no piece declared.
public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
	List<BattleBuffItemUI> activeBalloons;
	List<TweenAlpha> blindTweens;
	Transform boosterParent;
	GameObject c02b842e0a658a0c8a7bd563f1ee50d88;
	UILabel c12e827588072441ccb0d1412633007e7;
	List<BattleBuffItemUI> c1e4eb2235d466303921817590b43c783;
	UILabel c1f1846522f5566b3d5423bc2cc7062e1;
	UILabel c22308ada3af587447597b193b11f969f;
	GameObject c2342c36281c421f384ed24934505cd8b;
	Transform c258bdc1e101538292a2cb615938c02e1;
	UILabel c2ae853d4bcecbeb17dff3406f6da876e;
	UISprite c2c371bfd7f3af51d289262013ded4b85;
	UI_TweenScaleButton c3c95b88e5f2eefb15716f2b62cf59cdf;
	Transform c3f9c3053991b42f385b8958e2041cd0f;
	GameObject c531745bc3480acfba491d37480ca5d56;
	GameObject c544fa555ca448366e29d9b2db0d990de;
	int c60c281ee362be9dd4ba6b45b8517bc66;
	Player c639e38bc3f42fc23e4f45e79e426c826;
	eHowToShowUI c6685277f8b6d4d86750088d1b5ec4838;
	UILabel c6de677859e4a609dfb4ae923bb6746dc;
	UILabel c76ef8343ae1885890f18947411224c41;
	LobbyAreaStageListCommand.StageScoreData c7c0e72f5bc88d93518af80017064713f;
	GameObject c7ea1ef020697600461f66c60c1a8365c;
	bool c8d8156c99097b38204db3dd271aacb3d;
	UISprite c8e60590aab7e2df7d298b81cd020d45c;
	UILabel c8feb944825c4be6fdbd4d48177d4aeac;
	string cace5d76a4c3ef1527f6534dfb8696ceb;
	UISprite cb242773d427f53ea4cecd88aadcbcb56;
	ToggleTweenPosition cbbf70e86fc7b69a8507e5c2a8836d810;
	UILabel cc23009ecb06f042be27fc2810d7aee5a;
	GameObject cce666af9c8ca975e8c00931760f52096;
	Transform cd11ef498d77f1d8f2442e2cc96e1506a;
	UISprite cd3a135d7ba7b361c9ca266c071db57fe;
	bool ce4c585b5f72875be0648b513636c5c6e;
	List<Transform> cecfb235931eeb1c49f00ca94c0bd0684;
	UILabel cf2cf7f420829129a0541b914be1c52f1;
	UILabel cf4ae7f9a2ef65c1ad9b1c4165429106a;
	public void CloseScrollViewViaActive() {}
	CommonUIItemSlot[] criterionUIItemSlot;
	CommonUIPartnerIcon[] criterionUIPartnerIcon;
	int curStageID;
	List<TweenAlpha> dangerAlphaTweens;
	Transform dangerModeUI;
	UILabel descTextBuffIcon;
	bool dirInGateUI;
	GameObject gameObject_touchMakeItemInfo;
	public int GetBestClearedStar() { return default; }
	public Parameter GetPlayerMadel() { return default; }
	GameObject guideTarget;
	public void HideGuideForFriendShip() {}
	public void HideGuideForPartnerSet() {}
	bool isShowFromLeft;
	public bool isShowStageReadyWindow() { return false; }
	GameObject itemDetailPopup;
	Transform[] itemSolt;
	UILabel noPotionText;
	public void OnInitData(int value, LobbyAreaStageListCommand.StageScoreData stageScoreData) {}
	GameObject potionSlot;
	public void RefreshReadyUI() {}
	Transform[] resultTicketBooster;
	Transform ruby_UI_BackMapObj;
	GameObject ruby_UI_BackObj;
	int selectedStageID;
	public void SetEntranceTicketFeatureType(object data) {}
	public void SetGameTimeScale(float value) {}
	public void SetHeroImage(object data, object data2) {}
	public void SetMapID(int value, LobbyAreaStageListCommand.StageScoreData stageScoreData) {}
	public void SetPotionListUIPosition() {}
	public void SetPotionSeleteUIPosition(object data) {}
	public void SetPVExpectedRewardForUI() {}
	public void SetShow(bool flag, bool flag2, bool flag3) {}
	public void SetTimeScale(float value) {}
	public void ShowFriendButtonGuide() {}
	Transform stageUIRootTransform;
	public void StartStageReady(object data, object data2) {}
	Transform textBuffPopup;
	int[] ticketBoosterLevel;
	int[] ticketBosterMultipleValue;
	Transform transform_connectingInfo;
	Transform transform_itemListInfo;
	Transform transform_touchMakeItemInfo;
	Transform transform_touchMakeItemInfo_Material;
	Transform transform_touchMove_slideIcon;
	UI_TweenScaleButton uiButton_touchChangeItemListMode;
	UILabel uiLabel_ItemListModeText;
	UILabel[] uiLabel_questCollectItemCount;
	UISprite[] uiSprite_questCollectPartnerType;
	public void UpdatePotionList() {}
	public void UpdateStageReadyUI() {}

	enum eHowToShowUI { STAGE_READY_TO_GAME, GAME_TO_STAGE_READY }
	string c11d2bc7d0af7c53cbc2c18eb5ce863ba;
	GameObject c557fd7a3209551601198c556c897e5d7;
	Transform c118766e95a3ddf9ae203af575c34b060;
	int c17cbf8ccd266d5ecd7454092dc6cbefb;
	bool c273fe075b9e49a31d9fcd004a6ac8a66;
	PartnerUIControl c867da0c936b8da939991b0ecb7b4879f;
	bool cae203b423cbf2c3947061480ec1f9841;
	InventoryUIControl cebee44fa3053c3f197c505ac92b931d7;
	int cf80cc581c50a009998b9d567793423fa;
	int changeableSlotIndex;
	string enterStageName;
	GameObject gameObject_connectingNetworkError;
	bool isInArea;
	bool isShowDangerUI;
	bool isShowGuide;
	bool isWideScreen;
	Parameter mainHeroParam;
	CallbackHandler onClosedHandler;
	bool reservedQuit;
	UITexture ruby_UI_BackObjComponent;
	int scaleAnimPlayCount;
	GameObject sprCurBoosterBtn;
	string startHandlerFunctionName;
	GameObject startHandlerTarget;
	UILabel uiLabel_connectingLoginText;
	UILabel uiLabel_connectingNetworkError;
	UILabel uiLabel_connectingText;
	UILabel uiLabel_exp;
	UILabel uiLabel_itemListCurrentItem_Count;
	UILabel uiLabel_itemListCurrentItem_Description;
	UILabel uiLabel_itemListCurrentItem_Name;
	UILabel uiLabel_partyCurrentCostAmount;
	UILabel uiLabel_partyMaxCostAmount;
	UILabel uiLabel_questInfo_difficult;
	UILabel uiLabel_ruby;
	UILabel uiLabel_ticket;
	UILabel uiLabelCorpCoinCountingText;
	UILabel uiLabelTouchTotalItemInfo;
	UISprite uiSprite_connectingIcon;
	UISprite uiSprite_experiencePointTable;
	UISprite uiSprite_itemListCurrentItem_Slot;
	UISprite uiSprite_partyPartnerCost;
	UISprite uiSprite_touchMove_slideIcon;
	UITexture uiTexture_itemSlotBg;
	UITexture uiTexture_slideMagnitude_connecting;

	CommonUIItemSlot[] c768fe3bedd4199e1a58dc48bb03ea47b;
	Transform[] cb9e834e68da1dab7f5b4a155c2f27844;
	CommonUIPartnerIcon[] cf7c0dc465708deb6241ebe4ee2fd312e;
	UILabel[] c6606eae944e20d0bb83e0845374d59bf;
	StageReadyUIItemListManager c0c9f65d0f9bf5410ad810cb12895300a;
	StageReadyUIDropItemListManager c3768f2b588e8a86e2a92960822336012;
	InventoryUIControl inventoryUI;
	PartnerUIControl partnerUI;
	UI_TweenScaleButton usbGameStartButton;
}
