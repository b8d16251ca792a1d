/*
 * Drives lobby state transitions and the shop/event refresh. The zoom and talk callbacks toggle
 * isBannerShowing, and the character-creation zoom builds or destroys the creation UI.
 * ReqShopDataAndEventInfo fires three asynchronous requests: platform products, server shop data
 * and active events. Each reply handler calls CheckShopDataAndEventInfoReceive, which counts down
 * and, only after the third reply, rebuilds the sorted sale lists, sets the sale popup flags,
 * restarts the CheckPopup coroutine and updates the top bar and event tags. NetworkAttendaceResult
 * copies attendance data into the player info, sets the attendance popup flag and also restarts
 * CheckPopup.
 */
using System;


using UnityEngine;
using System.Collections.Generic;

using Object = UnityEngine.Object;

// 로비 씬 전체 관리
public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl> {
	/// <summary>
	/// The creation UI is built at most once. If createCharUIObject already exists, or no character
	/// or character object is selected, only the banner flag, the collider and the bottom buttons
	/// change.
	/// </summary>
	public void ZoomInCharForCreationCallback(object data = null) {
		isBannerShowing = false;
		charImage_sphereCollider.enabled = false;
		AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance().SetBtnVisibleAll(false, false, false, false);

		if (createCharUIObject == null) {
			if (selectedCharacter != null) {
				if (selectedCharacterObject != null) {
					var prefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_CREATE_CHAR_UI, typeof(GameObject), false) as GameObject;
					createCharUIObject = Object.Instantiate(prefab) as GameObject;
					createCharUIObject.transform.localPosition = new Vector3(300.0f, -100.0f, 200.0f);
					
					var newCreateCharUIControl = createCharUIObject.GetComponentInChildren<NewCreateCharUIControl>();

					//제니튠의 경우 튜토리얼을 이미 완료했으면 튜토리얼 스킵값을 True로
					bool bTutorialSkip = false;
					// Only class EUC_2 derives the skip flag from the player's NEW_CHAR_TUTO
					// completion; every other class passes false to Init.
					if(selectedCharacter.byClass == (byte)GameDB.EUnitClass.EUC_2)
					{
						if( Network.Instance.GetMyInfo().IsAlreadyTutorialDone( GameDB.TutorialType.NEW_CHAR_TUTO ) )
							bTutorialSkip = true;
					}

					newCreateCharUIControl.Init(selectedCharacter, selectedCharacterObject, true, bTutorialSkip);
				}
			}
		}
	}

	public void ZoomOutCharCallback(object data = null) {
		isBannerShowing = true;
		ChangeSceneFocusTarget(LobbyUIControl.SceneType.HOME, true, true);
	}

	/// <summary>
	/// After Destroy, Unity's overloaded == null reports the object as null, so a later
	/// ZoomInCharForCreationCallback builds a fresh creation UI.
	/// </summary>
	public void ZoomOutCharForCreationCallback(object data = null) {
		isBannerShowing = true;
		if (createCharUIObject != null) {
			Object.Destroy(createCharUIObject);
		}

		ChangeSceneFocusTarget(LobbyUIControl.SceneType.HOME, true, true);
	}

	/// <summary>
	/// These three callbacks, like the zoom-in callbacks, only hide the banner.
	/// </summary>
	private void HomeTalkCallback(object data) {
		isBannerShowing = false;
	}

	private void LabTalkCallback(object data) {
		isBannerShowing = false;
	}

	private void PCCreationCallback(object data) {
		isBannerShowing = false;
	}

	/// <summary>
	/// Sets baseRootReady, which IsBaseRootReady reports, before refreshing. The inventory and
	/// earth UI refreshes are each skipped when that control is null.
	/// </summary>
	public void InitBaseRoot() {
		AbstractSingleton<Logger>.Instance.DE_LOG("1. InitBaseRoot()");

		// 기지 준비
		isPanelOpen = true;
		baseRootReady = true;
		if (null != inventoryUIControl) {
			inventoryUIControl.RefreshPlayerData();
		}

		if (null != m_earthUIControl) {
			AbstractSingleton<Logger>.Instance.DE_LOG("2. InitBaseRoot()");
			m_earthUIControl.InitBaseRoot();
		}
	}

	/// <summary>
	/// Both branches pass the stored target, with HOME handled explicitly. The target is then reset
	/// to INIT, so calling again without storing a new target focuses INIT.
	/// </summary>
	public void ResetFocusTarget(bool toEarthGrid) {
		switch (storedFocusTarget) {
			case LobbyUIControl.SceneType.HOME:
				ChangeSceneFocusTarget(LobbyUIControl.SceneType.HOME, toEarthGrid, true);
				break;
			
			default: // earth tab일때 그 값 그대로를 전달
				ChangeSceneFocusTarget(storedFocusTarget, toEarthGrid, true);
				break;
			}
		
		storedFocusTarget = LobbyUIControl.SceneType.INIT;
	}

	public bool IsBaseRootReady() {
		return baseRootReady;
	}

	private void RefreshCommunityButtons() {
		// Both objects are found by names taken from a lookup table, and each is toggled only when
		// found.
		GameObject facebookObject = GameObject.Find(A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(75614));
		GameObject facebookAltObject = GameObject.Find(A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(75639));
		// When the two facebook URLs are equal, visibility is fixed by table flags; otherwise it
		// depends on comparing GameDB.lang with table values.
		if (AbstractSingleton<GameDB>.Instance.GetOtherDataTable().facebookURL == AbstractSingleton<GameDB>.Instance.GetOtherDataTable().facebookURLJA) {
			if (null != facebookObject) {
				facebookObject.SetActive(A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47811) != 0);
			}
			if (null != facebookAltObject) {
				facebookAltObject.SetActive(A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47815) != 0);
			}
		} else {
			if (null != facebookObject) {
				facebookObject.SetActive((int)GameDB.lang == A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47819));
			}
			if (null != facebookAltObject) {
				// The language match is compared with a table flag, so that flag can invert the
				// result for the alternate object.
				facebookAltObject.SetActive(((int)GameDB.lang == A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47823)) == (A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47827) != 0));
			}
		}

		GameObject cafeObject = GameObject.Find(A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(75672));
		GameObject cafeAltObject = GameObject.Find(A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(75697));
		// The cafe buttons follow the same pattern, keyed on whether cafeURLKR is null or empty.
		if (string.IsNullOrEmpty(AbstractSingleton<GameDB>.Instance.GetOtherDataTable().cafeURLKR)) {
			if (null != cafeObject) {
				cafeObject.SetActive(A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47831) != 0);
			}
			if (null != cafeAltObject) {
				cafeAltObject.SetActive(A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47835) != 0);
			}
		} else {
			if (null != cafeObject) {
				cafeObject.SetActive((int)GameDB.lang == A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47839));
			}
			if (null != cafeAltObject) {
				cafeAltObject.SetActive(((int)GameDB.lang == A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47843)) == (A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47847) != 0));
			}
		}
	}

	public void RequestEventAttendance() {
		// The callback method name and both flags come from lookups, and the reply goes to a
		// handler on this gameObject.
		Network.Instance.SendEventAttendance(new CallbackHandler(gameObject, A.c5e257b3215461e24ce78b8e85f0822cf.c87e51756a3e12ab287f917fe9aad9715(75724), A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47851) != 0), A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(47855) != 0);
	}

	/// <summary>
	/// Returns true only when the app review popup is actually shown, and always returns false in a
	/// friend's lobby.
	/// </summary>
	private bool IsFriendMessageEventNotExist() {
		if (isFriendLobby) return false;
		
		Player me = Network.Instance.GetMyInfo();
		int reviewCount = 0;
		// Checks the higher threshold first. A stage at or above TIMING_3 gives TIMING_3 + 5, a
		// stage from TIMING_1 up gives TIMING_1 + 5, and anything lower keeps 0.
		if (me.lastStage >= CONSTANTS.APP_REVIEW_TIMING_3) {
			reviewCount = (int) CONSTANTS.APP_REVIEW_TIMING_3 + 5;
		} else if (me.lastStage >= CONSTANTS.APP_REVIEW_TIMING_1) {
			reviewCount = (int) CONSTANTS.APP_REVIEW_TIMING_1 + 5;
		}

		if (Preference.CanShowAppReviewPopup(reviewCount)) {
			// Stores 3 when reviewCount equals TIMING_3, otherwise stores reviewCount itself.
			int newString = (int) reviewCount == (int) CONSTANTS.APP_REVIEW_TIMING_3 ? 3 : reviewCount;
			Preference.SetShowAppReviewPopup(newString);
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowAppReviewPopup();
			return true;
		}

		return false;
	}

	private void ReqShopDataAndEventInfo() {
		// This flag is cleared only by the completion branch of CheckShopDataAndEventInfoReceive,
		// which runs only when server shop data was received.
		shopDataAndEventInfoPending = true;

		// Nulling this keeps data from an earlier round from passing the completion check if the
		// server reply does not set it again.
		productDataFromServer = null;
		// Must match the number of requests sent below. Each reply handler decrements it once, in
		// any order.
		remainingShopDataAndEventReplies = 3;
		
		// 플랫폼 shop 데이터
		AbstractSingleton<MainManager>.Instance.platform.GetProductInfos(CONSTANTS.IS_USE_CUMULATIVE_SHOP_DATA_ON_STORE, new CallbackHandler(gameObject, "StoreShopDataResult", true));

		// 서버 ShopData
		Network.Instance.SendShopOpen(false, new CallbackHandler(gameObject, "NetworkShopDataResult", true));

		// 통합 이벤트 기간내 setting
		Network.Instance.SendEventRequest(new CallbackHandler(gameObject, "NetworkActiveEventResult", true));
	}

	private void StoreShopDataResult(object data) {
		AbstractSingleton<Logger>.Instance.DE_LOG("StoreShopDataResult Before >>" + data);
		CheckShopDataAndEventInfoReceive();
	}

	/// <summary>
	/// Stores the server list in the field that CheckShopDataAndEventInfoReceive tests for null.
	/// </summary>
	public void NetworkShopDataResult(List<ShopOpenCommand.ShopOpenResult> productDataFromServer) {
		this.productDataFromServer = productDataFromServer;
		AbstractSingleton<Logger>.Instance.DE_LOG("NetworkShopDataResult Before_" + this.productDataFromServer.Count);
		CheckShopDataAndEventInfoReceive();
	}

	private void NetworkActiveEventResult(object data) {
		AbstractSingleton<Logger>.Instance.DE_LOG("NetworkActiveEventResult Before");
		if (null != homeUIControl) homeUIControl.CheckEventButtonShow();

		CheckShopDataAndEventInfoReceive();
	}

	// 상점 요청을 받앗는지 확인 체크
	private void CheckShopDataAndEventInfoReceive() {
		// Example: replies arrive as 3→2, return; 2→1, return; the third reaches 0 and proceeds.
		// Any further reply drives the count negative and runs the rebuild again.
		remainingShopDataAndEventReplies -= 1;
		AbstractSingleton<Logger>.Instance.DE_LOG("CheckShopDataAndEventInfoReceive>>>" + remainingShopDataAndEventReplies);

		if (remainingShopDataAndEventReplies > 0) return;

		// Both lists are reused by clearing them, or created on first use.
		if (productDataFromServer != null) {
			if (limitedSaleProductList != null) {
				limitedSaleProductList.Clear();
			} else {
				limitedSaleProductList = new List<GameDB.SShopData>();
			}

			if (packageSaleProductList != null) {
				packageSaleProductList.Clear();
			} else {
				packageSaleProductList = new List<GameDB.SShopData>();
			}

			//구매 가능 여부, 일반/특별구매 정보 추가
			bool isNews = false;
			foreach (var i in productDataFromServer) {
				GameDB.SShopData shopData;
				// Server ids with no GameDB entry, or whose CheckBuyState fails, are left out.
				if (AbstractSingleton<GameDB>.Instance.GetData(i.id, out shopData)) {
					if (shopData.CheckBuyState()) {
						if (shopData.BuyMax > 0) {
							// Example: BuyMax 5 with buyCount 7 gives Max(0, -2) = 0. A BuyMax of
							// 0 leaves remainBuyNum as it was.
							shopData.remainBuyNum = Mathf.Max(0, shopData.BuyMax - i.buyCount);
						}

						// Only types N and S are listed, but every buyable entry of any type still
						// feeds the isNews check below.
						if (shopData.ItemType == GameDB.EShopType.N) //일반구매 해당
							packageSaleProductList.Add(shopData);
						else if (shopData.ItemType == GameDB.EShopType.S) //특별구매 해당
							limitedSaleProductList.Add(shopData);

						// isNews latches: once one product is new, later ones are not checked.
						if (isNews == false)
							isNews = shopData.IsNewShopSale();
					}
				}
			}
			
			// Extra shop data is appended without the buy-state or buy-count step applied to
			// server products.
			List<GameDB.SShopData> exShopdatas = AbstractSingleton<GameDB>.Instance.GetExShopData(CONSTANTS.IS_USE_CUMULATIVE_SHOP_DATA_ON_STORE);
			if (exShopdatas != null) {
				if (exShopdatas.Count > 0) {
					foreach (var i in exShopdatas) {
						if (i.ItemType == GameDB.EShopType.N) //일반구매 해당
							packageSaleProductList.Add(i);
						else if (i.ItemType == GameDB.EShopType.S) //특별구매 해당
							limitedSaleProductList.Add(i);

						if (isNews == false) isNews = i.IsNewShopSale();
					}
				}
			}

			// Both lists are sorted with ShopUIControl.CompareSShopData after all sources are
			// merged.
			limitedSaleProductList.Sort(new Comparison<GameDB.SShopData>(ShopUIControl.CompareSShopData));
			packageSaleProductList.Sort(new Comparison<GameDB.SShopData>(ShopUIControl.CompareSShopData));

			// A list with products sets its popup to show at the popup check below; showing it clears the flag.
			if(limitedSaleProductList != null && limitedSaleProductList.Count > 0) limitedSalePopupPending = true;
			if(packageSaleProductList != null && packageSaleProductList.Count > 0) packageSalePopupPending = true;
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().LobbyCallBackHandle(true);
			
			shopDataAndEventInfoPending = false;
		
			// Stopping first means a CheckPopup started by name on this behaviour does not keep
			// running beside the new one.
			StopCoroutine("CheckPopup");
			StartCoroutine("CheckPopup");

			// The top bar mark combines HasShopEvent with the isNews result gathered above.
			bool isEventGetItem = Network.Instance.HasShopEvent();

			var topBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
			if (null != topBar)
				topBar.ShowShopEventmark(isEventGetItem, isNews);

			// Only non-null bonuses are added, in gem, PEB, EXP order, so the tag list may be
			// empty.
			List<EventActiveListCommand.EventListResult> _eventInfoList = new List<EventActiveListCommand.EventListResult>();
			
			var gemEvent = Network.Instance.GetGemBonus();
			if (gemEvent != null)
				_eventInfoList.Add(gemEvent);

			var pebEvent = Network.Instance.GetPEBBonus();
			if (pebEvent != null)
				_eventInfoList.Add(pebEvent);

			var expEvent = Network.Instance.GetEXPBonus();
			if (expEvent != null)
				_eventInfoList.Add(expEvent);
			
			if (null != homeUIControl)
				homeUIControl.SetEventTagList(_eventInfoList);
		}
	}
	
	public void NetworkAttendaceResult(object data) {
		// The reply object is cast directly to the attendance result type.
		EventAttendanceCommand.EventAttendanceResult result = (EventAttendanceCommand.EventAttendanceResult) data;
		attendanceResult = result;

		Network.Instance.GetMyInfo().attendCount = attendanceResult.attendCount;
		Network.Instance.GetMyInfo().attendanceEndTime = attendanceResult.endTime;

		AbstractSingleton<Logger>.Instance.DE_LOG(
			"#출석 정보 업데이트# 데이터 출석 상태 : " + attendanceResult.attendCount 
			+ " 새로운 날 : " + attendanceResult.isNewDay 
			+ " 이벤트 끝나는 시간 : " + attendanceResult.endTime 
			+ " 출석 테이블 이벤트 셋팅값 : " + attendanceResult.month);
		
		// The attendance popup is queued only on a new attendance day.
		attendancePopupPending = attendanceResult.isNewDay;

		StartOfferCouponForPC(false);
		
		// Restarting CheckPopup lets it pick up the updated attendance flag even if shop data is
		// still pending.
		StopCoroutine("CheckPopup");
		StartCoroutine("CheckPopup");
	}
}
