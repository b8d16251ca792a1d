using UnityEngine;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
	public void ShowSaleEventPopup()
	{
		if (AbstractSingleton<GameDB>.Instance.GetOtherData().useRENRELIAEvent)
		{
			AbstractSingleton<MainManager>.Instance.platform.LinkToEvent();
			return;
		}
		
		limitedSalePopupPending = true;
		packageSalePopupPending = true;
		forceShowEventPopup = true;
		focusToEarthGrid = true;
		
		StartCheckPopup();
		CheckPopup();
	}
	
	public void ShowLimitedSaleEventPopup()
	{
		limitedSalePopupPending = true;
		StartCheckPopup();
		CheckPopup();
	}
	
	public void ShowPackageSaleEventPopup()
	{
		packageSalePopupPending = true;
		StartCheckPopup();
		CheckPopup();
	}
	
	public void CheckPopupBody()
	{
		if (limitedSalePopupPending)
		{
			ShowLimitedSalePopup(true, false);
			return;
		}
		
		if (packageSalePopupPending)
		{
			ShowPackageSalePopup(true, false);
			return;
		}
		if (attendancePopupPending)
		{
			ShowAttendanceUIBody(true);
			return;
		}
        
       if (activeEvents != null && activeEvents.Count > 0)
        {
            CheckEventPopup(null);
            return;
        }
        
        if (unfinishedPartnerGachaShown == false && Network.Instance.GetMyInfo().partnerGachaData != null && Network.Instance.GetMyInfo().partnerGachaData.Length > 0)
        {
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("gacha_remain_dr_hospital_containing"), GameDB.GetLocalizedString("gacha_remain_dr_title"), false, gameObject, "ShowUnFinishedPartnerGacha", UIWidget.Pivot.Center, GameDB.GetLocalizedString("gacha_remain_dr_button"), string.Empty, null, false);
			return;
        }
		
		bool shouldShowMainBuilding = false;
		
		if (playerInfo != null && playerInfo.uuiddb == Network.Instance.GetMyInfo().uuiddb)
		{
			if (null != homeUIControl)
			{
				if (playerInfo.IsNoneClearFirstStage() || forceNewDrTutorial)
				{
					homeUIControl.ShowNewDrTutorial(forceNewDrTutorial == true);
					shouldShowMainBuilding = true;
					forceNewDrTutorial = false;
				}
			}
		}
		
		if(MainManager.LastStageResult.Fail == AbstractSingleton<MainManager>.Instance.stageResultWin || MainManager.LastStageResult.DungeonFail == AbstractSingleton<MainManager>.Instance.stageResultWin)
		{
			if(!AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsShown(CommonGUIControl.FLAG_MASK_RECT))
			{
				AbstractSingleton<MainManager>.Instance.stageResultWin = MainManager.LastStageResult.None;
				
#if UNITY_ANDROID || UNITY_IPHONE
				if (StageFailGuidePopupUI.CanShowGuidePopup(Network.Instance.GetMyInfo()))
					ShowStageFailGuidePopup(true);
#endif
				return;
			}
		}
		
		if (Network.Instance.GetMyInfo().partnerGachaData == null || Network.Instance.GetMyInfo().partnerGachaData.Length <= 0)
		{
			if (AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown() == false)
			{
				if (isFriendLobby == false)
				{
					if (DoctorAfter.CheckDrAfterFirstCure(true))
					{
						SceneDialogue.InitDialogue(0);
						return;
					}
					if (SceneDialogue.ShouldShowOnRegameFirstCure())
					{
						SceneDialogue.InitDialogue(1);
						return;
					}
					if (SceneDialogue.CheckPlayByMap(Network.Instance.GetMyInfo().lastStage, null, 0) ||
							 SceneDialogue.CheckPlayByMapForPartner(null) ||
							 SceneDialogue.CheckPlayForMainGate(mainGateMapID, shouldShowMainBuilding) ||
							 SceneDialogue.CheckStageFinishLobbyGuide(Network.Instance.GetMyInfo().lastStage))
					{
						NowCutScene(true);
					}
					else if (packagePartnerGachaPurchased)	//패키지 파트너 가챠 결제하고 로비로 온 경우
					{
						UpsightControl.DoTracking("75e0be15", true);
						packagePartnerGachaPurchased = false;
					}
				}

				
				mainGateMapID = 0;
				return;
			}
		}
	}
	
	public void CheckEventPopup(object data)
	{
		if (activeEvents == null || activeEvents.Count <= 0)
		{
            if (null != eventPopup)
            {
                if (eventPopup.gameObject.activeInHierarchy)
                    eventPopup.gameObject.SetActive(false);
            }
            forceShowEventPopup = false;
            CheckPopupBody();
			return;
		}
		ShowEventPopup();
	}
	
	public void ShowEventPopup()
	{	
		if (null == eventPopup)
		{
			GameObject popupGO = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_EVENT_POPUP, typeof(GameObject), false, null)) as GameObject;
			popupGO.transform.parent = transform;
			popupGO.transform.localScale = Vector3.one;
			popupGO.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
			popupGO.SetActive(false);
			
			eventPopup = popupGO.GetComponent<EventPopupUIControl>();
			eventPopup.SetCloseCallback(new CallbackHandler(gameObject, "CheckEventPopup", true));
		}
		
        if (!eventPopup.gameObject.activeInHierarchy)
        {
        	eventPopup.gameObject.SetActive(true);
        }
            
		if (activeEvents[0].CanShowViewType())
		{
			if (forceShowEventPopup || Preference.CanShowEventPopup(activeEvents[0].eventNo) == true)
			{
				eventPopup.SetEvent(activeEvents[0].eventNo, activeEvents[0].title, activeEvents[0].contents1, activeEvents[0].endDate, 
					activeEvents[0].imagePath1, activeEvents[0].url1);
				activeEvents.RemoveAt(0);
			}
			else
			{
				activeEvents.RemoveAt(0);
				CheckEventPopup(null);
			}
		}
		else
		{
			activeEvents.RemoveAt(0);
			CheckEventPopup(null);
		}
	}
	
	public void ShowLimitedSalePopup(bool show, bool closeAndShowShop = false)
	{
		limitedSalePopupPending = false;
		if (show)
		{
			if (null == limitedSalePopup)
			{
				GameObject limitedSalePopup = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_LIMITED_SALE_POPUP, typeof(GameObject), false, null)) as GameObject;
				limitedSalePopup.transform.parent = transform;
				limitedSalePopup.transform.localScale = Vector3.one;
				limitedSalePopup.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
				limitedSalePopup.SetActive(false);
				
				this.limitedSalePopup = limitedSalePopup.GetComponent<LimitedSalePopupUIControl>();
			}
			
			limitedSalePopup.SetProductList(limitedSaleProductList);
			limitedSalePopup.gameObject.SetActive(true);
		}
		else
		{
			if (limitedSalePopup != null)
			{
				Destroy(limitedSalePopup.gameObject);
			}
			
			limitedSalePopup = null;
			
			if (closeAndShowShop)
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMenu(false, 1);
			}
			else
			{
				CheckPopupBody();				
			}
		}
	}
	
	public void ShowPackageSalePopup(bool show, bool closeAndShowShop = false)
	{
		AbstractSingleton<Logger>.Instance.LOG_ERROR("####DORRILIO#### ShowPackageSalePopup Called");
		packageSalePopupPending = false;
		if (show)
		{
			if (null == packageSalePopup)
			{
				GameObject packageSalePopup = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PACKAGE_SALE_POPUP, typeof(GameObject), false, null)) as GameObject;
				packageSalePopup.transform.parent = transform;
				packageSalePopup.transform.localScale = Vector3.one;
				packageSalePopup.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
				packageSalePopup.SetActive(false);
				
				this.packageSalePopup = packageSalePopup.GetComponent<PackageSalePopupUIControl>();
			}
			
			packageSalePopup.SetProductList(packageSaleProductList);
			packageSalePopup.gameObject.SetActive(true);
		}
		else
		{
			if (packageSalePopup != null)
			{
				Destroy(packageSalePopup.gameObject);
			}
			
			packageSalePopup = null;
			
			if (closeAndShowShop)
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMenu(false, 1);
			}
			else
			{
				CheckPopupBody();				
			}
		}
	}
	
	public void ShowUnFinishedPartnerGacha()
	{
		unfinishedPartnerGachaShown = true;
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowPartnerGachaUI(true, Network.Instance.GetMyInfo().partnerGachaData, 0, 0);
	}
	
	public void ShowAttendanceUIBody(bool show)
	{
		attendancePopupPending = false;
		if (null == attendancePopup)
		{
			GameObject attendanceUIGO = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ATTENDANCE_UI, typeof(GameObject), false, null)) as GameObject;
			attendanceUIGO.transform.parent = transform;
			attendanceUIGO.transform.localScale = Vector3.one;
			attendanceUIGO.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
			attendanceUIGO.SetActive(false);
			
			attendancePopup = attendanceUIGO.GetComponent<AttendanceUIControl>();
		}
		
		if (show && attendanceResult != null)
		{
			attendancePopup.gameObject.SetActive(true);
			attendancePopup.InitializeMessageCompleted(attendanceResult);
		}
		
		if (show == false)
		{
			Destroy(attendancePopup.gameObject);
			attendancePopup = null;
			CheckPopupBody();
		}
	}
	
	public void GoToLabSceneAfterLoading(int labInitDoctorID = 0, CommonItem targetItem = null, bool forTutorial = false)
	{
		GoToSceneAfterLoading(true, labInitDoctorID, targetItem, forTutorial);
	}
	
	public void GoToSceneAfterLoading(bool moveToRandom, int labInitDoctorID = 0, CommonItem targetItem = null, bool forTutorial = false)
	{
		if ((SceneType.Home == currentSceneType) || (SceneType.Laboratory == currentSceneType))
		{
			storedFocusTarget = currentSceneType;
		}
		else
		{
			storedFocusTarget = SceneType.Home;
		}
		pendingLabDoctorID = labInitDoctorID;
		pendingLabTargetItem = targetItem;
		pendingLabForTutorial = forTutorial;
		
		ChangeSceneAfterLoading(SceneType.Laboratory, moveToRandom, false);
	}
	
	public void NowCutScene(bool on)
	{
		nowCutScene = on;
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().EnableTouch(on == false);
		if (on == false && SceneType.CutScene == currentSceneType)
		{
			lobbyBottomBar.gameObject.SetActive(false);
		}
	}
	
	public void ShowTopBar(bool show = true)
	{
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().ShowTopBar(show);
	}
	
	private void ChangeLabCutScene()
	{
		lobbyBottomBar.gameObject.SetActive(true);
		ChangeSceneAfterLoading(SceneType.Laboratory, true, true);
		
		NowCutScene(true);
	}
}
