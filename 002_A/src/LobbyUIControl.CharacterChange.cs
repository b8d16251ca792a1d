/*
 * Turns mouse or touch input in the lobby into swipes and taps. Update runs a state machine on
 * touchState: a press moves it from NONE to READY, dragging moves it to MOVING and then LEAVING,
 * and release acts and resets it to NONE. Swipes pass velocity to the shared PlasmaFusion instance
 * held in swipePlasmaFusion and open a scene-change popup. A tap that is released while still
 * READY raycasts into the scene to hit a button, a monitor or a character. A tapped character is
 * stored in selectedCharacter and selectedCharacterObject, which CheckTarget and the AskFor
 * callbacks read later; AskForChangingCharacter asks Network to switch slots, and CharacterChanged
 * receives the answer.
 */
using UnityEngine;
using System;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl> {
    void Update()
    {
	RefreshUpdate();
	if (Input.GetMouseButtonDown(0)) {
		// Tracking starts only from NONE: a press that IsInterfaceElement accepts records the
		// start point and arms READY, and any other press calls Reset.
		if (this.touchState == LobbyUIControl.ScreenState.NONE) {
			bool flag = this.IsInterfaceElement();
			if (flag) {
				this.touchState = LobbyUIControl.ScreenState.READY;
				this.touchStartPos = Input.mousePosition;
			} else {
				this.Reset();
			}
		}
	} else if (Input.GetMouseButton(0)) {
		// If the held pointer stops passing IsInterfaceElement, Reset runs, but the code below
		// still runs in this same frame.
		if (!this.IsInterfaceElement()) {
			this.Reset();
		}
		float currentPos = Definitions.GetScreenSensitivity();
		if (this.touchState == LobbyUIControl.ScreenState.READY) {
			Vector3 vector = Input.mousePosition;
			// Distance is the sum of the x and y offsets, so a start of (100,100) and a current
			// point of (130,110) give 40, which means MOVING once sensitivity is below 40.
			float num = Mathf.Abs(vector.x - this.touchStartPos.x) + Mathf.Abs(vector.y - this.touchStartPos.y);
			if (num > currentPos) {
				this.touchState = LobbyUIControl.ScreenState.MOVING;
			}
		} else if (this.touchState == LobbyUIControl.ScreenState.MOVING) {
			Vector3 vector2 = Input.mousePosition;
			if (this.currentSceneType == LobbyUIControl.SceneType.BATTLE) {
				// In BATTLE only a rightward swipe counts, and the x offset must exceed three
				// times the y offset: dx=90 with dy=20 passes (90>60), while dy=40 fails (90<120).
				if (vector2.x - this.touchStartPos.x > currentPos && Mathf.Abs(vector2.x - this.touchStartPos.x) > Mathf.Abs(vector2.y - this.touchStartPos.y) * 3f) {
					this.touchState = LobbyUIControl.ScreenState.LEAVING;
					this.swipePlasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
					this.swipePlasmaFusion.AdVelocityForMax(PlasmaFusion.SceneType.BATTLE);
				}
			} else if (this.currentSceneType == LobbyUIControl.SceneType.MONITOR && this.touchStartPos.x - vector2.x > currentPos && Mathf.Abs(vector2.x - this.touchStartPos.x) > Mathf.Abs(vector2.y - this.touchStartPos.y) * 3f) {
				// MONITOR mirrors the BATTLE rule and needs a leftward swipe, then pushes
				// PlasmaFusion toward PREP instead.
				this.touchState = LobbyUIControl.ScreenState.LEAVING;
				this.swipePlasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
				this.swipePlasmaFusion.AdVelocityForMax(PlasmaFusion.SceneType.PREP);
				if (this.currentSceneType == LobbyUIControl.SceneType.BATTLE) {
					AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().HideDoctorNameTag();
				}
			}
		} else if (this.touchState == LobbyUIControl.ScreenState.ON_TARGET) {
			// ON_TARGET feeds the horizontal offset from lastTouchPos, which this method never
			// updates, and expects swipePlasmaFusion to be set already.
			if (this.currentSceneType == LobbyUIControl.SceneType.BATTLE) {
				this.swipePlasmaFusion.AdaptAbsVelocityToPosition(this.lastTouchPos.x - this.touchStartPos.x);
			} else if (this.currentSceneType == LobbyUIControl.SceneType.MONITOR) {
				this.swipePlasmaFusion.AdaptAbsVelocityToPosition(this.lastTouchPos.x - this.touchStartPos.x);
			}
		}
	} else if (Input.GetMouseButtonUp(0) && this.touchState != LobbyUIControl.ScreenState.NONE) {
		// Release uses four times the sensitivity. The old state is copied and touchState is
		// cleared first, so every return below leaves the machine at NONE.
		float num2 = Definitions.GetScreenSensitivity() * 4f;
		LobbyUIControl.ScreenState screenState = this.touchState;
		this.touchState = LobbyUIControl.ScreenState.NONE;
		if (this.currentSceneType == LobbyUIControl.SceneType.BATTLE) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// A long rightward release in BATTLE goes to the MONITOR popup whatever the earlier
			// state was, and it comes before any tap handling.
			if (Input.mousePosition.x - this.touchStartPos.x > num2) {
				if (this.swipePlasmaFusion != null) {
					this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
				}
				this.CreateYesNoPopup(LobbyUIControl.SceneType.MONITOR, true, true);
				return;
			}
			// Only a tap that never left READY selects objects, through a raycast of up to 100
			// units.
			if (screenState == LobbyUIControl.ScreenState.READY) {
				if (!this.isFriendLobby) {
					RaycastHit raycastHit;
					if (Physics.Raycast(ray, out raycastHit, 100f)) {
						if (raycastHit.collider.name == Definitions.OBJ_NAME_BATTLE_BUTTON) {
							if (this.swipePlasmaFusion != null) {
								this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchBattleModeButton(raycastHit.collider.gameObject);
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_LEFT_MONOTOR) {
							if (this.swipePlasmaFusion != null) {
								this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchMonitorLeft();
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_RIGHT_MONITOR) {
							if (this.swipePlasmaFusion != null) {
								this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchMonitorRight();
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_PLAYER || raycastHit.collider.name == Definitions.OBJ_NAME_NPC) {
							this.selectedCharacter = null;
							this.selectedCharacterObject = null;
							PlayerLogic component = raycastHit.collider.GetComponent<PlayerLogic>();
							// A character of the player's own class, or a collider without
							// PlayerLogic, falls through to the BATTLE popup further down; any
							// other class goes to selection.
							if (component != null && component.GetPlayerData().byClass != Network.Instance.GetMyInfo().byClass) {
								// When the left monitor already shows its battle button for this
								// same object, the tap does nothing but return.
								if (!(this.monitorLeft != null) || !this.monitorLeft.IsBattleButtonShown() || !(this.monitorLeft_BtnBattle == component.gameObject)) {
									this.selectedCharacter = component.GetPlayerData();
									this.selectedCharacterObject = component.gameObject;
									GameDB.PC_Status pc_Status;
									AbstractSingleton<GameDB>.Instance.GetData(component.GetPlayerData().byClass, out pc_Status, false);
									// An owned class gets an information popup tagged
									// OBJ_NAME_POPUP_MAKENEWCHARACTER, and an unowned one gets a
									// confirmation tagged OBJ_NAME_POPUP_CREATECHARACTER; the
									// selection stays set in both cases.
									if (Network.Instance.HasCharacter(component.GetPlayerData().byClass)) {
										string message = string.Format(GameDB.GetLocalizedString("STRING_ALREADY_CHARACTERS"), AbstractSingleton<GameDB>.Instance.GetText(pc_Status.ClassNameID));
										AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("STRING_ALREADY_CHARACTERS_TITLE"), message, true, base.gameObject, Definitions.OBJ_NAME_POPUP_MAKENEWCHARACTER, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
										return;
									}
									string empty = string.Empty;
									// The doctor class gets an extra message and a full-width
									// separator before the shared "build" question.
									if (component.GetPlayerData().byClass == Definitions.CHARACTER_INDEX_DOCTOR) {
										empty = GameDB.GetLocalizedString("STRING_DOCTOR_MESSAGE");
										empty += Definitions.SYMBOL_HOR_LINE_FULLWIDTH;
									}
									empty += string.Format(GameDB.GetLocalizedString("STRING_YOU_WANT_TO_BUILD_A"), AbstractSingleton<GameDB>.Instance.GetText(pc_Status.ClassNameID));
									AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("STRING_TITLE_TAP_CHARACTER"), empty, true, base.gameObject, Definitions.OBJ_NAME_POPUP_CREATECHARACTER, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
								}
								return;
							}
							if (this.swipePlasmaFusion != null) {
								this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, true, false);
							return;
						}
					}
				}
				// In a friend's lobby, tapping any player or NPC goes straight to the BATTLE popup
				// and skips selection.
				if (this.isFriendLobby) {
					RaycastHit raycastHit2;
					if (Physics.Raycast(ray, out raycastHit2, 100f)) {
						if (raycastHit2.collider.name == Definitions.OBJ_NAME_PLAYER || raycastHit2.collider.name == Definitions.OBJ_NAME_NPC) {
							if (this.swipePlasmaFusion != null) {
								this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, true, true);
							return;
						}
					}
				}
			}
		} else if (this.currentSceneType == LobbyUIControl.SceneType.MONITOR) {
			// A long leftward release in MONITOR clears every screen except the token screen, then
			// asks to return to BATTLE.
			bool flag2 = this.touchStartPos.x - Input.mousePosition.x > num2;
			if (flag2) {
				if (this.swipePlasmaFusion != null) {
					this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(true);
				}
				this.DestoryAllExceptTokenScreen();
				this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, false, true);
				return;
			}
			if (this.currentSceneType == LobbyUIControl.SceneType.BATTLE) {
				AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().ShowDoctorNameTag();
			}
		}
		// Releases that open no popup reach this point and pass false, while the early-return
		// paths above pass true.
		if (this.swipePlasmaFusion != null) {
			this.swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(false);
		}
	}
    }

    /// <summary>
    /// Shows or hides every spawned character whose class differs from the selected one, along with
    /// the entry of c1baad15634e4aacdac6979e955334bbb at the index where characterStands holds that
    /// character's parent. If the selected class is not owned, its data is reapplied with the
    /// active flag. The method does nothing when no character is selected.
    /// </summary>
    private void CheckTarget(bool active)
    {

        if (selectedCharacterObject == null)
        {
            return;
        }

        if (spawnedCharacters != null)
        {
            foreach (GameObject player in spawnedCharacters)
            {
                PlayerLogic player_ = player.GetComponent<PlayerLogic>();

                if (player_.GetPlayerData().byClass
                    != selectedCharacterObject.GetComponent<PlayerLogic>().GetPlayerData().byClass)
                {
                    player.SetActive(active);

                    for (int i = 0; i < characterStands.Count; i++)
                    { 
                        // The stand index found here picks the matching index in
                        // c1baad15634e4aacdac6979e955334bbb, so both collections must stay in the
                        // same order.
                        if (characterStands[i] == player_.transform.parent.gameObject)
                        {
                            c1baad15634e4aacdac6979e955334bbb[i].gameObject.SetActive(active);
                            break;
                        }
                    }
                }
                else
                {
                    if (!Network.Instance.HasCharacter(player_.GetPlayerData().byClass))
                        player_.SetPlayerData(player_.GetPlayerData(), false, false, active);
                }


            }
        }



    }

    /// <summary>
    /// On confirmation, the doctor class leads to BUY_MONITOR and every other class to
    /// MAKE_MONITOR. The value is cast through int, so the PlasmaFusion scene number is reused as a
    /// LobbyUIControl.SceneType.
    /// </summary>
    void AskForBuyingCharacter(bool ok)
    {
        if (ok)
        {
            if (selectedCharacter != null)
            {
                if (swipePlasmaFusion != null)
                    swipePlasmaFusion.UpdateAbsVelocityFromTouchRelease(false);

                int nextScene;
                if (selectedCharacter.byClass == Definitions.CHARACTER_INDEX_DOCTOR)
                    nextScene = (int)PlasmaFusion.SceneType.BUY_MONITOR;
                else
                    nextScene = (int)PlasmaFusion.SceneType.MAKE_MONITOR;


                CreateYesNoPopup((SceneType)nextScene, false, false);
            }
        }
    }

    /// <summary>
    /// On confirmation, sends the selected character's slot to Network, which reports back by name
    /// to CharacterChanged on this GameObject.
    /// </summary>
    void AskForChangingCharacter(bool ok)
    {
        if (ok)
        {
            if (selectedCharacter != null)
            {
                Network.Instance.SelectCharacter(selectedCharacter.slot,
                    new CallbackHandler(gameObject, "CharacterChanged", true));
            }
        }
    }

    void CharacterChanged(System.Object data)
    {
        // The callback data is unboxed as an int slot. The values -1 and CAN_NOT_RESELECT stop
        // here, and any other slot runs the tutorial check before moving to battle.
        int slot = (int)(data);

        Logger.Instance.DE_LOG("DONE ASK FOR CHARACTER SELECTION SLOT: " + slot);

        if (slot != -1 &&
            slot != Definitions.CAN_NOT_RESELECT)
        {
            MainManager.Instance.CheckTutorialStaffBeforeMovingToBattle(true);
        }
    }

}
