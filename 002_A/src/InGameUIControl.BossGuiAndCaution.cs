/*
 * Runs several parts of the in-game HUD: a boss health panel, keyboard shortcuts, flying currency
 * effects, a caution banner and a timer display. The boss panel slides in and out with a position
 * tween, and its fill is set to a clamped HP ratio one frame after each update. While the main UI
 * is visible and the stage has play time left, each frame maps keys to attack or skill buttons.
 * Currency effects build one GUI holder per target, play the character's effect, and apply the
 * count to the stage after a delay. coinFlyCount keeps goldCamera active until the last effect
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	/// <summary>
	/// Tween callback that restores the tweened object by calling SetScalingEffect with fixed
	/// arguments, 0.8f among them.
	/// </summary>
	public void ScalingEffectRestore(UITweener sender)
	{
		SetScalingEffect(sender.gameObject, false, true, 0.8f, false);
	}

	public void SetBossGUI(float hpratio, AbstractLogic boss, string name, int eleType = 0)
	{
		// Updates for any boss other than the one last passed to ShowBossHPGUI are ignored, so
		// that call must register the boss first.
		if (shownBoss != boss)
		{
			return;
		}
		// Child lookups run only while a field is null; later calls reuse the cached references.
		if (null == bossOverlapSprite)
		{
			bossOverlapSprite = bossGUI.transform.FindChild("GUIBoss_Overlap").GetComponent<UISprite>();
		}
		if (null == bossHpSprite)
		{
			bossHpSprite = bossGUI.transform.FindChild("GUIBoss_hp").GetComponent<UISprite>();
		}
		if (null == bossTimeBarSprite)
		{
			bossTimeBarSprite = bossGUI.transform.FindChild("TimeBar").GetComponent<UISprite>();
		}
		if (null == bossNameLabel)
		{
			bossNameLabel = bossGUI.transform.FindChild("GUIBoss_Name").GetComponent<UILabel>();
		}
		if (null == bossGUITweenRotation)
		{
			bossGUITweenRotation = bossGUI.GetComponent<TweenRotation>();
		}

		if (null == bossStarPreviewSprite)
		{
			bossStarPreviewSprite = bossGUI.transform.FindChild("GUIBossStarPreview").GetComponent<UISprite>();
		}

		// Clamped to 0..1, so 1.3 becomes 1 and -0.2 becomes 0.
		bossHpRatio = Mathf.Min(1.0f, Mathf.Max(0.0f, hpratio));

		bossNameLabel.text = name;

		// Enabling and resetting the rotation tween replays it from its start on every HP update.
		bossGUITweenRotation.enabled = true;
		bossGUITweenRotation.Reset();
		if ( null != bossStarPreviewSprite)
		{
			bossStarPreviewSprite.spriteName = DamageEffect.GetElementSprite( eleType );
		}

		// Stopping by name first leaves at most one pending fill update, and that coroutine reads
		// bossHpRatio only when it resumes, so the latest ratio wins.
		StopCoroutine("SetBossHPRatio");
		Coroutine crt = StartCoroutine("SetBossHPRatio");
	}

	IEnumerator SetBossHPRatio()
	{
		// The fill is applied one frame later, using whatever bossHpRatio holds at that moment.
		yield return null;

		bossHpSprite.fillAmount = bossHpRatio;
		yield return null;
	}

	public void ShowBossHPGUI(bool isOn, AbstractLogic boss)
	{
		// A call that repeats the current state returns early, so shownBoss changes only when the
		// shown state flips.
		if (isBossHPGUIShown == isOn)
		{
			return;
		}
		isBossHPGUIShown = isOn;
		shownBoss = boss;
		TweenPosition tweenPos = bossGUI.GetComponent<TweenPosition>();

		// add tweenPosition when null.
		if (null == tweenPos)
		{
			tweenPos = bossGUI.AddComponent<TweenPosition>();
		}

		// The hidden position's y depends on the star preview: 8 when it can be shown, -8
		// otherwise.
		bool previewState = currentStage.CanShowStarPreivew();

		Vector3 offPos = new Vector3( 1093f, previewState ? 8f : -8f, 0f );
		Vector3 onPos = new Vector3( 0f, 3.5f, 0f );

		// Reset comes before setting from and to; showing tweens from offPos to onPos and hiding
		// does the reverse, each in 0.3 seconds.
		tweenPos.Reset();
		tweenPos.from = isOn ? offPos : onPos;
		tweenPos.to = isOn ? onPos : offPos;
		tweenPos.duration = 0.3f;
		tweenPos.Play();
	}

	/******** 										*********/
	/********	              Methods               *********/
	/******** 										*********/

	void KeyAction(KeyCode key, ActionIndex index)
	{
		// key down control
		if (Input.GetKeyDown(key))
		{
			// Only keys that SkillManager manages are sent on; action indices go to OnSkill and
			// the rest to OnAttack.
			if (SkillManager.IsManagingKey(index))
			{
				if (ActionObject.IsAction(index))
				{
					OnSkill(new ButtonData(true, index));
				}
				else
				{
					OnAttack(new ButtonData(true, index));
				}
				// After a handled press, the key-up check is skipped for the rest of this frame.
				return;
			}
		}

		// key up control for compatible with some skill
		if (Input.GetKeyUp(key))
		{
			// A release sends ButtonData with false, for skills that react when the key is let go.
			if (SkillManager.IsManagingKey(index))
			{
				if (ActionObject.IsAction(index))
				{
					OnSkill(new ButtonData(false, index));
				}
				else
				{
					OnAttack(new ButtonData(false, index));
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// check main ui control is active (it means, stage is ready to play)
		if (null != mainUIControl)
		{
			// Keys act only if the main UI is active, sits more than 2 units away from UI_HIDE_POS
			// (a squared distance above 4), and the stage has positive play time.
			if (mainUIControl.activeInHierarchy)
			{
				// check the UI is not hided
				if (Vector3.SqrMagnitude(mainUIControl.transform.localPosition - UI_HIDE_POS) > 4)
				{
					// check the UI control will be disabled
					if (null != currentStage)
					{
						if (currentStage.GetPlayTime() > 0)
						{
							KeyAction(KeyCode.K, ActionIndex.ACTION_1);		// attack 0
							KeyAction(KeyCode.L, ActionIndex.ACTION_2);		// attack 1
							KeyAction(KeyCode.I, ActionIndex.ACTION_3);		// attack 2
							KeyAction(KeyCode.J, ActionIndex.ACTION_4);		// attack 3

							KeyAction(KeyCode.Q, ActionIndex.ACTION_5);		// skill 0
							KeyAction(KeyCode.W, ActionIndex.ACTION_6);		// skill 1
							KeyAction(KeyCode.E, ActionIndex.ACTION_7);		// skill 2

							KeyAction(KeyCode.A, ActionIndex.ACTION_8);		// hitback 0
							KeyAction(KeyCode.S, ActionIndex.ACTION_9);		// hitback 1

							KeyAction(KeyCode.UpArrow, ActionIndex.UP_15);	// up 15
						}
					}
				}
			}
		}
	}

	void SetScale(ScaleAnimTarget target, int currency)
	{
		if (ScaleAnimTarget.GOLD == target)
		{
			// GOLD amounts go to SetEscapeZombieCount and COIN_BLUE amounts to SetKillZombieCount,
			// each with its own sound; any other target does nothing.
			currentStage.SetEscapeZombieCount(currency);
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD, 0.2f, 0.5f);
		}
		else if (ScaleAnimTarget.COIN_BLUE == target)
		{
			currentStage.SetKillZombieCount(currency);
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_PEB, 0.2f, 0.5f);
		}
	}

	void CreateScaleTarget(ScaleAnimTarget scaleTarget)
	{
		string prefabName = null;
		if (ScaleAnimTarget.GOLD == scaleTarget)
		{
			prefabName = CONSTANTS.PREFAB_COIN_GUI;
		}
		else if (ScaleAnimTarget.COIN_BLUE == scaleTarget)
		{
			prefabName = CONSTANTS.PREFAB_PEB_GUI;
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("target invalid." + scaleTarget);
			return;
		}

		// The prefab is placed under a new parent scaled by 50 and starts inactive.
		GameObject scaleObject = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(prefabName, typeof(GameObject), true)) as GameObject;

		GameObject topGUIControl = new GameObject();
		topGUIControl.transform.rotation = Quaternion.identity;
		topGUIControl.transform.localScale = new Vector3(50f, 50f, 50f);
		scaleObject.transform.parent = topGUIControl.transform;
		scaleObject.transform.localPosition = Vector3.zero;
		scaleObject.SetActive(false);
		// StartEffectFly later plays the fly effect through this ActionObject on the parent.
		ActionObject icon = topGUIControl.AddComponent<ActionObject>();

		// Stored per target, so each target's holder is built only once.
		scaleAnimObjects[scaleTarget] = new ScaleAnimObject(topGUIControl, scaleObject);

	}

	public void StartEffectFly(ScaleAnimTarget target, Vector3 pos, int currency, bool displayImmediately = false, bool isBonus = false, bool showFlyEffect = true)
	{
		string actionIndex = null;
		if (ScaleAnimTarget.GOLD == target)
		{
			actionIndex = "K";
		}
		else if (ScaleAnimTarget.COIN_BLUE == target)
		{
			actionIndex = "K";
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("target invalid." + target);
			return;
		}



		if (false == scaleAnimObjects.ContainsKey(target))
		{
			CreateScaleTarget(target);
		}

		ScaleAnimObject obj = scaleAnimObjects[target];

		Transform worldPointTransform = null;
		if (ScaleAnimTarget.GOLD == target)
		{
			worldPointTransform = gainGoldTransform;
		}
		else if (ScaleAnimTarget.COIN_BLUE == target)
		{
			worldPointTransform = gainPEBTransform;
		}
		// The holder is placed at the target's gain transform plus coinFlyOffset.
		obj.topGUI.transform.position = worldPointTransform.position + coinFlyOffset;

		if (ScaleAnimTarget.COIN_BLUE == target)
		{
			// Blue coins notify the player at once, before any effect plays or the count is
			// applied.
			AbstractLogic player = currentStage.GetMyPlayer();
			player.OnBlueCoinGain(currency, isBonus, pos);
		}

		if (showFlyEffect)
		{
			// load resource
			GameDB.SCharacterResourceData resourceData;
			// The effect is the selected character's skill entry keyed by actionIndex. If that
			// data or entry is missing, or showFlyEffect is false, control falls through to
			// SetScale at once.
			if (AbstractSingleton<GameDB>.Instance.GetData(CacheInformation.SelectedCharacTempName, out resourceData))
			{
				GameDB.SAttackResource coinEffect;
				if (resourceData.skills.TryGetValue(actionIndex, out coinEffect))
				{
					goldCamera.SetActive(true);
					// Each started effect raises coinFlyCount. ShowGUIEffectBody lowers it and
					// turns goldCamera off when it reaches zero.
					coinFlyCount++;

					// set object value for OnSpawnEvent event
					coinEffect.tempWorldPosition = WorldPositionToLayerPosition(pos);

					ActionObject spawn = obj.topGUI.GetComponent<ActionObject>();
					if (null != spawn)
					{
						spawn.ShowSkillEffectBody(ref coinEffect, GameDB.ActionDurationType.ATTACK, 1.0f, obj.topGUI);
					}

					// grant gold after duration
					Coroutine crt = StartCoroutine(ShowGUIEffectBody(target, (float)coinEffect.hitFrame, currency, displayImmediately));

					return;
				}
			}
		}
		// no effect found, directly add coins
		{
			SetScale(target, currency);
		}
	}

	IEnumerator ShowGUIEffectBody(ScaleAnimTarget target, float duration, int currency, bool displayImmediately = false)
	{
		// hitFrame is scaled by 0.0166, so a hitFrame of 30 waits about 0.5 seconds.
		yield return new WaitForSeconds(duration * 0.0166f);

		if (false == displayImmediately)
		{
			// Without displayImmediately, the scale animation starts, the count is applied 0.2
			// seconds later, and a further 0.3 seconds pass before this effect counts as finished.
			ScaleStart(null, target);
			yield return new WaitForSeconds(0.5f * 0.4f);
			SetScale(target, currency);
			yield return new WaitForSeconds(0.5f * 0.6f);
		}
		else
		{
			SetScale(target, currency);
		}

		coinFlyCount--;
		if (0 == coinFlyCount)
		{
			goldCamera.SetActive(false);
		}
	}

	// Coin gain position for UI effect
	public Vector3 WorldPositionToLayerPosition(Vector3 worldPosition)
	{
		Camera losscam = mainCameraObj.GetComponent<Camera>();

		// convert losscam WorldPosition -> World
		Vector3 vpPosition = losscam.WorldToViewportPoint(worldPosition);
		// The main camera's viewport point gets z set to 1, so goldCamera turns it into a point
		// one unit in front of itself.
		vpPosition.z = 1.0f;

		Camera goldcam = goldCamera.GetComponent<Camera>();
		Vector3 clippedPos = goldcam.ViewportToWorldPoint(vpPosition);

		return clippedPos;
	}

	void CreateCautionUI()
	{
		if (null == cautionUI)
		{
			// Built only once, then parked at UI_HIDE_POS with its alpha tween disabled until
			// OnStartCaution runs.
			cautionUI = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_CAUTION_UI, typeof(GameObject), true), Vector3.zero, Quaternion.identity) as GameObject;

			if (null != cautionUI)
			{
				cautionUI.transform.parent = c4db7839ff020aa8647a02b493759dc2e.transform;
				cautionUI.transform.localScale = Vector3.one;
				cautionUI.transform.position = UI_HIDE_POS;

				TweenAlpha alpha = cautionUI.GetComponentInChildren<TweenAlpha>();
				if (null != alpha)
				{
					alpha.enabled = false;
				}
			}
		}
	}

	// exposing public method for controller
	public void OnStartCaution(float time, string warningMessage)
	{
		if (null != cautionUI)
		{
			// Moves the banner into view, fades alpha from 0 to 1 after a 0.2 second delay, and
			// schedules HideCautionUI after time seconds.
			cautionUI.transform.localPosition = new Vector3(1030f, 750f, 0f);
			TweenAlpha alpha = cautionUI.GetComponentInChildren<TweenAlpha>();
			alpha.enabled = true;
			alpha.Reset();
			alpha.alpha = 0.0f;
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.delay = 0.2f;
			alpha.Play();
			cautionUI.GetComponentInChildren<UILabel>().text = warningMessage.ToString();
			Invoke("HideCautionUI", time);
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("ready caution ui is null");
		}
	}

	public void HideCautionUI()
	{
		// Hiding only moves the banner back to UI_HIDE_POS; the object stays in the scene for
		// reuse.
		cautionUI.transform.position = UI_HIDE_POS;
	}

	public void SetTimerGUIState(bool state)
	{
		// The timer HUD is built on the first call and placed at y -440.5; later calls only switch
		// it on or off.
		if (null == timerUIControl)
		{
			GameObject timerHUD = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_TIMER_UI, typeof(GameObject), true), Vector3.zero, Quaternion.identity) as GameObject;
			timerHUD.transform.parent = c4db7839ff020aa8647a02b493759dc2e.transform;
			timerHUD.transform.localScale = Vector3.one;
			timerHUD.transform.localPosition = new Vector3(0f, -440.5f, 0f);

			timerUIControl = timerHUD.GetComponent<InGameTimerUIControl>();
		}

		timerUIControl.gameObject.SetActive(state);
	}
}
