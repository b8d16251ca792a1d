/*
 * Runs the in-game HUD pieces: prop icons, gain counters, buff icons, mission messages and the eye
 * cover. Prop icons fade and slide with TweenAlpha and TweenPosition, and each icon's slot comes
 * from propCounts. The gold and score labels count toward a target in coroutines started by name,
 * so that a new target can stop the count already running. Buff icons are built from a prefab the
 * first time they are needed and laid out in the order of activeBuffIcons. Mission messages stack
 * upward in missionUIs and are addressed by list index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
	/// <summary>
	/// With clearAll the tweens are only re-enabled and the icon jumps to UI_HIDE_POS; from and to
	/// are left unchanged. Showing fades alpha in and places the icon in a slot. Hiding fades it
	/// out and slides the icons to its right one slot left.
	/// </summary>
	public void ShowPropUI(PROP_TYPE type, bool show, bool clearAll = false)
	{
		GameObject targetObject;
		bool exist = propIcons.TryGetValue( type, out targetObject);
		
		// TryGetValue leaves targetObject null for an unknown type, so the method returns without
		// changing anything.
		if(targetObject == null) return;
		
		// Existing tweens are disabled so that one still running stops before it is reconfigured.
		// Missing tweens are added to the icon.
		TweenAlpha alpha = targetObject.GetComponent<TweenAlpha>();
		if(null == alpha) {
			alpha = targetObject.AddComponent<TweenAlpha>();
		} else {
			alpha.enabled = false;
		}
		TweenPosition position = targetObject.GetComponent<TweenPosition>();
		if(null == position) {
			position = targetObject.AddComponent<TweenPosition>();
		} else {
			position.enabled = false;
		}
		if(clearAll) {
			alpha.enabled = true;
			position.enabled = true;
			targetObject.transform.position = UI_HIDE_POS;
		} else {
			if(show) {
				int from_order = 0;
				// The slot is the number of other prop types whose count is above zero. Example:
				// with propCounts {A:1, B:0, C:2}, showing A gives from_order 1, so A sits one
				// interval to the right.
				foreach(KeyValuePair<PROP_TYPE, int> order in propCounts) {
					if(order.Key != type) {
						if(order.Value > 0) {
							from_order += 1;
						}
					}
				}
				// From and to are equal, so the position tween holds the slot while only the alpha
				// fades in.
				position.from = new Vector3(MPConstants.PROP_INGAMEUI_INTERVAL * from_order, MPConstants.PROP_INGAMEUI_INIT_POSY, MPConstants.PROP_INGAMEUI_INIT_POSZ);
				position.to = new Vector3(MPConstants.PROP_INGAMEUI_INTERVAL * from_order, MPConstants.PROP_INGAMEUI_INIT_POSY, MPConstants.PROP_INGAMEUI_INIT_POSZ);
			} else {
				position.from = position.transform.localPosition;
				position.to = new Vector3(targetObject.transform.localPosition.x,MPConstants.PROP_INGAMEUI_INIT_POSY, MPConstants.PROP_INGAMEUI_INIT_POSZ);
				
				// The slot index comes from the current x divided by the interval. Icons to the
				// right of the removed slot each move one slot left.
				int from_pos = Mathf.FloorToInt(targetObject.transform.localPosition.x / MPConstants.PROP_INGAMEUI_INTERVAL);
				foreach(KeyValuePair<PROP_TYPE, int> order in propCounts) {
					if(order.Key != type) {
						if(order.Value > 0) {
							GameObject icon = propIcons[order.Key];
							// Example: with an interval of 100, hiding the icon at x=100 gives
							// from_pos 1. An icon at x=200 has slot 2, moves to slot 1 and tweens
							// to x=100. Icons left of the removed slot stay put.
							int to = Mathf.FloorToInt(icon.transform.localPosition.x / MPConstants.PROP_INGAMEUI_INTERVAL);
							if(to > from_pos) {
								to -= 1;
								
								TweenPosition anim = icon.GetComponent<TweenPosition>();
								anim.from = anim.transform.localPosition;
								anim.to = new Vector3(MPConstants.PROP_INGAMEUI_INTERVAL * to,icon.transform.localPosition.y,icon.transform.localPosition.z);
								anim.Reset();
								anim.Play();
							}
						}
					}
				}
			}
			
			// A hide starts from the current alpha, so a fade-in that was cut short does not jump
			// back to full opacity.
			alpha.from = show ? 0 : alpha.alpha;
			alpha.to = show ? 1 : 0;
			alpha.duration = MPConstants.PROP_INGAMEUI_TWEEN_DURATION;
			position.duration = MPConstants.PROP_INGAMEUI_TWEEN_DURATION;
			// The icon is placed at the tween start before Reset and Play, so the first frame does
			// not jump.
			targetObject.transform.localPosition = position.from;
			
			alpha.Reset();
			position.Reset();
			
			alpha.Play();
			position.Play();
		}
	}
	IEnumerator SetGainGoldBody(int gold) {
		// The ratio is 1/duration. Example: with a duration of 0.5 and a deltaTime of 0.02, the
		// lerp fraction is 0.04, so going from 0 to 1000 the first step is 40.
		float ratio = MPConstants.PROP_INGAMEUI_GOLD_INTERPOLATE_DURATION > 0.0f ? 1.0f / MPConstants.PROP_INGAMEUI_GOLD_INTERPOLATE_DURATION : 0.0f;
		// Each frame i moves a deltaTime*ratio fraction of the remaining gap toward gold and is
		// rounded toward gold, so the loop only ends when it lands exactly on gold. With a zero
		// duration ratio is 0 and i never changes.
		for(int i = Mathf.FloorToInt(shownGold); i != gold; i = (i < gold ? Mathf.CeilToInt(Mathf.Lerp(i, gold, Time.deltaTime * ratio)) : Mathf.FloorToInt(Mathf.Lerp(i, gold, Time.deltaTime * ratio)))) {
			yield return null;
			// The label is written after the yield, so it shows the previous step.
			// SetGainGoldDirectly writes the exact target at the end.
			shownGold = i;
			gainGoldLabel.text = shownGold.ToString("#,0");
		}
		SetGainGoldDirectly(gold);
	}
	public void SetGainGoldDirectly(int gold) {
		shownGold = gold;
		// The final value goes through GetNumberString, and the values shown during the count use
		// ToString("#,0") alone.
		gainGoldLabel.text = GetNumberString(shownGold.ToString("#,0"));
	}
	private string GetNumberString(string number) {
		return Definitions.GetThousandCommaString(number, 3);
	}
	IEnumerator SetGainPEBBody(int peb) {
		// SetGainPEB sets the label directly. Within this class, PrepareCoroutine is the only code
		// that starts this coroutine.
		float ratio = MPConstants.PROP_INGAMEUI_PEB_INTERPOLATE_DURATION > 0.0f ? 1.0f / MPConstants.PROP_INGAMEUI_PEB_INTERPOLATE_DURATION : 0.0f;
		for(int i = Mathf.FloorToInt(shownPEB); i != peb; i = Mathf.FloorToInt(Mathf.Lerp(i, peb, Time.deltaTime * ratio))) {
			yield return null;
			shownPEB = i;
			gainPEBLabel.text = shownPEB.ToString("#,0");
		}
		SetGainPEBDirectly(peb);
	}
	public void SetGainPEBDirectly(int peb) {
		shownPEB = peb;
		gainPEBLabel.text = GetNumberString(shownPEB.ToString("#,0"));
	}
	IEnumerator SetGainScoreBody(int score) {
		float ratio = MPConstants.PROP_INGAMEUI_SCORE_INTERPOLATE_DURATION > 0.0f ? 1.0f / MPConstants.PROP_INGAMEUI_SCORE_INTERPOLATE_DURATION : 0.0f;
		// Like the gold count, this rounds toward the target: up when counting up, down when
		// counting down.
		for(int i = Mathf.FloorToInt(shownScore); i != score; i = (i < score ? Mathf.CeilToInt(Mathf.Lerp(i, score, Time.deltaTime * ratio)) : Mathf.FloorToInt(Mathf.Lerp(i, score, Time.deltaTime * ratio)))) {
			yield return null;
			shownScore = i;
			gainScoreLabel.text = Definitions.GetThousandCommaString(shownScore.ToString(), 3);
		}
		SetGainScoreDirectly(score);
	}
	public void SetGainScoreDirectly(int score) {
		shownScore = score;
		gainScoreLabel.text = Definitions.GetThousandCommaString(shownScore.ToString(), 3);
	}
	public void PrepareCoroutine() {
		// Each named coroutine starts and is stopped at once. With 0 as the target and a shown
		// value that floors to 0, the loop is skipped and the label is set directly in the same
		// call.
		animTwisterLock = MPConstants.NEED_LOCK_FOR_ANIM_TWISTER;
		StartCoroutine("SetGainGoldBody", 0);
		StopCoroutine("SetGainGoldBody");
		StartCoroutine("SetGainPEBBody", 0);
		StopCoroutine("SetGainPEBBody");
        StartCoroutine(ShowGUIEffectBody(ScaleAnimTarget.Gold, MPConstants.EFFECT_POSITION_X, MPConstants.EFFECT_POSITION_Y, MPConstants.USE_TWEENPOSITION));
		animTwisterLock = MPConstants.NEED_LOCK_AFTER_ANIM_TWISTER;
	}
	public void SetGainGold(int gold) {
		// The coroutine is started by string name so that StopCoroutine with the same name can end
		// it. A new target restarts the count from the current shownGold.
		StopCoroutine("SetGainGoldBody");
		StartCoroutine("SetGainGoldBody", gold);
	}
	public void SetGainPEB(int peb) {
		SetGainPEBDirectly(peb);
	}
	public void SetGainScore(int score) {
		// ShowEyeBank is called only in a dungeon, while isNewBestScoreShown is false and the
		// score is above the stored dungeon best.
		if(currentStage.IsDungeon()) {
			if(!isNewBestScoreShown) {
				if(Network.Instance.GetMyInfo().dungeonUnlimitedBestScore < score) {
					ShowEyeBank();
				}
			}
		}
		StopCoroutine("SetGainScoreBody");
		StartCoroutine("SetGainScoreBody", score);
	}
	public void TurnBuffIconOn(BUFF_TYPE type) {
		GameObject targetBuffIcon = null;
		// The prefab is instantiated once for each buff type and then reused. Its sprite name is
		// the numeric value of the enum.
		if(!buffIcons.TryGetValue(type, out targetBuffIcon)) {
			// 이미 존재하지 않으면
			GameObject BuffCell = ResourceManager.Instance.Load(CONSTANTS.PREFAB_BUFF_ICON, typeof(GameObject), false, null) as GameObject;
			targetBuffIcon = Instantiate(BuffCell, Vector3.zero, Quaternion.identity) as GameObject;
			targetBuffIcon.transform.parent = buffIconRoot;
			targetBuffIcon.transform.localScale = Vector3.one;

			targetBuffIcon.GetComponentInChildren<UISprite>().spriteName = string.Format("{0}", (int)type);

			buffIcons.Add(type, targetBuffIcon);
		} else {
			// A reused icon is removed and then appended again, so the most recently turned-on
			// buff ends up last in the row.
			bool ret = activeBuffIcons.Remove(targetBuffIcon);
			RefreshBuffIconPositions();
		}
		
		targetBuffIcon.SetActive(true);
		
		activeBuffIcons.Add(targetBuffIcon);
		RefreshBuffIconPositions();
	}
	public void TurnBuffIconOff(BUFF_TYPE type) {
		GameObject targetBuffIcon = null;
		// The icon is only deactivated and stays in buffIcons, so a later TurnBuffIconOn reuses
		// it.
		if(buffIcons.TryGetValue(type, out targetBuffIcon)) {
			targetBuffIcon.SetActive(false);
			bool ret = activeBuffIcons.Remove(targetBuffIcon);
		}
		RefreshBuffIconPositions();
	}
	public void RefreshBuffIconPositions() {
		AbstractSingleton<Logger>.Instance.DE_LOG("RefreshBuffIconPositions " + activeBuffIcons.Count);
		for(int i = 0; i < activeBuffIcons.Count; i += 1) {
			// Icons are placed by list index. Example: the third active icon sits at x = 2 *
			// CROSSPROMO_GRID_TO_GRID.
			activeBuffIcons[i].transform.localPosition = new Vector3(DEFAULT.CROSSPROMO_GRID_TO_GRID * i, 0.0f, 0.0f);
		}
	}
	public int MakeMissionUIMessageAndBg(string message = "", string objectives = "") {
		//setup current missions ui.
		float from_x = MPConstants.MISSION_UI_X;
		float from_y = MPConstants.MISSION_UI_Y;
		float interval = MPConstants.MISSION_UI_INTERVAL;

		GameObject missionUI = ResourceManager.Instance.Load(CONSTANTS.PREFAB_MISSION_UI, typeof(GameObject), false, null) as GameObject;
		GameObject NewMissionUI = Instantiate(missionUI, Vector3.zero, Quaternion.identity) as GameObject;
		NewMissionUI.transform.parent = missionContainer.transform;
		NewMissionUI.transform.localScale = Vector3.one;
		// A new message goes one interval past the last one shown, so after a dismissal it does
		// not overlap a message that is still shown.
		float last_y = missionUIs.Count > 0 ? missionUIs[missionUIs.Count - 1].transform.localPosition.y : from_y - interval;
		// With an empty list, last_y is from_y - interval, so the first message sits at from_y.
		NewMissionUI.transform.localPosition = new Vector3(from_x, last_y + interval, MPConstants.MISSION_UI_Z);

		missionUIs.Add(NewMissionUI);

		int Number = missionUIs.Count - 1;

		// The arguments are passed as objective then message, in the order the setter expects.
		SetMissionUIMessageAndBg(Number, objectives, message);

		// DismissMissionUI uses RemoveAt, so every index handed out after the removed one drops by
		// one.
		return Number;
	}
	public void SetMissionUIMessageAndBg(int targetUIIndex, string objective = "", string message = null) {
		//setup current missions ui.
		if(missionUIs.Count <= targetUIIndex || null == missionUIs[targetUIIndex]) return;
		// The old objective text is read before it is overwritten, so the scaling effect plays
		// only when the objective really changes.
		bool changeObjective = missionUIs[targetUIIndex].transform.FindChild(KEYWORDS.NAV_CONTAINER_ECLIPSE).GetComponent<UILabel>().text != objective;
		missionUIs[targetUIIndex].transform.FindChild(KEYWORDS.NAV_CONTAINER_ECLIPSE).GetComponent<UILabel>().text = objective;
		// A null message keeps the current text. The empty string passed by
		// MakeMissionUIMessageAndBg clears it.
		if(null != message) {
			missionUIs[targetUIIndex].transform.FindChild(KEYWORDS.NAV_CONTAINER_MOON).GetComponent<UILabel>().text = message;
		}

		if(changeObjective) {
			SetScalingEffect( missionUIs[targetUIIndex], false, true, MPConstants.MISSION_UI_NARATION_RELOCATION_DURATION, MPConstants.MISSION_UI_NARATION_RELOCATION_TWEENPOS);
		}
	}
	public void DismissMissionUI(int targetUIIndex) {
		if(missionUIs.Count <= targetUIIndex || null == missionUIs[targetUIIndex]) return;
		Destroy(missionUIs[targetUIIndex]);
		missionUIs.RemoveAt(targetUIIndex);
	}
	public void PlayEyeCoverAnimation(bool show) {
		GameObject upper = transform.FindChild(KEYWORDS.UI_COVER_UPPER).gameObject;
		GameObject bottom = transform.FindChild(KEYWORDS.UI_COVER_BOTTOM).gameObject;
		float duration = MPConstants.INGAMEUI_EYE_COVER_DURATION;
		float margin = MPConstants.INGAMEUI_EYE_COVER_LEFT_RIGHT_MARGIN;
		float distance = MPConstants.INGAMEUI_EYE_COVER_LEFT_MOVE_DISTANCE;

		// The same four HUD objects are hidden whether the cover opens or closes.
		c2dca6396d3ef06be8263ed8e84a3655c.SetActive(false);
		mainUIControl.SetActive(false);
		c63d3e8234167a69e55b552ea0b212b7a.SetActive(false);
		missionContainer.SetActive(false);
		
		if(show) {
			// Showing moves the upper cover from distance to 0 and the bottom cover from 0 to
			// distance. Hiding reverses both moves and then calls AwardForWon.
			SetTweenPosition(upper, new Vector3(0,distance,0), new Vector3(0,0,0), duration, margin);
			SetTweenPosition(bottom, new Vector3(0,0,0), new Vector3(0,distance,0), duration, margin);
		} else {
			SetTweenPosition(upper, new Vector3(0,0,0), new Vector3(0,distance,0), duration, margin);
			SetTweenPosition(bottom, new Vector3(0,distance,0), new Vector3(0,0,0), duration, margin);
			AwardForWon();
		}
	}
}
