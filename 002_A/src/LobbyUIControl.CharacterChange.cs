using UnityEngine;
using System;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl> {
    /// <summary>
    /// Per-frame touch handling as a state machine: press arms READY only on an interface element,
    /// drag past the sensitivity threshold becomes MOVING, a mostly horizontal swipe becomes
    /// LEAVING, and release resets to NONE before acting.
    /// </summary>
    void Update()
    {
	RefreshUpdate();
	if (Input.GetMouseButtonDown(0)) {
		if (this.c3c99530f24fec48f527d975dc7b63066 == LobbyUIControl.ScreenState.NONE) {
			bool flag = this.IsInterfaceElement();
			if (flag) {
				this.c3c99530f24fec48f527d975dc7b63066 = LobbyUIControl.ScreenState.READY;
				this.cf4dde9374ab7f1aac33694293539f8c5 = Input.mousePosition;
			} else {
				this.Reset();
			}
		}
	} else if (Input.GetMouseButton(0)) {
		// Leaving the interface element mid-drag cancels the gesture through Reset.
		if (!this.IsInterfaceElement()) {
			this.Reset();
		}
		float currentPos = Definitions.GetScreenSensitivity();
		if (this.c3c99530f24fec48f527d975dc7b63066 == LobbyUIControl.ScreenState.READY) {
			Vector3 vector = Input.mousePosition;
			// Manhattan distance from the press point; for example a move of 6 right and 4 up
			// gives 10, which becomes MOVING only if sensitivity is below 10.
			float num = Mathf.Abs(vector.x - this.cf4dde9374ab7f1aac33694293539f8c5.x) + Mathf.Abs(vector.y - this.cf4dde9374ab7f1aac33694293539f8c5.y);
			if (num > currentPos) {
				this.c3c99530f24fec48f527d975dc7b63066 = LobbyUIControl.ScreenState.MOVING;
			}
		} else if (this.c3c99530f24fec48f527d975dc7b63066 == LobbyUIControl.ScreenState.MOVING) {
			Vector3 vector2 = Input.mousePosition;
			if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.BATTLE) {
				// The swipe must be rightward and horizontal movement must exceed three times the
				// vertical; for example dx 40 with dy 10 qualifies, dy 14 does not.
				if (vector2.x - this.cf4dde9374ab7f1aac33694293539f8c5.x > currentPos && Mathf.Abs(vector2.x - this.cf4dde9374ab7f1aac33694293539f8c5.x) > Mathf.Abs(vector2.y - this.cf4dde9374ab7f1aac33694293539f8c5.y) * 3f) {
					this.c3c99530f24fec48f527d975dc7b63066 = LobbyUIControl.ScreenState.LEAVING;
					this.c5ac3c23d403b7426bc647a3f9bd7d2a4 = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
					this.c5ac3c23d403b7426bc647a3f9bd7d2a4.AdVelocityForMax(PlasmaFusion.SceneType.BATTLE);
				}
			} else if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.MONITOR && this.cf4dde9374ab7f1aac33694293539f8c5.x - vector2.x > currentPos && Mathf.Abs(vector2.x - this.cf4dde9374ab7f1aac33694293539f8c5.x) > Mathf.Abs(vector2.y - this.cf4dde9374ab7f1aac33694293539f8c5.y) * 3f) {
				this.c3c99530f24fec48f527d975dc7b63066 = LobbyUIControl.ScreenState.LEAVING;
				this.c5ac3c23d403b7426bc647a3f9bd7d2a4 = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
				this.c5ac3c23d403b7426bc647a3f9bd7d2a4.AdVelocityForMax(PlasmaFusion.SceneType.PREP);
				// This branch is only entered for MONITOR, so this test is never true here.
				if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.BATTLE) {
					AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().HideDoctorNameTag();
				}
			}
		} else if (this.c3c99530f24fec48f527d975dc7b63066 == LobbyUIControl.ScreenState.ON_TARGET) {
			if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.BATTLE) {
				this.c5ac3c23d403b7426bc647a3f9bd7d2a4.AdaptAbsVelocityToPosition(this.lastTouchPos.x - this.cf4dde9374ab7f1aac33694293539f8c5.x);
			} else if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.MONITOR) {
				this.c5ac3c23d403b7426bc647a3f9bd7d2a4.AdaptAbsVelocityToPosition(this.lastTouchPos.x - this.cf4dde9374ab7f1aac33694293539f8c5.x);
			}
		}
	} else if (Input.GetMouseButtonUp(0) && this.c3c99530f24fec48f527d975dc7b63066 != LobbyUIControl.ScreenState.NONE) {
		// Release uses four times the drag threshold, so a drag that started a swipe but stayed
		// short falls through to tap handling or the plain release below.
		float num2 = Definitions.GetScreenSensitivity() * 4f;
		LobbyUIControl.ScreenState screenState = this.c3c99530f24fec48f527d975dc7b63066;
		// State is cleared before any early return, so every release ends the gesture even when a
		// popup opens.
		this.c3c99530f24fec48f527d975dc7b63066 = LobbyUIControl.ScreenState.NONE;
		if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.BATTLE) {
			// The ray is built from the release position, so a tap selects what lies under the
			// finger when it lifts.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Input.mousePosition.x - this.cf4dde9374ab7f1aac33694293539f8c5.x > num2) {
				if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
					this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
				}
				this.CreateYesNoPopup(LobbyUIControl.SceneType.MONITOR, true, true);
				return;
			}
			// Taps count only when the press never passed the threshold, so drags never hit
			// buttons or characters.
			if (screenState == LobbyUIControl.ScreenState.READY) {
				if (!this.isFriendLobby) {
					RaycastHit raycastHit;
					if (Physics.Raycast(ray, out raycastHit, 100f)) {
						if (raycastHit.collider.name == Definitions.OBJ_NAME_BATTLE_BUTTON) {
							if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
								this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchBattleModeButton(raycastHit.collider.gameObject);
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_LEFT_MONOTOR) {
							if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
								this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchMonitorLeft();
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_RIGHT_MONITOR) {
							if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
								this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.TouchMonitorRight();
							return;
						}
						if (raycastHit.collider.name == Definitions.OBJ_NAME_PLAYER || raycastHit.collider.name == Definitions.OBJ_NAME_NPC) {
							// Cleared first so a tap on the player's own class or the shown battle
							// target leaves no stale selection for the popup callbacks.
							this.cb16f38ba5dc21290331452b77aa932e6 = null;
							this.c6730415b6bd37c626da482b08bb752f4 = null;
							PlayerLogic component = raycastHit.collider.GetComponent<PlayerLogic>();
							// Tapping a character of the player's own class skips this block and
							// goes to the battle prompt below.
							if (component != null && component.GetPlayerData().byClass != Network.Instance.GetMyInfo().byClass) {
								// The character currently offered by the left monitor's battle
								// button is ignored here, and the tap still returns.
								if (!(this.monitorLeft != null) || !this.monitorLeft.IsBattleButtonShown() || !(this.monitorLeft_BtnBattle == component.gameObject)) {
									this.cb16f38ba5dc21290331452b77aa932e6 = component.GetPlayerData();
									this.c6730415b6bd37c626da482b08bb752f4 = component.gameObject;
									GameDB.PC_Status pc_Status;
									AbstractSingleton<GameDB>.Instance.GetData(component.GetPlayerData().byClass, out pc_Status, false);
									// An already owned class only gets an information popup; the
									// build offer follows only for classes the player lacks.
									if (Network.Instance.HasCharacter(component.GetPlayerData().byClass)) {
										string message = string.Format(GameDB.GetLocalizedString("STRING_ALREADY_CHARACTERS"), AbstractSingleton<GameDB>.Instance.GetText(pc_Status.ClassNameID));
										AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("STRING_ALREADY_CHARACTERS_TITLE"), message, true, base.gameObject, Definitions.OBJ_NAME_POPUP_MAKENEWCHARACTER, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
										return;
									}
									string empty = string.Empty;
									// The doctor gets an extra leading message and separator
									// before the build question.
									if (component.GetPlayerData().byClass == Definitions.CHARACTER_INDEX_DOCTOR) {
										empty = GameDB.GetLocalizedString("STRING_DOCTOR_MESSAGE");
										empty += Definitions.SYMBOL_HOR_LINE_FULLWIDTH;
									}
									empty += string.Format(GameDB.GetLocalizedString("STRING_YOU_WANT_TO_BUILD_A"), AbstractSingleton<GameDB>.Instance.GetText(pc_Status.ClassNameID));
									AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("STRING_TITLE_TAP_CHARACTER"), empty, true, base.gameObject, Definitions.OBJ_NAME_POPUP_CREATECHARACTER, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
								}
								return;
							}
							if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
								this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, true, false);
							return;
						}
					}
				}
				// Friend lobbies offer only the battle prompt from a character tap; monitors and
				// buttons are not hit-tested.
				if (this.isFriendLobby) {
					RaycastHit raycastHit2;
					if (Physics.Raycast(ray, out raycastHit2, 100f)) {
						if (raycastHit2.collider.name == Definitions.OBJ_NAME_PLAYER || raycastHit2.collider.name == Definitions.OBJ_NAME_NPC) {
							if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
								this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
							}
							this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, true, true);
							return;
						}
					}
				}
			}
		} else if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.MONITOR) {
			bool flag2 = this.cf4dde9374ab7f1aac33694293539f8c5.x - Input.mousePosition.x > num2;
			if (flag2) {
				if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
					this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(true);
				}
				// Other screens are destroyed before the battle prompt is opened from the monitor
				// scene.
				this.DestoryAllExceptTokenScreen();
				this.CreateYesNoPopup(LobbyUIControl.SceneType.BATTLE, false, true);
				return;
			}
			// This branch is only entered for MONITOR, so this test is never true here.
			if (this.cefbb214ce76235d6dc8c189574025465 == LobbyUIControl.SceneType.BATTLE) {
				AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().ShowDoctorNameTag();
			}
		}
		// Reached when a release triggers no action; false is passed here, while true is passed
		// before a screen or popup opens.
		if (this.c5ac3c23d403b7426bc647a3f9bd7d2a4 != null) {
			this.c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(false);
		}
	}
    }

    /// <summary>
    /// Shows or hides every lobby character whose class differs from the selected one, along with
    /// its matching entry by parent index; the selected class is refreshed only when not owned.
    /// Does nothing without a selection.
    /// </summary>
    private void CheckTarget(bool active)
    {

        if (c6730415b6bd37c626da482b08bb752f4 == null)
        {
            return;
        }

        if (c5be84ea95506a130170fc510b5ead0a8 != null)
        {
            foreach (GameObject player in c5be84ea95506a130170fc510b5ead0a8)
            {
                PlayerLogic player_ = player.GetComponent<PlayerLogic>();

                if (player_.GetPlayerData().byClass
                    != c6730415b6bd37c626da482b08bb752f4.GetComponent<PlayerLogic>().GetPlayerData().byClass)
                {
                    player.SetActive(active);

                    // The two lists are matched by index, so they must stay the same length and
                    // order.
                    for (int i = 0; i < cd6c277767c9c2764ffbff4f6feb0f5d5.Count; i++)
                    { 
                        if (cd6c277767c9c2764ffbff4f6feb0f5d5[i] == player_.transform.parent.gameObject)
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

    void AskForBuyingCharacter(bool ok)
    {
        if (ok)
        {
            if (cb16f38ba5dc21290331452b77aa932e6 != null)
            {
                if (c5ac3c23d403b7426bc647a3f9bd7d2a4 != null)
                    c5ac3c23d403b7426bc647a3f9bd7d2a4.UpdateAbsVelocityFromTouchRelease(false);

                int nextScene;
                // The doctor is bought, other classes are made, so each leads to a different
                // monitor scene.
                if (cb16f38ba5dc21290331452b77aa932e6.byClass == Definitions.CHARACTER_INDEX_DOCTOR)
                    nextScene = (int)PlasmaFusion.SceneType.BUY_MONITOR;
                else
                    nextScene = (int)PlasmaFusion.SceneType.MAKE_MONITOR;


                // A PlasmaFusion scene value is cast into LobbyUIControl.SceneType, which relies
                // on the two enums sharing numbering.
                CreateYesNoPopup((SceneType)nextScene, false, false);
            }
        }
    }

    void AskForChangingCharacter(bool ok)
    {
        if (ok)
        {
            if (cb16f38ba5dc21290331452b77aa932e6 != null)
            {
                Network.Instance.SelectCharacter(cb16f38ba5dc21290331452b77aa932e6.slot,
                    new CallbackHandler(gameObject, "CharacterChanged", true));
            }
        }
    }

    void CharacterChanged(System.Object data)
    {
        // The callback data must be a boxed int slot, or the unboxing throws.
        int slot = (int)(data);

        Logger.Instance.DE_LOG("DONE ASK FOR CHARACTER SELECTION SLOT: " + slot);

        // -1 and CAN_NOT_RESELECT both count as failure; only a real slot moves on toward battle.
        if (slot != -1 &&
            slot != Definitions.CAN_NOT_RESELECT)
        {
            MainManager.Instance.CheckTutorialStaffBeforeMovingToBattle(true);
        }
    }

}
