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
		
		c2f60b6d8000435442a0b818aca158ed2 = true;
		c26e2c9f9692f24b287f3ed452a8992ef = true;
		c704f8005c39a64e6bde4353b15cd9f28 = true;
		cc3b9f1392da616107cecc29f60e8cee0 = true;
		
		StartCheckPopup();
		CheckPopup();
	}
	
	public void ShowLimitedSaleEventPopup()
	{
		c2f60b6d8000435442a0b818aca158ed2 = true;
		StartCheckPopup();
		CheckPopup();
	}
	
	public void ShowPackageSaleEventPopup()
	{
		c26e2c9f9692f24b287f3ed452a8992ef = true;
		StartCheckPopup();
		CheckPopup();
	}
	
	public void CheckPopupBody()
	{
		if (c2f60b6d8000435442a0b818aca158ed2)
		{
			ShowLimitedSalePopup(true, false);
			return;
		}
		
		if (c26e2c9f9692f24b287f3ed452a8992ef)
		{
			ShowPackageSalePopup(true, false);
			return;
		}
		if (c267f507e7059aaf08ebbbd58e9690efc)
		{
			ShowAttendanceUIBody(true);
			return;
		}
        
       if (activeEvents != null && activeEvents.Count > 0)
        {
            CheckEventPopup(null);
            return;
        }
        
        if (c5609b625ec0af32c9e1cf11f42195c6e == false && Network.Instance.GetMyInfo().partnerGachaData != null && Network.Instance.GetMyInfo().partnerGachaData.Length > 0)
        {
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("gacha_remain_dr_hospital_containing"), GameDB.GetLocalizedString("gacha_remain_dr_title"), false, gameObject, "ShowUnFinishedPartnerGacha", UIWidget.Pivot.Center, GameDB.GetLocalizedString("gacha_remain_dr_button"), string.Empty, null, false);
			return;
        }
		
		bool shouldShowMainBuilding = false;
		
		if (playerInfo != null && playerInfo.uuiddb == Network.Instance.GetMyInfo().uuiddb)
		{
			if (null != homeUIControl)
			{
				if (playerInfo.IsNoneClearFirstStage() || c987b237245b6e10b29f8a156a92d9224)
				{
					homeUIControl.ShowNewDrTutorial(c987b237245b6e10b29f8a156a92d9224 == true);
					shouldShowMainBuilding = true;
					c987b237245b6e10b29f8a156a92d9224 = false;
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
							 SceneDialogue.CheckPlayForMainGate(c2e2f9dc1f44f838c0f2114bdb3a67d41, shouldShowMainBuilding) ||
							 SceneDialogue.CheckStageFinishLobbyGuide(Network.Instance.GetMyInfo().lastStage))
					{
						NowCutScene(true);
					}
					else if (c918ac91af415dfcb03a3e3bc7bc87a77)	//패키지 파트너 가챠 결제하고 로비로 온 경우
					{
						UpsightControl.DoTracking("75e0be15", true);
						c918ac91af415dfcb03a3e3bc7bc87a77 = false;
					}
				}

				
				c2e2f9dc1f44f838c0f2114bdb3a67d41 = 0;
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
            c704f8005c39a64e6bde4353b15cd9f28 = false;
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
			if (c704f8005c39a64e6bde4353b15cd9f28 || Preference.CanShowEventPopup(activeEvents[0].eventNo) == true)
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
		c2f60b6d8000435442a0b818aca158ed2 = false;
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
			
			limitedSalePopup.SetProductList(c2d7dcb26d446bb9759a938a3faf46516);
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
		c26e2c9f9692f24b287f3ed452a8992ef = false;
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
			
			packageSalePopup.SetProductList(c6f7ba7d0ea2c3b1831992fa578ed9ddc);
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
		c5609b625ec0af32c9e1cf11f42195c6e = true;
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowPartnerGachaUI(true, Network.Instance.GetMyInfo().partnerGachaData, 0, 0);
	}
	
	public void ShowAttendanceUIBody(bool show)
	{
		c267f507e7059aaf08ebbbd58e9690efc = false;
		if (null == attendancePopup)
		{
			GameObject attendanceUIGO = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ATTENDANCE_UI, typeof(GameObject), false, null)) as GameObject;
			attendanceUIGO.transform.parent = transform;
			attendanceUIGO.transform.localScale = Vector3.one;
			attendanceUIGO.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
			attendanceUIGO.SetActive(false);
			
			attendancePopup = attendanceUIGO.GetComponent<AttendanceUIControl>();
		}
		
		if (show && c8ab9433194d0782e0141c0158679d214 != null)
		{
			attendancePopup.gameObject.SetActive(true);
			attendancePopup.InitializeMessageCompleted(c8ab9433194d0782e0141c0158679d214);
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
		if ((SceneType.Home == cefbb214ce76235d6dc8c189574025465) || (SceneType.Laboratory == cefbb214ce76235d6dc8c189574025465))
		{
			c1f5540729e264e6df2721bfc2181281f = cefbb214ce76235d6dc8c189574025465;
		}
		else
		{
			c1f5540729e264e6df2721bfc2181281f = SceneType.Home;
		}
		cf067f7fb5be2c9e55d5b73f977cd2ca1 = labInitDoctorID;
		c7696b7a07945a70bbff63322b3a043d3 = targetItem;
		c5e634b0812320626ce047e97b5b84a8c = forTutorial;
		
		ChangeSceneAfterLoading(SceneType.Laboratory, moveToRandom, false);
	}
	
	public void NowCutScene(bool on)
	{
		nowCutScene = on;
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().EnableTouch(on == false);
		if (on == false && SceneType.CutScene == cefbb214ce76235d6dc8c189574025465)
		{
			c98e10a7def6adac529cd151ed4c3b488.gameObject.SetActive(false);
		}
	}
	
	public void ShowTopBar(bool show = true)
	{
		AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().ShowTopBar(show);
	}
	
	private void ChangeLabCutScene()
	{
		c98e10a7def6adac529cd151ed4c3b488.gameObject.SetActive(true);
		ChangeSceneAfterLoading(SceneType.Laboratory, true, true);
		
		NowCutScene(true);
	}
}
