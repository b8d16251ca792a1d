/*
 * Runs the panel where the player pours plasma (the PEB value in Network's player info) into the
 * selected fusion or doctor to level it up. ShowRootUI slides and fades the two background panels
 * in or out; when the show tween ends, ShowForInvoke reloads the plasma total and fills the doctor
 * list. UpdateFusionValueForInvoke switches the target, and holding the injection button runs the
 * InjectionPlasma coroutine. That coroutine moves plasma from m_myPlasma into the target step by
 * step, redraws the gauge through SetInjectionPlasmaData and adds the amount to
 * m_nFusionPlasmaData. The pending amount goes to the server when the target fills, when the
 * target changes or when the panel hides, and NetworkFusionUpgradeResult applies the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class PlasmaUpgradeUIControl : AbstractGlobalInstance<PlasmaUpgradeUIControl>
{
	public UISprite PlasmaGauge;
	public UILabel InjectionPerLabel;
	public UILabel RemainPlasmaLabel;
	public UILabel UpgradeDesc1;
	public UILabel UpgradeDesc2;
	public UILabel UpgradeDesc3;
	/// <summary>
	/// Not set in the inspector: Awake finds it by child name, and SetDoctorPosition uses it for
	/// the position title.
	/// </summary>
	private UILabel PlasmaLabel;
	
	public GameObject LevelUPBG;
	public GameObject DoctorBG;
	public PlasmaUpgradeDoctorListControl doctorListController;
	public GameObject ScrollViewBorder;
	
	public UILabel DoctorLvLabel;

	public UILabel DoctorNameLabel;

	public InGameUIPropMessagePopup NoticeToast;

	#region Local Variables
	const float ConstShowingTime = 0.01f;
	const float ConstMovingTime = 0.01f;
	const float ConstSlidingTime = 0.13f;
	const float constAlphaChangeTime = 0.13f;
	/// <summary>
	/// Used in several roles: the scale of the gauge remap, the DoctorBG tween delay, the seconds a
	/// full injection takes, and the minDistance of the gauge AudioSource.
	/// </summary>
	const float ConstIncreaseTime = 0.87f;
	
	/// <summary>
	/// Plasma already in the target and plasma its next level needs; the two are equal when
	/// injection is not allowed.
	/// </summary>
	int m_currentPlasma = 0;
	int m_nextPlasma = 0;
	bool m_bInjectionPlasma = false;
	/// <summary>
	/// GameDB id of the selected fusion or doctor; a successful reply replaces it with the new id.
	/// </summary>
	int m_nFusionId = 0;
	bool m_bDoctor = false;
	/// <summary>
	/// Plasma injected into the current target since the last send; SendPlasmaFusionUpgradeMessage
	/// resets it to 0 on every call.
	/// </summary>
	int m_nFusionPlasmaData = 0;
	/// <summary>
	/// Loop condition of InjectionPlasma; StopInjectionPlasma clears it so a running loop exits on
	/// its next check.
	/// </summary>
	bool m_bIsCoolTimePressing = false;
	AudioSource m_PlasmaSoundObject = null;
	AudioClip m_PlasmaSoundClip = null;
	/// <summary>
	/// True while a server upgrade request waits for its reply; the prev/next buttons ignore
	/// touches until then.
	/// </summary>
	bool m_bDragging = false;
	int m_nFocusIndex = 0;
	bool m_bIsButtonPressed = false;
	/// <summary>
	/// Local copy of the player's plasma, lowered during injection before the server confirms
	/// anything.
	/// </summary>
	int m_myPlasma = 0;
	const string CONST_INVOKE_SHOWING = "ShowForInvoke";		//본창 보여주기 인보크 스트링
	/// <summary>
	/// StartCoroutine and StopCoroutine both use this name, so they must share the same string.
	/// </summary>
	const string CONST_INJECTION_PLASMA = "InjectionPlasma";
	#endregion
	#region main function
	
	public void Awake()
	{
		// Must come before SetDoctorPosition at the end of Awake, which reads PlasmaLabel.
		PlasmaLabel = base.transform.FindChild("PlasmaLabel").GetComponent<UILabel>();
		
		SetInitUIData();
		
		// The list and its border stay hidden until ShowForInvoke turns them on.
		doctorListController.gameObject.SetActive(false);
		ScrollViewBorder.SetActive(false);
		
		m_myPlasma = Network.Instance.GetMyInfo().PEB;
		AbstractSingleton<Logger>.Instance.DE_LOG("m_CurrentPlasma:" + m_myPlasma);
		m_PlasmaSoundObject = base.gameObject.AddComponent<AudioSource>();
		m_PlasmaSoundObject.minDistance = ConstIncreaseTime;
		m_PlasmaSoundClip = AbstractSingleton<Sound>.Instance.GetEffectSoundClip(CONSTANTS.SOUND_GAUGE);
		
		// An empty title hides the position label.
		SetDoctorPosition(string.Empty);
	}
	
	private void SetInitUIData()
	{
		SetUpgradeDesc(string.Empty);
		SetInjectionPlasmaData(0, 0, false);
	}
	
	/// <summary>
	/// A null or empty level clears the guide; otherwise the localized guide is formatted with the
	/// Lv phrase plus the given number.
	/// </summary>
	private void SetUpgradeDesc(string Author_s_Lv_number)
	{
		UpgradeDesc2.text = (string.IsNullOrEmpty(Author_s_Lv_number)) ?
		                               string.Empty :
		                               string.Format(
		          GameDB.GetLocalizedString("fusion_upgrade_guide2"),
		          CONSTANTS.PHRASE_LV + Author_s_Lv_number);
	}
	
	public void SetInjectionPlasmaData(int _nextLvPlasma, int _currentPlasma, bool _canInjection)
	{
		m_bInjectionPlasma = _canInjection;
		m_currentPlasma = _currentPlasma;
		// When injection is not allowed the target equals the current amount, so the remaining
		// label reads 0 and the gauge shows full.
		m_nextPlasma = (m_bInjectionPlasma) ? _nextLvPlasma : _currentPlasma;
		RemainPlasmaLabel.text = (m_nextPlasma - m_currentPlasma).ToString("#,##0");
		
		float inFillAmount;
		// A zero target counts as full, which also avoids dividing by zero.
		if (m_nextPlasma == 0)
		{	
			inFillAmount = 1f;
		}
		else
		{
			inFillAmount = (float)m_currentPlasma / m_nextPlasma;
		}
		
		// The percent uses the raw ratio before the remap: 300 of 1000 gives 30.
		InjectionPerLabel.text = Mathf.FloorToInt(inFillAmount * 100f).ToString();
		// Maps the ratio onto 0.13..1 so an empty gauge still shows a sliver; 0.3 becomes
		// 0.87*0.3+0.13 = 0.391.
		inFillAmount = 0.87f*inFillAmount + 0.13f;
		PlasmaGauge.fillAmount = inFillAmount;
		AbstractSingleton<Logger>.Instance.DE_LOG("PlasmaUpgradeUIControl: nextLvPlasma:"+ m_nextPlasma +
		                             ", " + m_currentPlasma + ", " + inFillAmount);
	}
	
	public void CloseRootUI(bool isRightNow = false)
	{
		PlasmaFusionUIControl localPlasmaFusionUIControl = 
			AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		// Passing true deactivates the object at once instead of waiting for the hide tween's
		// callback.
		if (localPlasmaFusionUIControl != null ) {localPlasmaFusionUIControl.CloseDoctorUI();}
		
		AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().SetUpgradeUIOpened(false);
		
		ShowRootUI(false, 0);
		
		if (isRightNow) {	gameObject.SetActive(false);}
	}
	
	public void TouchBlockInputLayer(GameObject sender)
	{
		CloseRootUI(false);
	}
	
	/// <summary>
	/// bRight true shows the panel, false hides it. Cancelling the pending ShowForInvoke keeps a
	/// quick hide after a show from reopening the list.
	/// </summary>
	public void ShowRootUI(bool bRight, int focusIndex = 0)
	{
		m_nFocusIndex = focusIndex;
		this.CancelInvoke(CONST_INVOKE_SHOWING);
		doctorListController.gameObject.SetActive(false);
		ScrollViewBorder.SetActive(false);
		
		float fMovingTime = ConstSlidingTime;
		float fDelay = constAlphaChangeTime;
		// LevelUPBG moves between (-360,0) and (0,-350) after a 0.13 s delay and takes 0.13 s, so
		// it ends at 0.26 s.
		Vector3 v3ShowPos = new Vector3(-360f, 0.0f, 0.0f);
		Vector3 v3HidePos = new Vector3(0.0f, v3ShowPos.y - 350f, 0.0f);
		
		TweenPosition localTweenBack = this.AddTweenPosition(this.LevelUPBG, (bRight) ? v3HidePos : v3ShowPos,
		                                                     (bRight) ? v3ShowPos : v3HidePos, fMovingTime, fDelay);
		this.AddTweenAlpha(this.LevelUPBG,
		          (bRight) ? 0.0f : 1.0f,
		          (bRight) ? 1.0f : 0.0f, fMovingTime, fDelay);
		
		// DoctorBG starts 0.87 s in and ends at 1.0 s, the last of the tweens, which is why only
		// its tween carries the finish callback.
		fDelay = ConstIncreaseTime;
		
		v3ShowPos = new Vector3(360f, 0.0f, 0.0f);
		v3HidePos = new Vector3(0.0f, v3ShowPos.y - 350f, 0.0f);
		
		TweenPosition localTweenPosition2 = this.AddTweenPosition(this.DoctorBG,
			(bRight) ? v3HidePos : v3ShowPos,
			(bRight) ? v3ShowPos : v3HidePos, fMovingTime, fDelay);
		
		this.AddTweenAlpha(this.DoctorBG,
		                   (bRight) ? 0.0f : 1.0f,
		                   (bRight) ? 1.0f : 0.0f, fMovingTime, fDelay);
		
		localTweenPosition2.eventReceiver = base.gameObject;
		localTweenPosition2.callWhenFinished = ((bRight) ? "EndMovingRootUIForShow" : "EndMovingRootUIForHide");
		if (bRight)
		{
			SetInitUIData();
		}
		else
		{
			// Hiding first sends any plasma still pending for the current target.
			SendPlasmaFusionUpgradeMessage(m_bDoctor, m_nFusionId, m_nFusionPlasmaData);
			doctorListController.RemoveLevelUpEffect();
		}
	}

	public void EndMovingRootUIForShow()
	{
		// Waits ConstShowingTime, then ShowForInvoke loads data and shows the list.
		this.Invoke(CONST_INVOKE_SHOWING, ConstShowingTime);
	}
	
	private void ShowForInvoke()
	{
		SetPlasmaData();
		UpdateDoctorListForInvoke();
		ScrollViewBorder.SetActive(true);
	}
	
	public void UpdateDoctorListForInvoke()
	{
		Player res_data = Network.Instance.GetMyInfo();
		doctorListController.gameObject.SetActive(true);
		// Hands the list the player's fusion and doctor ids and exps plus the focus index saved by
		// ShowRootUI.
		doctorListController.UpdateForInvoke(res_data.fusion_id, res_data.fusion_exp,
		                                     res_data.doctor_ids, res_data.doctor_exps, m_nFocusIndex);
	}
	
	public void EndMovingRootUIForHide()
	{
		// After the hide tween, the panel goes inactive and PlasmaFusion gets EnableTouch(false).
		gameObject.SetActive(false);
		PlasmaFusion localPlasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
		if (null != localPlasmaFusion)
		{
			localPlasmaFusion.EnableTouch(false);
		}
	}
	
	public TweenPosition AddTweenPosition(GameObject inTarget, Vector3 inFrom,
	                                      Vector3 inTo, float inDeltime, float inDelay)
	{
		// Reuses an existing tween component, so repeated shows and hides do not stack components.
		TweenPosition localTweenPosition = inTarget.GetComponent<TweenPosition>();
		if (null == localTweenPosition)
		{
			localTweenPosition = inTarget.AddComponent<TweenPosition>();
		}
		
		// Setting position to the start point puts the object there during the delay; Reset then
		// Play restarts from the beginning.
		localTweenPosition.position = inFrom;
		localTweenPosition.from = inFrom;
		localTweenPosition.to = inTo;
		localTweenPosition.duration = inDeltime;
		localTweenPosition.delay = inDelay;
		localTweenPosition.Reset();
		localTweenPosition.Play();
		return localTweenPosition;
	}
	
	public void AddTweenAlpha(GameObject inTarget, float inFrom, float inTo, float inDeltime, float inDelay)
	{
		UI_TweenAlpha localTweenAlpha = inTarget.GetComponent<UI_TweenAlpha>();
		if (null == localTweenAlpha)
		{
			localTweenAlpha = inTarget.AddComponent<UI_TweenAlpha>();
		}
		
		localTweenAlpha.from = inFrom;
		localTweenAlpha.to = inTo;
		localTweenAlpha.duration = inDeltime;
		localTweenAlpha.startDelay = inDelay;
		localTweenAlpha.Restart(true, true);
	}
	
	/// <summary>
	/// Looks up m_nFusionId as a Plasma_Doctor, so it is meant for doctor targets. It returns true
	/// only when that doctor has a next level and its P_Level is at most the player's fusion
	/// P_Level. Example: next doctor P_Level 5, fusion P_Level 3 gives false with limitLevel 5.
	/// limitLevel stays -1 when a lookup fails or NextID is 0.
	/// </summary>
	public bool GetPlasmaLvAndLimitLvFromNextPlasmaData(out int limitLevel)
	{
		limitLevel = -1;
		GameDB.Plasma_Fusion fusionDoctorData;
		if (AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().fusion_id, out fusionDoctorData))
		{
			GameDB.Plasma_Doctor currentDoctorData;
			if (AbstractSingleton<GameDB>.Instance.GetData(m_nFusionId, out currentDoctorData) &&
			   currentDoctorData.NextID != 0)
			{
				GameDB.Plasma_Doctor nextLvDoctorData;
				if (AbstractSingleton<GameDB>.Instance.GetData(currentDoctorData.NextID, out nextLvDoctorData))
				{
					limitLevel = nextLvDoctorData.P_Level;
					return (nextLvDoctorData.P_Level <= fusionDoctorData.P_Level);
				}
			}
		}
		return false;
	}
	
	public void MouseDownInjectionButton(GameObject sender)
	{
		// Set before any check, so prev/next stay blocked until mouse up even when injection is
		// refused.
		m_bIsButtonPressed = true;
		
		if (m_bDoctor)
		{
			int limitLevel;
			if (!GetPlasmaLvAndLimitLvFromNextPlasmaData(out limitLevel))
			{
				// A limit of -1 means no next level, so the refusal is silent; otherwise the
				// message names the fusion level needed.
				if (limitLevel > -1)
				{
					AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
						string.Format(GameDB.GetLocalizedString("fusion_uppgrade_mess8"),
						              limitLevel),true);
				}
				return ;
			}
		}
		if (Network.Instance.GetMyInfo().doctor_ids == null || Network.Instance.GetMyInfo().doctor_ids.Length == 0)
		{
			return;
		}
		if (Network.Instance.GetMyInfo().PEB == 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("MouseDownInjectionButton-(m_currentPlasma == 0)");
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("fusion_uppgrade_mess3"));
			return;
		}
		// Server-side permission comes first; then m_bInjectionPlasma (false at max level) decides
		// between starting and the mess1 notice.
		if (Network.Instance.CanUpgradeFusion())
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("MouseDownInjectionButton-(Network.Instance.CanUpgradeFusion())");
			if (m_bInjectionPlasma)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("MouseDownInjectionButton-m_bInjectionPlasma");
				m_bIsCoolTimePressing = true;
				
				if (AbstractSingleton<Preference>.Instance.IsEffectSoundOn)
				{
					m_PlasmaSoundObject.PlayOneShot(m_PlasmaSoundClip);
				}
				
				// Started by name so StopCoroutine(string) can stop it; the argument holds the
				// current and target amounts at press time.
				Coroutine injectPlasmaRoutine = StartCoroutine(
					CONST_INJECTION_PLASMA, new PlasmaUpgradeUIControl.InjectArgu(m_currentPlasma, m_nextPlasma));
			}
			else
			{
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
					GameDB.GetLocalizedString("fusion_uppgrade_mess1"));
			}
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				GameDB.GetLocalizedString("fusion_uppgrade_mess7"));
		}
	}
	
	public void MouseUpInjectionButton(GameObject sender)
	{
		m_bIsButtonPressed = false;
		StopInjectionPlasma(true);
	}
	
	private void StopInjectionPlasma(bool bStopCoroutine = true)
	{
		// The sound stops only when effect sound is on, the same condition under which it started.
		m_bIsCoolTimePressing = false;
		
		if (AbstractSingleton<Preference>.Instance.IsEffectSoundOn)
		{
			m_PlasmaSoundObject.Stop();
		}
		if (bStopCoroutine)
		{
			StopCoroutine(CONST_INJECTION_PLASMA);
		}
	}
	
	private IEnumerator InjectionPlasma(PlasmaUpgradeUIControl.InjectArgu argu)
	{
		int currentPlasma = argu.currentPlasma;
		int nextLvPlasma = argu.nextLvPlasma;
		CommonUITopBar commonUITopBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
		// Rate per second that fills the whole requirement in 0.87 s: a need of 870 gives 1000 per
		// second.
		float cooltimeTurnoff = nextLvPlasma / ConstIncreaseTime;
		float lastUpdateTime = AbstractSingleton<MainManager>.Instance.GetTime();
		AbstractSingleton<Logger>.Instance.DE_LOG("cooltimes(" + m_myPlasma + "):" + currentPlasma + "=" + nextLvPlasma +
		                             ", " + cooltimeTurnoff);
		while (0 < m_myPlasma && m_bIsCoolTimePressing)
		{
			float now = AbstractSingleton<MainManager>.Instance.GetTime();
			float delta = now - lastUpdateTime;
			lastUpdateTime = now;
			int remainPlasma = nextLvPlasma - currentPlasma;
			// Each step is capped by elapsed time times rate, by what the level still needs and by
			// the player's plasma. Example: delta 0.13 s, rate 1000, remain 500, plasma 200 gives
			// min(200, min(130, 500)) = 130.
			int increaseable = Mathf.Min(m_myPlasma, Mathf.Min(Mathf.CeilToInt(delta * cooltimeTurnoff), remainPlasma));
			
			// This step would finish the level, so the upgrade gate is checked: the fusion-level
			// limit for doctors, or the next fusion's Req_Level against the player's level.
			if (remainPlasma - increaseable <= 0)
			{
				bool correctLv2Upgrade = false;
				if (m_bDoctor)
				{
					int limitLevel;
					if (GetPlasmaLvAndLimitLvFromNextPlasmaData(out limitLevel))
					{
						correctLv2Upgrade = true;
					}
					else
					{
						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
							string.Format(GameDB.GetLocalizedString("fusion_uppgrade_mess8"),
							              limitLevel),true);
					}
				}
				else
				{
					GameDB.Plasma_Fusion curFusionData;
					if (AbstractSingleton<GameDB>.Instance.GetData(m_nFusionId, out curFusionData) &&
					    curFusionData.NextID != 0)
					{
						GameDB.Plasma_Fusion nextFusionData;
						if (AbstractSingleton<GameDB>.Instance.GetData(curFusionData.NextID, out nextFusionData))
						{
							if (nextFusionData.Req_Level <= Network.Instance.GetMyInfo().level)
							{
								correctLv2Upgrade = true;
							}
							else
							{
								AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
									string.Format(GameDB.GetLocalizedString("fusion_uppgrade_mess10"),
									              nextFusionData.Req_Level),true);
							}
						}
					}
				}
				if (!correctLv2Upgrade)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("InjectionPlasma-m_bDoctor:" + m_bDoctor + ", " + m_nFusionId);
					
					// If the level may not be completed, the gauge is held one short of the
					// target. Remain 50 injects 49; once remain is 1 or less the loop ends.
					if (remainPlasma <= 1)
					{
						break;
					}
					increaseable = remainPlasma - 1;
				}
			}
			currentPlasma = currentPlasma + increaseable;
			remainPlasma = remainPlasma - increaseable;
			m_myPlasma -= increaseable;
			// Updates the list's exp, the top bar plasma and the pending send amount before
			// redrawing the gauge.
			doctorListController.UpdateDoctorExp(m_bDoctor, m_nFusionId, currentPlasma);
			commonUITopBar.SetPlasma(m_myPlasma);
			m_nFusionPlasmaData += increaseable;
			
			SetInjectionPlasmaData(nextLvPlasma, currentPlasma, true);
			if (remainPlasma <= 0)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("InjectionPlasma-currentPlasma:" + m_bDoctor +
				                             ", " + m_nFusionId);
				// On reaching the target the pending plasma is sent at once and the loop ends.
				SendPlasmaFusionUpgradeMessage(m_bDoctor, m_nFusionId, m_nFusionPlasmaData);
				break;
			}
			// Waits 0.13 s between steps; because the step size comes from measured time, a slow
			// frame injects more rather than less.
			yield return new WaitForSeconds(ConstSlidingTime);
		}
		StopInjectionPlasma();
	}
	
	public void SendPlasmaFusionUpgradeMessage(bool isDoctor = true, int fusionDoctorData = 0, int fusionDoctorID = 0)
	{
		// Zero arguments fall back to the stored fields. The send check itself reads m_nFusionId
		// and m_nFusionPlasmaData, not the arguments.
		if (fusionDoctorID == 0)
		{
			fusionDoctorID = m_nFusionPlasmaData;
		}
		if(fusionDoctorData == 0)
		{
			fusionDoctorData = m_nFusionId;
		}
		
		if (m_nFusionId != 0 && m_nFusionPlasmaData > 0)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("SendPlasmaFusionUpgradeMessage-m_bDoctor:" + m_bDoctor +
			                             ", " + m_nFusionId + ", " + m_nFusionPlasmaData);
			
			if (AbstractSingleton<MainManager>.Instance.clientOnly)
			{
				// With MainManager.clientOnly set, a local result is produced through
				// TestFusionUpgradeResult instead of a network request.
				base.Invoke("TestFusionUpgradeResult", ConstShowingTime);
			}
			else
			{
				m_bDragging = true;
				CallbackHandler callback = new CallbackHandler(
					base.gameObject, "NetworkFusionUpgradeResult", false);
				Network.Instance.SendPlasmaFusionUpgrade(
					(byte)((isDoctor) ? FusionUpgradeType.DOCTOR : FusionUpgradeType.FUSION),
					(short)fusionDoctorData, fusionDoctorID, callback);
			}
		}
		// Reset whether or not a request went out, so the same plasma is not sent twice.
		m_nFusionPlasmaData = 0;
	}
	
	private void TestFusionUpgradeResult()
	{
		m_bDragging = false;
		int type = (int)Command.NET_ERROR.SUCCESS;
		int remainPeb = 0;
		byte isDoctor = (byte)((m_bDoctor) ? FusionUpgradeType.DOCTOR : FusionUpgradeType.FUSION);
		
		// Builds a success result that keeps the same id, reports 0 remaining PEB and uses the
		// command's COOLDOWN_REMAIN.
		NetworkFusionUpgradeResult(new PlasmaFusionUpgradeCommand.PlasmaFusionUpgradeResult(
			type, remainPeb, isDoctor,
			(short)m_nFusionId, PlasmaFusionUpgradeCommand.COOLDOWN_REMAIN, (short)m_nFusionId, 0));
	}
	
	private void NetworkFusionUpgradeResult(System.Object data)
	{
		m_bDragging = false;
		PlasmaFusionUpgradeCommand.PlasmaFusionUpgradeResult result_data =
			(PlasmaFusionUpgradeCommand.PlasmaFusionUpgradeResult)data;
		if (result_data.result == (int)Command.NET_ERROR.SUCCESS)
		{
			SetPlasmaLevelUp();
			
			// Only doctor results update PlasmaFusion's doctor id and cooldown.
			if (result_data.isDoctor)
			{
				AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance().SetDoctorId(
					result_data.doctorID, result_data.newDoctorID, result_data.cooltime);
			}
			
			// The new id and exp apply only if the reply is for the target still selected;
			// otherwise focus has moved and the reply is just logged.
			if (m_bDoctor == result_data.isDoctor && m_nFusionId == result_data.doctorID)
			{
				m_nFusionId = result_data.newDoctorID;		//변경된 아이디
				m_currentPlasma = result_data.exp;
				doctorListController.SetDoctorIdAndExp(m_bDoctor,
				                                       m_nFusionId, m_currentPlasma);
			}
			else
			{
				AbstractSingleton<Logger>.Instance.LOG_WARNING("NetworkResult-removed by focus changing" + result_data.result);
			}
		}
		else if (result_data.result == (int)Command.NET_ERROR.EFFUSION_DOCTOR_SUCCESS)
		{
			doctorListController.SetDoctorExp(
				result_data.isDoctor, result_data.doctorID, result_data.exp, result_data.newDoctorID);
			if (m_bDoctor == result_data.isDoctor && m_nFusionId == result_data.doctorID)
			{
				m_currentPlasma = result_data.exp;
			}
		}
		AbstractSingleton<Logger>.Instance.DE_LOG("PlasmaUpgradeUIControl::NetworkFusionUpgradeResult:" + result_data.result);
	}
	
	public void SetPlasmaData()
	{
		// Resyncs from the player info, replacing any local decrements made during injection.
		m_myPlasma = Network.Instance.GetMyInfo().PEB;
		AbstractSingleton<Logger>.Instance.DE_LOG("SetPlasmaData:m_CurrentPlasma:" + m_myPlasma);
	}
	
	public void UpdateFusionValueForInvoke(bool isDoctor, int fusionDoctorData,
	                                       int fusionDoctorID)
	{
		// Flushes plasma pending for the old target with the old fields before they are
		// overwritten.
		SendPlasmaFusionUpgradeMessage(m_bDoctor, m_nFusionId, m_nFusionPlasmaData);
		
		m_bDoctor = isDoctor;
		// Must be set before GetPlasmaLvAndLimitLvFromNextPlasmaData, which reads m_nFusionId.
		m_nFusionId = fusionDoctorData;
		
		m_nFusionPlasmaData = 0;
		AbstractSingleton<Logger>.Instance.DE_LOG("UpdateFusionValueForInvoke-isDoctor:" +  m_bDoctor + 
		                             ", " + m_nFusionId);
		
		if (isDoctor)
		{
			int limitNum = -1;
			string authorLv = string.Empty;
			if (!GetPlasmaLvAndLimitLvFromNextPlasmaData(out limitNum) && limitNum > 0)
			{
				authorLv = CONSTANTS.PHRASE_LV + limitNum.ToString();
			}
			else
			{
				authorLv = limitNum.ToString();
			}
			// The guide stays empty when limitNum is -1 or 0, meaning no next-level data was
			// found.
			SetUpgradeDesc((limitNum <= 0) ? string.Empty : authorLv);
			GameDB.Plasma_Doctor doctorData;
			if (AbstractSingleton<GameDB>.Instance.GetData(fusionDoctorData, out doctorData))
			{
				// At max level a localized text replaces the "Lv. x/y" form.
				if (doctorData.MaxLevel == doctorData.D_Level)
				{
					DoctorLvLabel.text = GameDB.GetLocalizedString("system_msg_63");
				}
				else
				{
					DoctorLvLabel.text = string.Format("Lv. {0}/{1}", doctorData.D_Level,
					                                   doctorData.MaxLevel);
				}
				DoctorNameLabel.text = doctorData.GetDisplayNameText();
				// Injection is allowed only below MaxLevel; fusionDoctorID is passed as the
				// current plasma amount.
				SetInjectionPlasmaData(doctorData.Req_PEB, fusionDoctorID, doctorData.D_Level < doctorData.MaxLevel);
				string nameTitle = string.Empty;
				// Positions 1, 2, 3 and 5 get titles; any other value leaves nameTitle empty,
				// which hides the label.
				switch(doctorData.Position)
				{
				case 1:
					{
						nameTitle = GameDB.GetLocalizedString("fusion_uppgrade_mess4");
					}
					break;
				case 2:
					{
						nameTitle = GameDB.GetLocalizedString("fusion_uppgrade_mess5");
					}
					break;
				case 3:
					{
						nameTitle = GameDB.GetLocalizedString("fusion_uppgrade_mess6");
					}
					break;
				case 5:
					{
						nameTitle = GameDB.GetLocalizedString("fusion_uppgrade_mess11");
					}
					break;
				}
				
				SetDoctorPosition(nameTitle);
			}
		}
		else
		{
			GameDB.Plasma_Fusion fusionData;
			if (AbstractSingleton<GameDB>.Instance.GetData(fusionDoctorData, out fusionData))
			{
				if (fusionData.MaxLevel == fusionData.P_Level)
				{
					DoctorLvLabel.text = GameDB.GetLocalizedString("system_msg_63");
				}
				else
				{
					DoctorLvLabel.text = "Lv. " + fusionData.P_Level;
				}
				DoctorNameLabel.text = GameDB.GetLocalizedString("plasma_fusion_name");
				// Fusion targets use P_Level against MaxLevel and a fixed localized name.
				SetInjectionPlasmaData(fusionData.Req_PEB, fusionDoctorID, fusionData.P_Level < fusionData.MaxLevel);
			}
		}
	}
	
	public void TouchPrevButton()
	{
		// Ignored while a request is pending, the injection button is held or the list is
		// changing.
		if (m_bDragging || m_bIsButtonPressed || doctorListController.IsChanging)
		{
			return;
		}
		if (Network.Instance.CanUpgradeFusion())
		{
			doctorListController.ShowPrevDoctor();
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				GameDB.GetLocalizedString("fusion_uppgrade_mess7"));
		}
	}
	
	public void TouchNextButton()
	{
		if (m_bDragging || m_bIsButtonPressed || doctorListController.IsChanging)
		{
			return;
		}
		if (Network.Instance.CanUpgradeFusion())
		{
			doctorListController.ShowNextDoctor();
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(
				GameDB.GetLocalizedString("fusion_uppgrade_mess7"));
		}
	}
	
	public void SetPlasmaLevelUp()
	{
		doctorListController.PlayLevelUpEffect();
	}
	
	public bool IsShown()
	{
		return gameObject.activeInHierarchy;
	}
	
	public void SetDoctorPosition(string position)
	{
		if (string.IsNullOrEmpty(position))
		{
			PlasmaLabel.transform.localPosition = InGameUIControl.UI_HIDE_POS;
			return;
		}
		// The label's background is sized to the printed text plus 50: text 120 wide gives 170.
		PlasmaLabel.transform.localPosition = new Vector3(-300.0f, 0.0f, 0.0f);
		PlasmaLabel.text = position;
		UISprite LabelBack = PlasmaLabel.transform.FindChild("BackGround").GetComponent<UISprite>();
		LabelBack.width = (int)PlasmaLabel.printedSize.x + 50;
	}
	
	public override bool BackKeyFunction()
	{
		// When CheckDontExecFunction returns true, the back key is consumed and the base handling
		// is skipped.
		if (CheckDontExecFunction())
		{
			return true;
		}
		return base.BackKeyFunction();
	}
	#endregion
	#region no Called Function
	void Update()
	{
	
	}
	#endregion
	
	/// <summary>
	/// Holds both amounts in one object because StartCoroutine by name passes a single argument.
	/// </summary>
	private sealed class InjectArgu
	{
		public int currentPlasma;
		public int nextLvPlasma;
		
		public InjectArgu(int currentPlasma, int nextLvPlasma)
		{
			this.currentPlasma = currentPlasma;
			this.nextLvPlasma = nextLvPlasma;
		}
	}
}
