/*
 * Builds the in-game HUD's opening sequence and supplies the tween helpers it relies on.
 * InitStageTitle fills and fades in the stage title panel for ordinary stages, then starts the
 * mission prop popup and calls PlayUIFirstShowAnimation. That method slides and fades each HUD
 * element in turn, adding a little to a running delay so the elements arrive one after another.
 * All of this branches on the shared currentStage. After the start delay, a timed Invoke resets
 * the touch pad to its hidden, fully opaque state unless the pad is already active.
 */
using UnityEngine;
using System;

/// <summary>
/// In game UI manager.
/// </summary>
public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	// Public methods...	
	/// <summary>
	/// Inits the in-game user interface's stage title panel (the end of Init).
	/// </summary>
	public void InitStageTitle()
	{
		// Only ordinary stages get the title panel: battle, tutorial and out-game battle stages
		// skip it, along with its fade-in.
		if (!currentStage.IsBattleStage() && !currentStage.IsTutorialStage() && !currentStage.IsOutGameBattle()) {
			stageTitlePanel.localPosition = Vector3.zero;
			
			int stageType = currentStage.GetMainMissionType();
			// dbid is used only in the log line below. It is the map id reduced modulo
			// StageHelper.MULTIPLE_GROUND.
			int dbid = currentStage.mapID % StageHelper.MULTIPLE_GROUND;
			AbstractSingleton<Logger>.Instance.DE_LOG( "mainMissionType: " + stageType +
															  ", stageID:" + dbid );
			
			string[] tbl_mission = AbstractSingleton<GameDB>.Instance.GetMissionData( currentStage.mapID );
			
			// Indices 3 and 5 are read below, so the row needs at least six entries for the
			// description and condition lines to work.
			if( null != tbl_mission && tbl_mission.Length >= 6 ) {
				stageTitlePanel.FindChild( "Text_title" ).GetComponent<UILabel>().text = tbl_mission[2];
				stageTitlePanel.FindChild( "Text_Description" ).GetComponent<UILabel>().text = tbl_mission[3];
				
				string condition_format = null;
				if ( currentStage.IsBattleStage() ) {
					condition_format = StageHelper.CONDITION_COUNT_16;
				} else {
					condition_format = StageHelper.CONDITION_COUNT_24;
				}
				// If the entry at index 5 does not parse as an integer, TryParse leaves time at 0,
				// so the condition text is formatted with 0.
				int time = 0;
				bool conversion_ok = Int32.TryParse( tbl_mission[5], out time ); 
				stageTitlePanel.FindChild( "Text_Condition" ).GetComponent<UILabel>().text = string.Format( condition_format, time );
			}
			
			// Setup continues after this call; the fade runs later, once
			// IN_GAME_UI_ANI_START_DELAY has elapsed.
			SetFadeInOut( stageTitlePanel.gameObject, 
							IN_GAME_UI_ANI_TIME, 
							IN_GAME_UI_ANI_START_DELAY, 
							IN_GAME_UI_ANI_SCALE_MAX, 
							false );
		}

		propMessagePopupManager.Init();
		// The mission popup is skipped for both battle kinds, so tutorial stages still get it even
		// though they have no title panel.
		if ( !currentStage.IsBattleStage() && !currentStage.IsOutGameBattle() ) {
			ShowMissionPropPopup();
		}
		
		// The score and play-time labels are shown only on battle stages.
		gainScoreLabel.gameObject.SetActive( currentStage.IsBattleStage() );
		playTimeLabel.gameObject.SetActive( (currentStage.IsBattleStage()?true:false) == true );
		
		// The intro motion uses IN_GAME_UI_ANI_START_DELAY as its base delay, the same delay the
		// title panel fade waits for.
		PlayUIFirstShowAnimation( 
								true, 
								IN_GAME_UI_ANI_START_DELAY );

		// Invoke looks the method up by its string name, so renaming InputPadPosAtFirst would
		// silently stop this call.
		Invoke( "InputPadPosAtFirst", IN_GAME_UI_ANI_START_DELAY );

		SettingStarPreView();
		System.GC.Collect();
	}

	/// <summary>
	/// Runs once the intro delay has passed. If the pad became active in the meantime, it is left
	/// as it is rather than pushed off screen.
	/// </summary>
	void InputPadPosAtFirst(){

		if( isTouchPadActive ) return;

		InitPad();
	}

	/// <summary>
	/// Parks the pad at UI_HIDE_POS with alpha 1. Disabling its TweenAlpha keeps a running fade
	/// from overwriting that alpha afterwards.
	/// </summary>
	public void InitPad()
	{
		touchPad.transform.localPosition = UI_HIDE_POS;
		touchPad.alpha = 1f;
		TweenAlpha tween = touchPad.GetComponent<TweenAlpha>();
		tween.enabled = false;
	}

	/// <summary>
	/// Sets the pad and its ring to the given alpha without moving them, and stops both TweenAlpha
	/// components so the value stays put.
	/// </summary>
	public void HidePad( float alpha )
	{
		touchPad.alpha = alpha;
		TweenAlpha tween = touchPad.GetComponent<TweenAlpha>();
		tween.enabled = false;

		touchPadRing.alpha = alpha;
		TweenAlpha tween2 = touchPadRing.GetComponent<TweenAlpha>();
		tween2.enabled = false;
	}
	
	/// <summary>
	/// Shows the mission prop popup.
	/// </summary>
	public void ShowMissionPropPopup()
	{
		// The popup waits 2 seconds, then animates over IN_GAME_UI_ANI_TIME.
		float delay = 2f;
		propMessagePopupManager.ShowPropPopup(
			PROP_TYPE.MAIN_MISSION,
			AbstractSingleton<GameDB>.Instance.GetMissionName( currentStage.mapID ),
			string.Empty,
			delay,
			IN_GAME_UI_ANI_TIME);
	}
	
	/// <summary>
	/// Plaies the user interface animation when show is true.
	/// </summary>
	/// <param name='show'>
	/// Show.
	/// </param>
	/// <param name='delay'>
	/// Delay.
	/// </param>
	public void PlayUIFirstShowAnimation( bool show, float delay = 0f )
	{
		// Nothing happens when show is false. The delay argument is the base that every element's
		// start time below is added to.
		if ( show == true ) {
			isFirstShowAnimationStarted = true;
			
			ShowInputPad( false, true );

			float fade_ani_time = 0.5f;
			float fade_delay = 0.65f;
			// Each later element starts CORRECT_DELAY after the one before it. Called with base D,
			// two mission UIs, a non-boss PVE stage, a visible back button and a star preview, the
			// start times are: board D+0.25, missions D+0.325 and D+0.4, timer D+0.475, back
			// button D+0.55, star D+0.625, arena message D+0.975.
			const float CORRECT_DELAY = 0.075f;
			
			// Player maximum HP bar or HP bar
			if ( currentStage.IsOutGameBattle() && null != arenaBattlePanel ) {
				// In out-game battles the arena panel takes the player info board's place, so the
				// board is switched off.
				if( playerInfoBoard.gameObject.activeInHierarchy ) {
					playerInfoBoard.gameObject.SetActive( false );
				}
				delay += 0.25f;
				SetTweenPosition( arenaBattlePanel.gameObject, 
							   new Vector3( IN_GAME_UI_X_INIT_VALUE,
											IN_GAME_UI_Y_INIT_VALUE,
											IN_GAME_UI_DEPTH_VALUE ),
							  new Vector3( IN_GAME_UI_X_HERE_VALUE,
											IN_GAME_UI_Y_HERE_VALUE,
											IN_GAME_UI_DEPTH_VALUE ),
							   fade_ani_time, delay );
				SetFadeInOut( arenaBattlePanel.gameObject, 
							   fade_delay, 
							   delay, 
							   IN_GAME_UI_FADE_ALPHA_INIT_VALUE, 
							   false );
			} else {
				playerInfoBoard.gameObject.SetActive( true );
				delay += 0.25f;
				SetTweenPosition( playerInfoBoard.gameObject, 
							 new Vector3( IN_GAME_UI_X_INIT_VALUE,
											IN_GAME_UI_Y_INIT_VALUE,
											IN_GAME_UI_DEPTH_VALUE ),
							 new Vector3( IN_GAME_UI_X_HERE_VALUE,
										  IN_GAME_UI_Y_HERE_VALUE,
										  IN_GAME_UI_DEPTH_VALUE ),
							fade_ani_time, delay );
				SetFadeInOut( playerInfoBoard.gameObject, 
							   fade_delay, 
							   delay, 
							   IN_GAME_UI_FADE_ALPHA_INIT_VALUE, 
							   false );
			}

			if( null != missionUIs ){
				foreach (GameObject talk in missionUIs) {
					delay += CORRECT_DELAY;
					Vector3 hPos = talk.transform.localPosition;
					// Each mission UI begins 50 units to the left of its laid-out position and
					// slides back into it.
					Vector3 initPos = new Vector3(hPos.x-50, hPos.y, hPos.z);

					SetTweenPosition( talk,
									  initPos,
									  hPos,
									  fade_ani_time,
									  delay);

					// fade_delay is passed here both as the fade duration and as the fourth
					// argument.
					SetFadeInOut( talk, 
					              fade_delay, 
					              delay, 
					              fade_delay, 
					              false );
					
				}
			}
		
			// Out-game battles hide the stage UI (the boss HP bar). Non-boss PVE stages hide it
			// too, unless IsWTFGameType is true.
			if ( currentStage.IsOutGameBattle() ) {
				// Hide Boss HP Bar
				stageUI.localPosition = UI_HIDE_POS;

			} else if ( currentStage.IsPVEStage() ) {
				if ( currentStage.IsBossStage() ) {
					// Boss Name UI
					delay += CORRECT_DELAY;
					GameObject boss_hp = stageUI.gameObject;
					
					SetTweenPosition( boss_hp, 
									 new Vector3( IN_GAME_UI_X_INIT_VALUE, 
												  IN_GAME_UI_Y_INIT_VALUE,
												  IN_GAME_UI_DEPTH_VALUE ),
									 new Vector3( IN_GAME_UI_X_HERE_VALUE,
												  IN_GAME_UI_Y_HERE_VALUE,
												  IN_GAME_UI_DEPTH_VALUE ),
									fade_ani_time, delay );
					SetFadeInOut( boss_hp, fade_delay, delay, fade_delay, false );
					
					Vector3 labelPos = playTimeLabel.transform.localPosition;
					// On boss stages the play-time label is shifted 30 units down from wherever it
					// is at that moment.
					playTimeLabel.transform.localPosition = new Vector3( labelPos.x, labelPos.y - 30f, labelPos.z );
					
					// BOSS HP bar
					stageUI.FindChild("Hpbar").GetComponent<UISprite>().spriteName = "minigauge002";
				} else {
					if ( !currentStage.IsWTFGameType() ) {
						stageUI.localPosition = UI_HIDE_POS;
					}
				}
			}
			
			// Skill intro motion is timed from the delay reached so far, so it follows the boss UI
			// when a boss UI is shown.
			SkillManager.PlayIngameIntroMotion( delay );

			// Time
			delay += CORRECT_DELAY;
			GameObject gameTimer = transform.FindChild("Top_System/Top_System/Remaining_Time").gameObject;
			SetTweenPosition( gameTimer, 
							new Vector3( IN_GAME_UI_X_INIT_VALUE,
										 IN_GAME_UI_Y_INIT_VALUE,
										 IN_GAME_UI_DEPTH_VALUE ),
							new Vector3( IN_GAME_UI_X_HERE_VALUE,
										 IN_GAME_UI_Y_HERE_VALUE,
										 IN_GAME_UI_DEPTH_VALUE ),
							fade_ani_time, delay );
			SetFadeInOut( gameTimer, fade_delay, delay, fade_delay, false );
			
			// Back Button
			bool isGstarMenberShip = AbstractSingleton<MainManager>.Instance.isGstar;
			if( currentStage.IsOutGameBattle() ) {
				backButton.transform.localPosition = UI_HIDE_POS;
			} else {
				delay += CORRECT_DELAY;
				
				// The back button's x depends on MainManager's isGstar flag (273 or 159). It
				// slides from y 517 down to y 335.
				float pos_x = ( isGstarMenberShip == true ) ? 
								273f : 159f;
				
				SetTweenPosition( backButton, 
								 new Vector3( pos_x, 517, IN_GAME_UI_DEPTH_VALUE ),
								 new Vector3( pos_x, 335, IN_GAME_UI_DEPTH_VALUE ),
								fade_ani_time, delay );
				SetFadeInOut( backButton, fade_delay, delay, fade_delay, false );
			}

			// Star preview
			if( currentStage.CanShowStarPreivew() ) {
				delay += CORRECT_DELAY;
				SetTweenPosition( starPreview.gameObject, 
				                 new Vector3( IN_GAME_UI_X_INIT_VALUE, 
											  IN_GAME_UI_Y_INIT_VALUE, 
											  IN_GAME_UI_DEPTH_VALUE ), 
				                 new Vector3( IN_GAME_UI_X_HERE_VALUE, 
											  IN_GAME_UI_Y_HERE_VALUE, 
											  IN_GAME_UI_DEPTH_VALUE ), 
				                 fade_ani_time, delay );
				SetFadeInOut( starPreview.gameObject, fade_delay, delay, fade_delay, false );
			}

#region SET FADE-OUT AT ARENA START MESSAGE
			// The arena start message is scheduled last, 0.35 after the previous element, with
			// autoDestroyOnFinished set to true.
			delay += 0.35f;
			SetFadeInOut( arenaStartMessage.gameObject, fade_delay, delay, 1.2f, true );
#endregion
			
#region INIT BUFF & ITEMS BUTTON
			// Prop
			PlayPropMotion( PROP_TYPE.BUFF, false );
			
			// Items
			PlayPropMotion( PROP_TYPE.ITEM, false );
#endregion
			
			SetArenaStage();
		}
	}
	
	/// <summary>
	/// Tweenes the alpha.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	/// <param name='delay'>
	/// Delay.
	/// </param>
	/// <param name='alpha'>
	/// Alpha.
	/// </param>
	/// <param name='autoDestroyOnFinished'>
	/// Auto destroy on finished.
	/// </param>
	public void SetFadeInOut( GameObject target, 
							float duration = 0.5f, 
							float delay = 0.5f, 
							float alpha = -1f, 
							bool autoDestroyOnFinished = false )
	{
		// Reuses an existing UI_TweenAlpha or adds one, so calling this repeatedly on the same
		// object never stacks components.
		UI_TweenAlpha tween = target.GetComponent<UI_TweenAlpha>();
		if( null == tween ) {
			tween = target.AddComponent<UI_TweenAlpha>();
		}
		
		// Every call fades between the same two constants; only timing changes. The alpha
		// parameter is stored as initFadeOutDelay, and its default is -1.
		tween.from = IN_GAME_UI_FADE_ALPHA_INIT_VALUE;
		tween.to = IN_GAME_UI_FADE_ALPHA_MAX_VALUE;
		tween.duration = duration;
		tween.startDelay = delay;
		tween.initFadeOutDelay = alpha;
		tween.Restart( true, autoDestroyOnFinished);
	}
	
	/// <summary>
	/// Sets the tween position.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	/// <param name='from'>
	/// From.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	/// <param name='delay'>
	/// Delay.
	/// </param>
	public void SetTweenPosition( GameObject  target, 
								Vector3 from, 
								Vector3 to,
								float duration = 0.5f,
								float delay = 0f )
	{
		// Reuses or adds a TweenPosition. After Reset, the object is placed at from before Play,
		// so it waits there during the delay instead of at its old spot.
		TweenPosition tween = target.GetComponent<TweenPosition>();
		if ( null == tween ) {
			tween = target.AddComponent<TweenPosition>();
		}
		
		tween.Reset();
		target.transform.localPosition = from;
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.delay = delay;
		tween.Play();
	}
	
	/// <summary>
	/// Sets the scaling effect.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	/// <param name='isLargely'>
	/// Is largely.
	/// </param>
	/// <param name='isAutoRestore'>
	/// Is auto restore.
	/// </param>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	/// <param name='forCreation'>
	/// For creation.
	/// </param>
	public void SetScalingEffect( GameObject target, 
								bool isLargely = true, 
								bool isAutoRestore = false, 
								float duration = 0.15f, 
								bool forCreation = false )
	{
		// Uniform scale used as the enlarged end state.
		Vector3 maxValue = new Vector3(
									 IN_GAME_UI_SCALE_MAX, 
									 IN_GAME_UI_SCALE_MAX, 
									 IN_GAME_UI_SCALE_MAX );
		
		// An existing tween is re-enabled here; with forCreation it is disabled again below and
		// its scale is left untouched.
		TweenScale tween = target.GetComponent<TweenScale>();
		if( null == tween ) {
			tween = target.AddComponent<TweenScale>();
		} else {
			tween.enabled = true;
		}
		
		// Any finish callback left by an earlier auto-restore call is cleared, so only this call
		// decides whether one fires.
		tween.callWhenFinished = string.Empty;
		tween.eventReceiver = null;
		
		if (forCreation) {
			tween.enabled = false;
		} else {
			if ( isLargely ) {
				tween.scale = Vector3.one;
				tween.from = Vector3.one;
				tween.to = maxValue;
				if ( isAutoRestore ) {
					// On finish, the tween messages this control's own GameObject with the method
					// name SetScalingEffect, so that name must stay unchanged.
					tween.callWhenFinished = "SetScalingEffect";
					tween.eventReceiver = gameObject;
				}
			} else {
				// Shrinking starts from the enlarged scale and returns to Vector3.one; no finish
				// callback is set.
				tween.scale = maxValue;
				tween.from = maxValue;
				tween.to = Vector3.one;
			}
			
			tween.duration = duration;
			tween.Reset();
			tween.Play();
		}
	}
}
