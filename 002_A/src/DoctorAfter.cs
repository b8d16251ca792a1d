/*
 * Runs a one-time scripted tutorial for a doctor, chosen by the doctor's position. The static
 * checks look up the player's doctor ids in GameDB and skip any position already started in this
 * run or already marked done in the player's info. They then either report that a tutorial is
 * pending or create a GameObject named "DoctorAfter_" plus the position, add this component to it
 * and call Play. Play records the position and starts the PlayBody coroutine, which locks the
 * bottom buttons, focuses the doctor, starts a talk and, for five hard-coded positions, leads the
 * player through a UI step by step. Each step waits on doctorState: PlayBody resets it to NONE,
 * and the callback methods at the end of the class advance it.
 */
using UnityEngine;
using System.Collections;

public class DoctorAfter : MonoBehaviour {

	/// <summary>
	/// Set by Play. PlayBody reads it to fetch the dialog, to find the doctor object, to pick the
	/// tutorial branch and as the request argument in SendTutorialRequest.
	/// </summary>
	public int doctorPosition = 0;
	/// <summary>
	/// Set to true once PlayBody has found a dialog to play, and back to false when the coroutine
	/// ends. CheckPlays reads true as "a tutorial is already running at this position" and returns
	/// true without starting another.
	/// </summary>
	bool wasTutorialPlayCanceled = false;
	
	/// <summary>
	/// Shared by all instances and keyed by doctor position. Only the presence of a key is tested;
	/// the value stored is always true. No shown code removes a key, so a position that has been
	/// played is skipped for the rest of the run, even if its dialog was empty.
	/// </summary>
	static System.Collections.Generic.Dictionary<int, bool> _calledCheckPlay = new System.Collections.Generic.Dictionary<int, bool>();
	/// <summary>
	/// Takes a doctor id, not a position, and looks it up to get the position. Returns true only
	/// when it has just created and started a tutorial. It returns false for an unknown id, for a
	/// position already in the dictionary, or for a position the player has finished.
	/// </summary>
	public static bool CheckPlay( int doctorID )
	{
		GameDB.Plasma_Doctor plasmaDoctorData;
		if(AbstractSingleton<GameDB>.Instance.GetData( doctorID, out plasmaDoctorData ))
		{
			// Both tests must pass: the position was not started in this run, and the player's
			// info does not mark its tutorial done.
			if(!_calledCheckPlay.ContainsKey( plasmaDoctorData.Position ) && !Network.Instance.GetMyInfo().IsAlreadyTutorialDone( plasmaDoctorData.Position ))
			{
				// CheckPlays finds a running tutorial by this exact name through GameObject.Find,
				// so the two strings must stay in step. For example, position 7 gives
				// "DoctorAfter_7".
				GameObject go = new GameObject("DoctorAfter_"+plasmaDoctorData.Position);
				// AddComponent runs Awake at once on an active object, so mTalkSystem exists
				// before Play starts the coroutine.
				DoctorAfter doctorAfter = go.AddComponent<DoctorAfter>();
				doctorAfter.Play( plasmaDoctorData.Position );
				return true;
			}
		}
		else
		{
			return false;
		}
		return false;
	}

	/// <summary>
	/// Walks the player's doctor_ids in order and stops at the first position that matters. With
	/// forceCheckPlay it only reports that a tutorial is pending; without it, it starts one through
	/// CheckPlay. Example: ids {a, b}, where a's position is done and b's is neither started nor
	/// done. Without the flag, CheckPlay(b) creates the object and returns true; with the flag, it
	/// returns true and nothing starts. It returns false when ids is null or nothing is pending.
	/// </summary>
	public static bool CheckPlays (bool forceCheckPlay = false)
	{
		int[] ids = Network.Instance.GetMyInfo().doctor_ids;
		if( null != ids) 
		{
			foreach( int tmpId in ids)
			{
				GameDB.Plasma_Doctor plasamDoctorData;
				if(AbstractSingleton<GameDB>.Instance.GetData(tmpId, out plasamDoctorData)) 
				{
					// GameObject.Find returns only active objects, so this finds a tutorial object
					// that is still alive in the scene.
					var go = GameObject.Find ("DoctorAfter_" + plasamDoctorData.Position);
					if(null != go )
					{
						var afterScript = go.GetComponent<DoctorAfter>();
						if(afterScript)
						{
							// A running tutorial makes the whole check return true, even before
							// the remaining ids are looked at.
							if(afterScript.wasTutorialPlayCanceled)
							{
								AbstractSingleton<Logger>.Instance.DE_LOG("DoctorAfter already playing. pos: " + plasamDoctorData.Position);
								return true;
							}
						}
					}

					// Repeats CheckPlay's test so that the forced case can answer without creating
					// anything.
					if(!_calledCheckPlay.ContainsKey( plasamDoctorData.Position ) && !Network.Instance.GetMyInfo().IsAlreadyTutorialDone( plasamDoctorData.Position ))
					{
						// The forced case returns here; the other path returns CheckPlay's own
						// result for this id.
						if(forceCheckPlay)
						{
							return true;
						}
						else
							return CheckPlay (tmpId);
					}
				}
			}
		} else {
			return false;
		}
		return false;
	}

	TalkSystem mTalkSystem;
	/// <summary>
	/// Every talk in PlayBody goes through this one TalkSystem, added to the same GameObject.
	/// </summary>
	void Awake()
	{
		mTalkSystem = gameObject.AddComponent<TalkSystem>();
	}
	/// <summary>
	/// The position is written to the dictionary before the coroutine starts. Any check made after
	/// this call, even in the same frame, skips the position.
	/// </summary>
	public void Play( int doctorPosition )
	{
		this.doctorPosition = doctorPosition;
		_calledCheckPlay[doctorPosition] = true;
		this.StartCoroutine( PlayBody() );
	}
	IEnumerator PlayBody()
	{
		//이미 열려 있을 수 있는 UI는 우선 닫아 준다.
		var ui_fusion = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		// Closes any doctor UI that is open before the tutorial takes over the screen. The result
		// of the close is not used.
		if( null != ui_fusion )
		{
			if(ui_fusion.IsAnyGUIShown())
				{ var wasClosed = ui_fusion.CloseAllDoctorUI(); }
		}

		// GetNextScene(position, 0) supplies the opening dialog id, and 0 means there is nothing
		// to play. In that case the coroutine only clears wasTutorialPlayCanceled and ends, and
		// the position stays in the dictionary.
		int dialogId = AbstractSingleton<GameDB>.Instance.GetNextScene( doctorPosition, 0 );
		if( 0 != dialogId )
		{
			wasTutorialPlayCanceled = true;
			var bottomBtn = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();
			if( null != bottomBtn )
			{
				// The bottom buttons stay locked for the whole tutorial and are unlocked again
				// near the end of this block.
				bottomBtn.SetButtonsTouchable( false );
			}

			// When no doctor is found at the position, the branches are skipped and an error is
			// logged, but the lobby reset below still runs.
			Doctor doctor = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().GetDoctorObjectByPosition( doctorPosition );
			if( null != doctor )
			{
				doctor.Focus();
				// Waits half a second after focusing on the doctor, then starts the opening talk.
				yield return new WaitForSeconds( 0.5f );

				TalkSystem.TalkData talkData = new TalkSystem.TalkData( dialogId );
				mTalkSystem.StartTalk( talkData ); // 소개 텍스트 출력

				// Plays the doctor's tutorial action once, with a 1.0 delay; the returned result
				// is not used.
				ActionObject.SetActionResult actionResult = doctor.GetActionObject().OnAction( ActionIndex.Tutorial,
					loop : false,
					notifyIdle : true, delay : 1.0f ); // 닥터 액션 실행

				// Each of the five positions has its own scripted flow. Any other position gets
				// only the opening talk and the action.
				if(doctorPosition == 98752)
				{
					//------------------------------------------------------------------------------
					//강화 튜토리얼
					//------------------------------------------------------------------------------
					AbstractSingleton<MainManager>.Instance.SetTutorialTag(  "tutorial" );

					// Polls every 0.2 seconds until the doctor's action ends, then waits the same
					// way for the opening talk.
					while( doctor.IsPlayingAction() ) // 닥터 액션 대기
						yield return new WaitForSeconds( 0.2f );

					while( !talkData.completed )
						yield return new WaitForSeconds( 0.2f );

					// Reset before the item step, so that a state left over from an earlier
					// callback cannot satisfy the waits below.
					doctorState = DoctorState.NONE;
					CommonItem tmpItems = null;
					var items = Network.Instance.GetMyInfo().items;
					// Picks the first item with a nonzero itemid in slot 0 and flags it
					// isForTutorial. If there is none, tmpItems stays null, an error is logged and
					// the flow goes on.
					foreach(var item in items)
					{
						if(item.itemid == 0)
							continue;
						if(item.slot == 0 ) //첫번째거 아무거나 들어 있으면 그걸로 선택해서 보내준다.
						{
							tmpItems = item;
							tmpItems.isForTutorial = true;
							break;
						}
					}
					if(tmpItems == null)
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR("doctor 98752 tutorial failure : can't found proper item");
					}

					// Waits frame by frame until the doctor's GUI has loaded, because ShowGUI
					// comes next.
					while( !doctor.guiLoaded ) // 닥터 액션 대기
					{ yield return null; }

					doctor.ShowGUI( null, false );

					var itemUpgradeScene = AbstractGlobalInstance<PlasmaItemUpgradeUIContorl>.GetGlobalInstance();
					itemUpgradeScene.isTutorialPlaying = true;
					// Limits the upgrade UI to the chosen item. Picking it calls TaskItemSelect,
					// which sets ITEM_SELECTED.
					itemUpgradeScene.SetSelectOnlyItem(tmpItems, new CallbackHandler( gameObject, "TaskItemSelect", false ));

					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable(  );
					talkData = new TalkSystem.TalkData( 98762 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return new WaitForSeconds( 0.2f );

					// Only after the player selects the item does this branch send the tutorial
					// request; the other branches send it right after the opening talk starts.
					while( doctorState != DoctorState.ITEM_SELECTED )
						yield return null;

					// The response handler CallbackDoctorState sets ITEM_GIVEN, which the timed
					// loop below waits for.
					Network.Instance.SendTutorialRequest( (byte)doctorPosition, new CallbackHandler(gameObject, "CallbackDoctorState") );
					talkData = new TalkSystem.TalkData( 98788 );
					mTalkSystem.StartTalk( talkData );
					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					// Timeout for the server reply, counted in MainManager.GetTime units from
					// after talk 98788 ends. Example: the loop starts at 10.0 and the reply has
					// not come by 10.5; 0.5 > 0.4, so a message popup is shown, the flag is
					// cleared and the interactive steps are skipped.
					var beforeCount = 0.0f ;
					beforeCount = AbstractSingleton<MainManager>.Instance.GetTime();
					bool isCheckTutorialUpdateLevelUpUI = true;
					while(doctorState != DoctorState.ITEM_GIVEN)
					{
						if(AbstractSingleton<MainManager>.Instance.GetTime()  - beforeCount > 0.4f)
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(TextForConstKey.TUTORIAL_DONATION_ADD_MSG), true,
							                                                                               null, null,
							                                                                               UIWidget.Pivot.Center, string.Empty, string.Empty);
							isCheckTutorialUpdateLevelUpUI = false;
							break;
						}
						yield return null;

					}

					CommonItem selectedItem = null;
					if(true == isCheckTutorialUpdateLevelUpUI )
					{
						// Switches the upgrade UI to its PLUS tutorial step, passing a handler for
						// that step.
						itemUpgradeScene.SetTutorialMode(PlasmaItemUpgradeUIContorl.TutorialState.PLUS, new CallbackHandler(gameObject, "CallbackDoctorStateLevelUp", false));
						if(tmpItems != null)
						{
							// Flags the chosen item again so that the search below finds it.
							tmpItems.isForTutorial = true;
						}
						var myItems = Network.Instance.GetMyInfo().items;
						// Takes the first item with a nonzero itemid that carries isForTutorial,
						// and uses it for the next selection lock.
						foreach(var item in myItems)
						{
							if(item.itemid == 0)
								continue;
							if(item.isForTutorial)
							{
								selectedItem = item;
								break;
							}

						}
						if(selectedItem == null)
						{
							AbstractSingleton<Logger>.Instance.LOG_ERROR("upgrade tutorial item : not found!!!");
						}
						// Selecting this item calls SmeltItemSelect, which sets
						// INGREDIENT_SELECTED.
						itemUpgradeScene.SetSelectOnlyItem(selectedItem, new CallbackHandler(gameObject, "SmeltItemSelect", false));

						while( doctorState != DoctorState.INGREDIENT_SELECTED )
							yield return null;

						// Removes the selection lock before the enchant step.
						itemUpgradeScene.ResetSelectOnlyItem();
						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable(  );
						talkData = new TalkSystem.TalkData( 98789 );
						mTalkSystem.StartTalk( talkData );

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return null;

						// Finishing the ENCHANT step calls ProduceItemSelect, which sets
						// TUTORIAL_OK and ends the wait below.
						itemUpgradeScene.SetTutorialMode(PlasmaItemUpgradeUIContorl.TutorialState.ENCHANT, new CallbackHandler(gameObject, "ProduceItemSelect", false));

						while(doctorState != DoctorState.TUTORIAL_OK)
						{
							yield return null;
						}
					}

					// Runs on both paths, after the interactive steps or after the timeout popup.
					AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
					talkData = new TalkSystem.TalkData( 98790 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					if(selectedItem != null)
					{
						selectedItem.isForTutorial = false;
					}
					// Tutorial mode is reset, and isTutorialPlaying cleared, before CloseRootUI
					// runs; the result of the close is not used.
					itemUpgradeScene.ResetTutorialMode();

					//마지막으로 합성/강화 UI 닫기.
					AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance().ClosePopup();
					itemUpgradeScene.isTutorialPlaying = false;
					var ibui_close = itemUpgradeScene.CloseRootUI( false, false, false );
					// Only this branch sets the tutorial tag, to "tutorial" at its start and
					// "tutorial_end" here.
					AbstractSingleton<MainManager>.Instance.SetTutorialTag(  "tutorial_end" );
				}
				else if(doctorPosition == 98753)
				{
					//------------------------------------------------------------------------------
					//합성 튜토리얼
					//------------------------------------------------------------------------------
					doctorState = DoctorState.NONE;
					// Sent right away, while the action and talk are still playing, so the reply
					// can arrive during those waits. The 0.4 timeout starts only after they end.
					Network.Instance.SendTutorialRequest( (byte)doctorPosition, new CallbackHandler(gameObject, "CallbackDoctorState") );

					while( doctor.IsPlayingAction() ) // 닥터 액션 대기
					{ yield return new WaitForSeconds( 0.2f ); }

					while( !talkData.completed ) //닥터 세리프 출력 기다림
						yield return new WaitForSeconds( 0.2f );

					var beforeCount = 0.0f ;
					beforeCount = AbstractSingleton<MainManager>.Instance.GetTime();
					bool isCheckTutorialUpdateLevelUpUI = true;
					while(doctorState != DoctorState.ITEM_GIVEN)
					{
						if(AbstractSingleton<MainManager>.Instance.GetTime()  - beforeCount > 0.4f)
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(TextForConstKey.TUTORIAL_DONATION_ADD_MSG), true,
							                                                                               null, null,
							                                                                               UIWidget.Pivot.Center, string.Empty, string.Empty);
							isCheckTutorialUpdateLevelUpUI = false;
							break;
						}
						yield return null;
					}

					// The GUI wait runs even after a timeout, but ShowGUI is called only on the
					// path where the reply arrived.
					while( !doctor.guiLoaded ) // 닥터 액션 대기
					{ yield return null; }

					PlasmaProduceUIControl itemProduceUIControl = null;
					if(true == isCheckTutorialUpdateLevelUpUI )
					{
						doctor.ShowGUI( null, false );

						itemProduceUIControl = AbstractGlobalInstance<PlasmaProduceUIControl>.GetGlobalInstance();
						itemProduceUIControl.isTutorialPlaying = true;
						// Passes 0 rather than an item. Its callback is ProduceItemSelect, so the
						// first selection goes straight to TUTORIAL_OK.
						itemProduceUIControl.SetSelectOnlyItem(( 0 ), new CallbackHandler( gameObject, "ProduceItemSelect", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable();
						talkData = new TalkSystem.TalkData(98770);
						mTalkSystem.StartTalk( talkData );

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return new WaitForSeconds( 0.2f );

						while( doctorState != DoctorState.TUTORIAL_OK )
							yield return null;
					}

					AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
					talkData = new TalkSystem.TalkData(98812 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					// BeginOffCallback runs before the fusion popup is closed; isTutorialPlaying
					// is then cleared before CloseRootUI.
					if( null != itemProduceUIControl )
					{
						itemProduceUIControl.BeginOffCallback();
					}

					//마지막으로 합성/강화 UI 닫기.
					AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance().ClosePopup();
					if( null != itemProduceUIControl )
					{
						itemProduceUIControl.isTutorialPlaying = false;
						var ibui_close = itemProduceUIControl.CloseRootUI( false, false );
					}
				}
				else if(doctorPosition == 98754)
				{
					//------------------------------------------------------------------------------
					//분해 튜토리얼
					//------------------------------------------------------------------------------
					doctorState = DoctorState.NONE;
					Network.Instance.SendTutorialRequest( (byte)doctorPosition, new CallbackHandler(gameObject, "CallbackDoctorState") );

					while( doctor.IsPlayingAction() ) // 닥터 액션 대기
					{ yield return new WaitForSeconds( 0.2f ); }

					while( !talkData.completed ) //닥터 세리프 출력 기다림
						yield return new WaitForSeconds( 0.2f );

					var beforeCount = 0.0f ;
					beforeCount = AbstractSingleton<MainManager>.Instance.GetTime();
					bool isCheckTutorialUpdateLevelUpUI = true;
					while(doctorState != DoctorState.ITEM_GIVEN)
					{
						if(AbstractSingleton<MainManager>.Instance.GetTime()  - beforeCount > 0.4f)
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(TextForConstKey.TUTORIAL_DONATION_ADD_MSG), true,
							                                                                               null, null,
							                                                                               UIWidget.Pivot.Center, string.Empty, string.Empty);
							isCheckTutorialUpdateLevelUpUI = false;
							break;
						}
						yield return null;
					}

					// Finds the first item with a nonzero itemid that is flagged isForTutorial.
					// This search runs even on the timeout path, and its flag is cleared near the
					// end of the branch.
					CommonItem tutorialItem = null;
					var myItems = Network.Instance.GetMyInfo().items;
					foreach(var item in myItems)
					{
						if(item.itemid == 0)
							continue;
						if(item.isForTutorial)
						{
							tutorialItem = item;
							break;
						}
					}
					if(tutorialItem == null)
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR("smelt tutorial item : not found!!!");
					}

					while( !doctor.guiLoaded ) // 닥터 액션 대기
					{ yield return null; }

					PlasmaSmeltUIControl itemSmeltUIControl = null;
					if(true == isCheckTutorialUpdateLevelUpUI )
					{
						doctor.ShowGUI( null, false );

						itemSmeltUIControl = AbstractGlobalInstance<PlasmaSmeltUIControl>.GetGlobalInstance();
						itemSmeltUIControl.isTutorialPlaying = true;
						itemSmeltUIControl.SetSelectOnlyItem(tutorialItem, new CallbackHandler( gameObject, "SmeltItemSelect", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable();
						talkData = new TalkSystem.TalkData(98818);
						mTalkSystem.StartTalk( talkData );

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return new WaitForSeconds( 0.2f );

						// SmeltItemSelect sets INGREDIENT_SELECTED when the flagged item is
						// picked.
						while( doctorState != DoctorState.INGREDIENT_SELECTED )
							yield return null;

						itemSmeltUIControl.ResetSelectOnlyItem();
						// Moves the smelt UI to its SMELT step; SmeltResult sets SMELT_OK when
						// that step finishes.
						itemSmeltUIControl.SetTutorialState(PlasmaSmeltUIControl.TutorialState.SMELT, new CallbackHandler( gameObject, "SmeltResult", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable();
						talkData = new TalkSystem.TalkData(98819);
						mTalkSystem.StartTalk( talkData );

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return null;

						while( doctorState != DoctorState.SMELT_OK ) //분해 버튼을 끝까지  눌러 주시기를...
							yield return null;

						// DECIDE is the last smelt step, and its handler ProduceItemSelect sets
						// TUTORIAL_OK.
						itemSmeltUIControl.SetTutorialState(PlasmaSmeltUIControl.TutorialState.DECIDE, new CallbackHandler( gameObject, "ProduceItemSelect", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable();
						talkData = new TalkSystem.TalkData(98848 );
						mTalkSystem.StartTalk( talkData );

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return null;

						while( doctorState != DoctorState.TUTORIAL_OK )
							yield return null;
					}

					AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
					talkData = new TalkSystem.TalkData(98849 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					if(tutorialItem != null)
					{
						tutorialItem.isForTutorial = false;
					}
					// The smelt UI is reset and closed only when the interactive path ran and
					// fetched it.
					if( null != itemSmeltUIControl )
					{
						itemSmeltUIControl.ResetTutorialState();
					}

					//마지막으로 합성/강화/분해 UI 닫기.
					AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance().ClosePopup();
					if( null != itemSmeltUIControl )
					{
						itemSmeltUIControl.isTutorialPlaying = false;
						var ibui_close = itemSmeltUIControl.CloseRootUI( false, false, false );
					}
				}
				else if(doctorPosition == 98755)
				{
					//------------------------------------------------------------------------------
					//승급 튜토리얼
					//------------------------------------------------------------------------------
					doctorState = DoctorState.NONE;
					Network.Instance.SendTutorialRequest( (byte)doctorPosition, new CallbackHandler(gameObject, "CallbackDoctorState") );

					while( doctor.IsPlayingAction() ) // 닥터 액션 대기
						yield return new WaitForSeconds( 0.2f );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return new WaitForSeconds( 0.2f );

					var beforeCount = 0.0f ;
					beforeCount = AbstractSingleton<MainManager>.Instance.GetTime();
					bool isCheckTutorialUpdateLevelUpUI = true;
					while(doctorState != DoctorState.ITEM_GIVEN)
					{
						if(AbstractSingleton<MainManager>.Instance.GetTime()  - beforeCount > 0.4f)
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(TextForConstKey.TUTORIAL_DONATION_ADD_MSG), true,
							                                                                               null, null,
							                                                                               UIWidget.Pivot.Center, string.Empty, string.Empty);
							isCheckTutorialUpdateLevelUpUI = false;
							break;
						}
						yield return null;

					}

					// Same search as the smelt branch: the first item with a nonzero itemid that
					// is flagged isForTutorial.
					CommonItem tmpItems2 = null;
					var items2 = Network.Instance.GetMyInfo().items;
					foreach(var item2 in items2)
					{
						if(item2.itemid == 0)
							continue;
						if(item2.isForTutorial) 
						{
							tmpItems2 = item2;
							break;
						}
					}
					if(tmpItems2 == null)
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR("promotion tutorial item : not found!!!");
					}

					while( !doctor.guiLoaded ) // 닥터 액션 대기
					{ yield return null; }

					// The promotion UI, held under this name in this branch; it stays null after a
					// timeout.
					PlasmaPromotionUIControl itemUpgradeScene = null;
					if(true == isCheckTutorialUpdateLevelUpUI )
					{
						doctor.ShowGUI( null, false );

						itemUpgradeScene = AbstractGlobalInstance<PlasmaPromotionUIControl>.GetGlobalInstance();
						itemUpgradeScene.isTutorialPlaying = true;
						// Picking the item calls TaskItemSelect, which sets ITEM_SELECTED.
						itemUpgradeScene.SetSelectOnlyItem(tmpItems2, new CallbackHandler( gameObject, "TaskItemSelect", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable(  );
						talkData = new TalkSystem.TalkData( 99001);
						mTalkSystem.StartTalk( talkData ); 

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return new WaitForSeconds( 0.2f );

						while( doctorState != DoctorState.ITEM_SELECTED )
							yield return null;

						// Moves the UI to its PROMOTION step; finishing it calls
						// ProduceItemSelect, which sets TUTORIAL_OK.
						itemUpgradeScene.SetTutorialState(PlasmaPromotionUIControl.TutorialState.PROMOTION, new CallbackHandler(gameObject, "ProduceItemSelect", false));

						while( doctorState != DoctorState.TUTORIAL_OK )
							yield return null;
					}

					AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
					talkData = new TalkSystem.TalkData(99002 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					if(tmpItems2!=null){
						tmpItems2.isForTutorial = false;
					}
					if( null != itemUpgradeScene )
					{
						itemUpgradeScene.ReleaseTutorialState();
					}

					//마지막으로 합성/강화 UI 닫기.
					AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance().ClosePopup();
					if( null != itemUpgradeScene )
					{
						itemUpgradeScene.isTutorialPlaying = false;
						var ibui_close = itemUpgradeScene.CloseRootUI( false, false, false );
					}		

				}
				else if(doctorPosition == 98756)
				{
					//------------------------------------------------------------------------------
					//가챠 튜토리얼
					//------------------------------------------------------------------------------
					doctorState = DoctorState.NONE;
					Network.Instance.SendTutorialRequest( (byte)doctorPosition, new CallbackHandler(gameObject, "CallbackDoctorState") );

					while( doctor.IsPlayingAction() ) // 닥터 액션 대기
						yield return new WaitForSeconds( 0.2f );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return new WaitForSeconds( 0.2f );

					// Same 0.4 timeout pattern as the other branches, under different local names.
					var beforeCountABC = 0.0f ;
					beforeCountABC = AbstractSingleton<MainManager>.Instance.GetTime();
					bool isCheckTutorialUpdateLevelUpUIABC = true;
					while(doctorState != DoctorState.ITEM_GIVEN)
					{
						if(AbstractSingleton<MainManager>.Instance.GetTime()  - beforeCountABC > 0.4f)
						{
							AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, AbstractSingleton<GameDB>.Instance.GetText(TextForConstKey.TUTORIAL_DONATION_ADD_MSG), true,
							                                                                               null, null,
							                                                                               UIWidget.Pivot.Center, string.Empty, string.Empty);
							isCheckTutorialUpdateLevelUpUIABC = false;
							break;
						}
						yield return null;
					}

					CommonItem tutorialItemInstCd = null;
					var myItems = Network.Instance.GetMyInfo().items;
					foreach(var item in myItems)
					{

						if(item.itemid == 0)
							continue;
						if(item.isForTutorial)
						{
							tutorialItemInstCd = item;
							break;
						}
					}
					if(tutorialItemInstCd == null)
					{
						AbstractSingleton<Logger>.Instance.LOG_ERROR("tutorial item : not found!!!");
					}

					while( !doctor.guiLoaded ) // 닥터 액션 대기
					{ yield return null; }

					PlasmaGachaUIControl itemGachaUIControl = null;
					if(true == isCheckTutorialUpdateLevelUpUIABC )
					{
						doctor.ShowGUI( null, false );

						itemGachaUIControl = AbstractGlobalInstance<PlasmaGachaUIControl>.GetGlobalInstance();
						itemGachaUIControl.isTutorialPlaying = true;

						// Limits the gacha UI to the flagged item; the item may be null if none
						// was found.
						itemGachaUIControl.SetSelectOnlyItem(tutorialItemInstCd, new CallbackHandler( gameObject, "TaskItemSelect", false ));

						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonUIIntroDialogue().SetTouchable(  );
						talkData = new TalkSystem.TalkData( 99009);
						mTalkSystem.StartTalk( talkData ); 

						while( !talkData.completed ) // 닥터 세리프 출력 기다림
							yield return new WaitForSeconds( 0.2f );

						while( doctorState != DoctorState.ITEM_SELECTED )
							yield return null;

						// FINAL step of the gacha tutorial; its completion calls
						// ProduceItemSelect.
						itemGachaUIControl.SetForTutorial(PlasmaGachaUIControl.TutorialState.FINAL, new CallbackHandler(gameObject, "ProduceItemSelect", false));

						while( doctorState != DoctorState.TUTORIAL_OK )
							yield return null;
					}

					AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
					talkData = new TalkSystem.TalkData(99010 );
					mTalkSystem.StartTalk( talkData );

					while( !talkData.completed ) // 닥터 세리프 출력 기다림
						yield return null;

					if(tutorialItemInstCd != null)
					{
						tutorialItemInstCd.isForTutorial = false;
					}
					if( null != itemGachaUIControl )
					{
						itemGachaUIControl.ResetForTutorial();
					}

					//마지막으로 합성/강화 UI 닫기.
					AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance().ClosePopup();
					if( null != itemGachaUIControl )
					{
						itemGachaUIControl.isTutorialPlaying = false;
						var ibui_close = itemGachaUIControl.CloseRootUI( false, false, false );
					}
				}
				// Runs after whichever branch was taken, and for positions that match no branch.
				AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons(  );
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR(">>>>>>>>>>>>>>>>> can't found doctor data :: " + doctorPosition);
			}

			// Runs whenever a dialog was found, whether or not the doctor object was found.
			var lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

			lobbyUIControl.NowCutScene( false );
			lobbyUIControl.showTutorialUIObjects( false, 0, null, false );
			lobbyUIControl.RefreshButtonColors(  );

			// Turns skipping off on the top bar, then unlocks the bottom buttons that were locked
			// at the start.
			AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().SetSkippable( false );

			if( null != bottomBtn )
			{
				bottomBtn.SetButtonsTouchable( true );
			}
		}

		// Reached on every path, including an empty dialog, so CheckPlays stops treating this
		// position as running.
		wasTutorialPlayCanceled = false;
	}

	//여기서 함수들은 튜토리얼 용으로 계속 체크 하는 부분이므로 말이 나누어져 있어도 동작 부분은 같을 수 있음
	enum DoctorState
	{
		NONE,
		ITEM_SELECTED,
		ITEM_GIVEN,
		INGREDIENT_SELECTED,
		SMELT_OK,
		TUTORIAL_OK,
	}
	/// <summary>
	/// Per-instance state. Each wait loop in PlayBody tests for one exact value, so a callback must
	/// leave that value in place until the loop polls it. The string names passed to
	/// CallbackHandler in PlayBody match the method names below.
	/// </summary>
	DoctorState doctorState = DoctorState.NONE;
	/// <summary>
	/// The data argument is ignored here and in every callback below.
	/// </summary>
	void TaskItemSelect( object data)//아이템 선택이 완료되었다면, 다음 튜토리얼을 플레임한다.
	{
		doctorState = DoctorState.ITEM_SELECTED;
	}
	/// <summary>
	/// Registered as the response handler of SendTutorialRequest, so it marks the server reply as
	/// received.
	/// </summary>
	void CallbackDoctorState( object data)
	{
		doctorState = DoctorState.ITEM_GIVEN;
	}
	void SmeltItemSelect( object data)
	{
		doctorState = DoctorState.INGREDIENT_SELECTED;
	}
	/// <summary>
	/// Besides ending the tutorial step, it makes the common popup and the completion popup
	/// touchable again when they exist.
	/// </summary>
	void ProduceItemSelect( object data)
	{
		doctorState = DoctorState.TUTORIAL_OK;
		if( null != AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonPopupControl() )
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonPopupControl().SetTouchable();
		}

		if(AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonCompletePopupControl() != null)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().GetCommonCompletePopupControl().SetTouchable();
		}
	}
	/// <summary>
	/// Set by the handler passed with the smelt UI's SMELT step.
	/// </summary>
	void SmeltResult( object tdata )
	{
		doctorState = DoctorState.SMELT_OK;
	}

	/// <summary>
	/// The lobby's checks for a doctor's tutorial still to play (CheckPlays): with the flag it only
	/// reports one, without it it starts it.
	/// </summary>
	public static bool CheckDrAfterFirstCure (bool forceCheckPlay)
	{
		return CheckPlays (forceCheckPlay);
	}

	/// <summary>
	/// Behaves exactly like CheckDrAfterFirstCure; both pass the flag to CheckPlays, and neither
	/// has a default value for it.
	/// </summary>
	public static bool CheckPlayLast (bool forceCheckPlay)
	{
		return CheckPlays (forceCheckPlay);
	}
}
