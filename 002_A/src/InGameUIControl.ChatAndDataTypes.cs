/*
 * Drives part of the in-game HUD: it formats the play-time label, shows a one-line chat bubble
 * that hides itself after a delay, sends incoming chat to the full chat window or to that bubble,
 * creates the chat window and recording UI on first need, and animates a new-best badge. The
 * bubble's state is read from its tween's position: sitting at UI_HIDE_POS means hidden, so
 * ShowOneLineChat, HideOneLineChat and HideOneLineChatCallback must keep that position in step.
 * Once built, the chat window is kept in plasmaFusionUIControl and reused. Small nested data types
 * for the rest of the partial class close the file.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	void SetPlayTime( int time )
	{
		// Whole hours come from integer division by the hour constant, and subtracting them leaves
		// the remaining seconds, which are then split into minutes and seconds with SECONDS_SECOND
		// as divisor and modulus.
		int hour = (int)time / CONSTANTS.SECONDS_TO_PLAY_TIME_HOUR;
		time -= hour * CONSTANTS.SECONDS_TO_PLAY_TIME_HOUR;
		
		int minute = (int)time / CONSTANTS.SECONDS_SECOND;
		int second = (int)time % CONSTANTS.SECONDS_SECOND;
		
		string text = null;
		// Both table strings receive the same arguments, in the order minute, second, hour, as
		// indexes 0, 1 and 2. The format without hours can therefore leave index 2 out.
		if( hour > 0 )	text = StringTable.Get( eLANGUAGE_TYPE.LANGUAGE_TYPE_COMMON, 2 );
		else			text = StringTable.Get( eLANGUAGE_TYPE.LANGUAGE_TYPE_COMMON, 3 );
		
		StringBuilder stringBuilder = new StringBuilder();
		this.playTimeLabel.text = stringBuilder.AppendFormat( text, minute, second, hour ).ToString();
	}
	
	//
	// 채팅 텍스트 메시지 UI
	//
	public void ShowOneLineChat( string text, int chatSenderClass, string beforeAddText = "" )
	{
		// A squared distance under FLOAT_64_GAP counts as "parked at the hide position". Only then
		// is the bubble moved in and the show tween played, so a message that arrives while the
		// bubble is visible just replaces its text.
		if( UnityEngine.Vector3.SqrMagnitude( this.oneLineChatTween.transform.localPosition - InGameUIControl.UI_HIDE_POS ) < CONSTANTS.FLOAT_64_GAP )
		{
			this.oneLineChatTween.transform.localPosition = this.oneLineChatShowPos;
			this.oneLineChatTween.PlaySpringTween( this.oneLineChatTween.IsReverseTween, this.oneLineChatTween.IsEnableInteraction, null, true );
		}
		
		// ResizeHeight lets the label grow downward, so the localSize read below reflects the
		// wrapped text.
		this.oneLineChatLabel.overflowMethod = ( UILabel.Overflow.ResizeHeight );
		this.oneLineChatLabel.text = HomeUIControl.GetUTF8String( text, CONSTANTS.UI_CHATTING_ONELINE_LIMIT_LENGTH );
		
		// 말풍선 크기 조정
		Vector3	region = this.oneLineChatLabel.localSize;
		// The bubble size is the padding constants plus the label's size, so this must run after
		// the text has been assigned.
		this.oneLineChatBubble.width	= WIDTH_TEXT_CHAT_ONELINE + (int)region.x;
		this.oneLineChatBubble.height	= HEIGHT_TEXT_CHAT_ONELINE + (int)region.y;

		this.oneLineChatClassIcon.SetClassIcon( chatSenderClass );

		// 일정 시간 후에 사라짐.
		this.CancelInvoke( "HideOneLineChat" );
		// The pending hide is cancelled before it is scheduled again, so each new message keeps
		// the bubble up for the full hide time from its own arrival.
		this.Invoke( "HideOneLineChat", CONSTANTS.UI_CHATTING_ONELINE_HIDE_TIME );
	}
	
	//
	// TOgle Tween 모듈 호출.
	//
	void HideOneLineChat()
	{
		// 한줄 채팅 숨기기.
		this.oneLineChatTween.PlaySpringTween( this.oneLineChatTween.IsReverseTween, this.oneLineChatTween.IsEnableInteraction, new CallbackHandler( gameObject, "HideOneLineChatCallback", this.oneLineChatTween.IsReverseTween ), true );
	}
	
	/// <summary>
	/// Runs when the hide tween finishes. Parking the bubble at UI_HIDE_POS is what lets the next
	/// ShowOneLineChat see it as hidden.
	/// </summary>
	public void HideOneLineChatCallback( object data )
	{
		this.oneLineChatTween.transform.localPosition = InGameUIControl.UI_HIDE_POS;
	}	
	
	
	/// <summary>
	/// Messages are dropped until a stage exists and reports its initialization as finished. The
	/// data must be a ChatMessageCommandResult, otherwise the cast throws.
	/// </summary>
	public void ReceiveChat( object data )
	{
		if( null == this.currentStage )						return;
		if( false == this.currentStage.IsInitializeEnd() )	return;

        AbstractSingleton<Logger>.Instance.DE_LOG( "ReceiveChat=====>:" );
		ChatMessageCommand.ChatMessageCommandResult receiveData = (ChatMessageCommand.ChatMessageCommandResult)data;

		AbstractSingleton<Logger>.Instance.DE_LOG(
				"ReceiveChat=====>:" + receiveData.type + "; \ndata.msg=" + receiveData.msg );

		// While the chat window is active in the hierarchy, every message goes to it and the
		// one-line bubble is not used.
		if( null != this.plasmaFusionUIControl && this.plasmaFusionUIControl.gameObject.activeInHierarchy )
		{
			// 딸려있는 채팅 UI가 있을 경우.
			this.plasmaFusionUIControl.OnReceiveChat( receiveData );
		}
		else
		{
			string		text;
			
			switch( receiveData.type )
			{
			// Channel messages are shown unless they are the notice produced by a channel change.
			case CONSTANTS.SND_TYPE_CHAT_CHANNEL :
				// 채널 채팅일 경우 채널 변경 시도 시 나오는 메시지는 표시하지 않는다.
				if( !receiveData.IsChannelChangedMsg() )
				{
					this.ShowOneLineChat( ChattingUIControl.GetMessageFullString(receiveData), receiveData.senderclass );
				}
				break;
				
			case CONSTANTS.SND_TYPE_CHAT_PARTY :
				// The party string is built here only to test for emptiness; the call below builds
				// it a second time for display.
				text = ChattingUIControl.GetMessageFullString(receiveData);
				if( false == string.IsNullOrEmpty( text ) )	// 파티원은 있지만 받을 사람이 없을 경우.
				{
					this.ShowOneLineChat( ChattingUIControl.GetMessageFullString(receiveData), receiveData.senderclass );
				}
				break;
				
			// Whispers and any unlisted type show nothing while the chat window is closed.
			case CONSTANTS.SND_TYPE_CHAT_WHISPER :
				break;
			}
		}
	}
	
	public void TouchChatButton()
	{
		// The chat window is built once from its prefab, with its ChattingUIControl kept for later
		// presses.
		if( null == this.plasmaFusionUIControl )
		{
			// 채팅 UI 준비.
			UnityEngine.Object chatPrefab = ResourceManager.Instance.Load( CONSTANTS.PREFAB_CHATTING_UI, typeof(GameObject), true, null );
			if( null != chatPrefab )
			{
				GameObject go = Instantiate( chatPrefab ) as GameObject;
				
				go.transform.localScale = Vector3.one;
				// The window is placed at z 1000 relative to its transform.
				go.transform.localPosition = new Vector3(CONSTANTS.FLOAT_ZERO, 0, 1000);
				
				this.plasmaFusionUIControl = go.GetComponent<ChattingUIControl>();
			}
			else
			{
				// With no prefab, the failure is reported with the loaded level's name. The field
				// stays null, so the next press tries loading again.
				AlvaTixReporter.Report( "TouchChatButton prefab is null by" + Application.loadedLevelName, this );
			}
		}
		
		if( null != this.plasmaFusionUIControl )
			this.plasmaFusionUIControl.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Each call raises the stored order by 10 and returns it, so later callers get higher orders
	/// and leave gaps of 10 between them.
	/// </summary>
	public int GetSkillUISortOrder()
	{
		// 플레이어가 생성이 않된 시점에서 UI가 생성될 땐 스킬 UI가 아바타 UI보다 아래에 있도록 UI를 깊이별로 정렬시켜 준다.
		this.skillUISortOrder += 10;
		return this.skillUISortOrder;
	}
	
	//
	// 인트로 스킵
	//
	public void TouchIntroSkipButton()
	{
		IntroSkipProcess();
	}
	
	//
	// UI에 녹화버튼 생성하기
	//
	public void ShowRecordingUI()
	{
		// The recording UI is created only when the preference is on, none exists yet and the
		// kamcord object is present. That object is activated and the UI is put under the top UI
		// root.
		if( AbstractSingleton<Preference>.Instance.IsRecordOn == false )
			return;
		
		if( null != this.recordingUI ) return;
	
		if( AbstractSingleton<MainManager>.Instance.kamcord != null )
		{
			AbstractSingleton<MainManager>.Instance.kamcord.gameObject.SetActive (true);
			
			// 녹화가 시작되지 않았을 경우 시작 컨트롤러를 올릴 것.
			this.recordingUI = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_RECORDING_UI, typeof(GameObject), true, null ) ) as GameObject;
			this.recordingUI.transform.parent		= this.transform.FindChild( CONSTANTS.MAINUI_TOPUIROOT_PREFAB );
			this.recordingUI.transform.localPosition 	= Vector3.zero;
			this.recordingUI.transform.localScale		= Vector3.one;			
		}
	}
	
	//
	// 캠코드 최할위 UI 위치 이동
	//
	void MoveRecordingUILayer()
	{
		if( this.recordingUI != null )
		{
			// The recording UI is reparented under the recording root at RECORDINGUI_POSITION_Z.
			this.recordingUI.transform.parent = this.transform.FindChild( CONSTANTS.MAINUI_TOPRECORDINGUIROOT_PREFAB );
			this.recordingUI.transform.localPosition = new Vector3(0, 0, CONSTANTS.RECORDINGUI_POSITION_Z);
		}
	}
	
	//
	// 녹화 중지
	//
	void OnDestroy()
	{
		if( this.recordingUI != null )
		{
			// Stops recording through the recording UI's stop handler when this controller is
			// destroyed.
			this.recordingUI.GetComponent<RecordingUIControl>().TouchStop(null);
		}
	}	
	
	//
	// [콤보 최대 갯수 갱신]
	//
	public void CreateNewScoreUI()
	{
		// The flag is set before the badge is looked up, so the badge is attempted at most once
		// per instance, even when its child is missing.
		if( true == this.isNewBestScoreShown ) return;
		
		this.isNewBestScoreShown = true;
		
		Transform trObj = this.transform.FindChild( CONSTANTS.MAINUI_NEWSCORE_PREFAB );
		
		if( null != trObj )
		{
			// 위치 갱신시키기.
			trObj.localPosition = new Vector3(0, CONSTANTS.NEW_SCORE_POS_Y, CONSTANTS.RECORDINGUI_POSITION_Z);
			
			// "NEW!" 텍스트 길이 만큼 스케일 갱신시키기
			UILabel label = trObj.FindChild( CONSTANTS.MAINUI_NEW_CHILD_TEXTPREFAB ).GetComponent<UILabel>();
			label.text = GameDB.GetComboNewText();
			
			// The sprite is sized to the label's printed width plus a gap, so this must follow the
			// text assignment.
			trObj.GetComponent<UISprite>().width = (int)label.printedSize.x + CONSTANTS.UI_NEW_SPRITE_GAP_X;
			
			// 스케일 업 애니메이션 없으면 추가 시키기
			UI_ScalingAfterImage afterImg = trObj.GetComponent<UI_ScalingAfterImage>();
			// The scaling component is added only when the badge lacks one, so later calls reuse
			// it.
			if( null == afterImg ) afterImg = trObj.gameObject.AddComponent<UI_ScalingAfterImage>();
			// Scales from (0, 1.5, z) to one after the delay, then calls NewScoreScalingCallback
			// on this object.
			afterImg.SetScaling(	new Vector3(0.0f,	1.5f,	CONSTANTS.RECORDINGUI_POSITION_Z),
									Vector3.one,
									CONSTANTS.UI_NEW_ANIM_DELAY_TIME, CONSTANTS.UI_NEW_ANIM_TIME,
									0.0f, new CallbackHandler( this.gameObject, "NewScoreScalingCallback", false ) );
		}
	}
	
	public void NewScoreScalingCallback( object data )
	{
		Transform trObj = this.transform.FindChild( CONSTANTS.MAINUI_NEWSCORE_PREFAB );
		if( null != trObj )
		{
			// Reconfigures the badge's TweenScale: it runs once, linearly, from the minimum scale
			// to 1 after a 1 second delay over 0.1 seconds, with no finish callback. Reset before
			// Play restarts it from "from".
			TweenScale spring = trObj.GetComponent<TweenScale>();
			spring.from = CONSTANTS.VECTOR3_MIN_SCALE;
			spring.to   = new Vector3(1.0f, 1.0f, CONSTANTS.RECORDINGUI_POSITION_Z);
			spring.delay = 1.0f;
			spring.duration = 0.1f;
			spring.method = UITweener.Method.Linear;
			spring.style = UITweener.Style.Once;
			spring.eventReceiver = null;
	        spring.callWhenFinished = string.Empty;
			spring.Reset();
			spring.Play();
		}
	}
	
	/// <summary>
	/// Pairs a pressed flag with an arbitrary payload.
	/// </summary>
	public class ButtonData
	{
		public bool		pressed;
		public object	param;
		
		public ButtonData( bool buttonType, object value )
		{
			pressed		= buttonType;
			param		= value;
		}
	}
	
	public class StageFinishResult
	{
		public int			exp;
		public int			expBonus;
		public int			gold;
		public int			goldBonus;
		public List<CommonItem>	items;
		public int			score;
		public int			clearRate;
		public List<Player>	partnerList;
		public int			PEB;
		public int			PEBBonus;
		public int			doctorID;
		
		/// <summary>
		/// Note the parameter order: doctorID comes before PEBBonus, unlike the field order.
		/// Callers must follow the constructor's order. The event fields below are not set here and
		/// keep their defaults until assigned.
		/// </summary>
		public StageFinishResult( int exp, int expBonus, int gold, int goldBonus, List<CommonItem> items, int score, int clearRate, List<Player> partnerList, int PEB, int doctorID, int PEBBonus )
		{
			this.exp			= exp;
			this.expBonus		= expBonus;
			this.gold			= gold;
			this.goldBonus		= goldBonus;
			this.items			= items;
			this.score			= score;
			this.clearRate		= clearRate;
			this.partnerList	= partnerList;
			this.PEB			= PEB;
			this.PEBBonus		= PEBBonus;
			this.doctorID		= doctorID;
		}
		// The event the stage belonged to, the stage's number in it and the event points it earned.
		public Defines.EventType	EventType;
		public int			StageNum;
		public int			EventPoint;
	}
	
	public class AlarmSpriteData
	{
		public UISprite			targetSprite;	// 결과를 보여줄 Target 스프라이트
		public EffectMove		effectMove;		// 스프라이트 움직여줄 모듈
		public TweenScale		tweenScale;		// 스프라이트 트위닝 모듈
		public TweenAlpha		arrowTweenAlpha;
		public Transform		transform;
		// Layout snapshot (InGameUIControl.cs): position, scale and pixel size, kept so the
		// sprite can be placed or restored from it later.
		public Vector3 pos;
		public Vector3 scale;
		public float width;
		public float height;
		
		/// <summary>
		/// Caches the transform and any EffectMove, TweenScale and TweenAlpha found on the sprite;
		/// each may be null. The layout fields are not filled here.
		/// </summary>
		public AlarmSpriteData( UISprite targetSprite )
		{
			this.targetSprite	= targetSprite;
			this.transform		= targetSprite.transform;
			this.effectMove		= targetSprite.GetComponent<EffectMove>();
			this.tweenScale		= targetSprite.GetComponent<TweenScale>();
			this.arrowTweenAlpha	= targetSprite.GetComponent<TweenAlpha>();
		}
		
		public EffectMove AddEffectMove()
		{
			// Adds an EffectMove only when none was found or added before, and caches it.
			if( null == this.effectMove )
				this.effectMove = targetSprite.gameObject.AddComponent<EffectMove>();
			
			return this.effectMove;
		}
	}
	
	/// <summary>
	/// Pairs a level with its experience ratio.
	/// </summary>
	private struct LevelInfo
	{
		public int		level;
		public float	expRatio;
		
		public LevelInfo( int level, float expRatio )
		{
			this.level		= level;
			this.expRatio	= expRatio;
		}
	}
	
	private sealed class BossClearEffectInfo
	{
		public UnityEngine.Vector3	target;
		public float				distance;
		
		public BossClearEffectInfo( Vector3 target, float distance )
		{
			this.target		= target;
			this.distance	= distance;
		}
		
		/// <summary>
		/// Sorts by descending distance, farthest first, for use as a List.Sort comparison. Equal
		/// distances return 0.
		/// </summary>
		public static int CompareDistance( BossClearEffectInfo lhsInfo, BossClearEffectInfo rhsInfo )
		{
			// 멀리 떨어진 순으로 정렬한다.
			if( lhsInfo.distance > rhsInfo.distance )	return -1;
			if( lhsInfo.distance < rhsInfo.distance )	return 1;
			return 0;
		}
	}
	
	private sealed class PlayClearScaleData
	{
		public GameObject	topGUI;		// 최상위 GUI
		public GameObject	effectPrefab;
		public int			animCount;
		
		public PlayClearScaleData( GameObject topGUI, GameObject effectPrefab )
		{
			this.topGUI			= topGUI;
			this.effectPrefab	= effectPrefab;
			// The animation counter starts at zero for each new instance.
			this.animCount		= 0;
		}
	}
}
