/*
 * Drives an NGUI chat panel: it rebuilds the message list from the network's chat history whenever
 * the panel is enabled or a channel change succeeds, and OnReceiveChat turns each normal, whisper
 * or notice message into a speech-bubble object stacked under a shared root. The bubble text comes
 * from GetMessageFullString, which expands whispers and item-acquire notices through localized
 * format strings and game data lookups. Each shown bubble is kept with its pixel height. New
 * bubbles push older ones up, the oldest is dropped past a cap, and the running total decides
 * whether the scroll camera may move. Input fields send chat text, optionally through client
 * command processing, and request channel changes whose server reply NetworkChangeChannerResult
 * handles.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChattingUIControl : AbstractGlobalInstance< ChattingUIControl >
{
    /// <summary>
    /// Extra height added to bubbles from other players, and also the total chat height above which
    /// Scroll turns scrolling on.
    /// </summary>
    private const int BUBBLE_STAMP_SIZE   = 534;
    /// <summary>
    /// Gap added below every bubble's height.
    /// </summary>
    private const int BUBBLE_LINE_SPACING = 10;
    
    
    /// <summary>
    /// Pairs a spawned bubble with the vertical space it takes. OnReceiveChat shifts all bubbles by
    /// a new item's height and subtracts a removed item's height from currentChattingHeight.
    /// </summary>
    public struct CHAT_ITEM
    {
        public CHAT_ITEM( GameObject go, int height )
        {
            obj    = go;
            this.height = height;
        }

        
        public GameObject obj;
        public int        height;
    }

    
    private GameObject        chatToMePrefab;
    private GameObject        chatToOtherPrefab;
    private GameObject        classIconPrefab;
    private GameObject        noticeLine;

    private UISprite          bgSprite;
    private Transform         chatItemRoot;    

    private Player            myPlayer;
    private List< ChatMessageCommand.ChatMessageCommandResult > chatList = null;

    /// <summary>
    /// Sum of heights of bubbles added since the last refresh, minus any removed by the cap; Scroll
    /// compares it with BUBBLE_STAMP_SIZE.
    /// </summary>
    private int               currentChattingHeight;

    private UIDraggableCamera scroll;
    private Vector3           scrollOriginalPosition;

    private UILabel           shoutCount;
    private UILabel           channelID;
    private Dictionary< int, string > channelMap = new Dictionary< int, string >();

    private UILabel           localCount;
    private UIInput           toServerInput;
    private UIInput           changeChannelInput;
    
    /// <summary>
    /// Bubbles on screen in arrival order; index 0 is the oldest and is the one dropped when the
    /// cap is reached.
    /// </summary>
    private List< CHAT_ITEM > currentShowingItems = new List< CHAT_ITEM >();


    /// <summary>
    /// Because this starts at LOGIN_CHATROOM_ID, the first refresh writes the channel label only
    /// when the network channel differs from it. While still in that room, the label keeps the
    /// empty text set in Awake.
    /// </summary>
    private int               oldChannelID        = LOGIN_CHATROOM_ID;


    private void Awake()
    {
        channelMap.Add( Definitions.LANGUAGE_TYPE_CHINESE, "CHAT_BUDDYCHAT"      );
        channelMap.Add( Definitions.LANGUAGE_TYPE_JAPANESE,"CHAT_BUDDYCHATJAPAN" );
        channelMap.Add( Definitions.LANGUAGE_TYPE_KOREAN,  "CHAT_BUDDYCHATKOREAN");


        // Prefabs are loaded once here and cloned later for each bubble, icon or notice line.
        chatToMePrefab       = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_SPEECH_BUBBLE_MINE, typeof( GameObject ), false, null ) as GameObject;
        chatToOtherPrefab    = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_SPEECH_BUBBLE_OTHER,typeof( GameObject ), false, null ) as GameObject;
        classIconPrefab      = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_COMMON_CLASS_ICON,  typeof( GameObject ), false, null ) as GameObject;
        noticeLine           = AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_CHATTING_NOTICE_LINE,  typeof( GameObject ), false, null ) as GameObject;

        bgSprite             = this.transform.FindChild( "ChattingSlotSprite" ).GetComponent<UISprite>();
        chatItemRoot         = this.transform.FindChild( "ChatPanel/UIDraggablePanel/ChatPanel/MassageList" );
        scroll               = this.transform.FindChild( "ChatPanel/UIDraggablePanel" ).GetComponent<UIDraggableCamera>();
        // Kept so that Scroll can snap the scroll camera back to its start whenever the content
        // grows past the threshold.
        scrollOriginalPosition = scroll.transform.localPosition;

        shoutCount      = this.transform.FindChild( "ShoutCount"              ).GetComponent<UILabel>();
        shoutCount.text = string.Empty;

        channelID       = this.transform.FindChild( "ChannelCount"            ).GetComponent<UILabel>();
        channelID.text  = string.Empty;
        
        this.transform.FindChild( "LocalText"          ).GetComponent<UILabel>().text = GameDB.GetLocalizedString( "STR_CHATTING_TEXT_1" );

        localCount      = this.transform.FindChild( "LocalCount"              ).GetComponent<UILabel>();
        localCount.text = GameDB.GetLocalizedString( "STR_CHATTING_TEXT_2" );

        toServerInput           = this.transform.FindChild( "TextInput"       ).GetComponent<UIInput>();
        toServerInput.defaultText      = GameDB.GetLocalizedString( "STR_CHATTING_TEXT_4" );

        changeChannelInput      = this.transform.FindChild( "ChannelInput"    ).GetComponent<UIInput>();
        changeChannelInput.defaultText = GameDB.GetLocalizedString( "STR_CHATTING_TEXT_6" );
    }
    

    public void OnEnable()
    {
        RefreshChatWindow();
    }

    
    /// <summary>
    /// Refreshes the chatting window
    /// </summary>
    public void RefreshChatWindow()
    {
        int curChannelID = Network.Instance.chatChannelID;

        // The label is rewritten only on an actual channel change, so refreshes in the same
        // channel leave it as it is.
        if ( Network.Instance.chatChannelID != oldChannelID )
        {
            channelID.text = System.String.Format( GameDB.GetLocalizedString( "STR_CHATTING_TEXT_7" ), curChannelID );
        }

        oldChannelID   = curChannelID;
        // The height restarts at zero because every bubble is rebuilt below, and Scroll adds their
        // heights up again.
        currentChattingHeight = 0;
        chatList       = null;
        
        chatList       = Network.Instance.GetChatList();

        // Must be set before the replay loop, because CreateChatItem compares each sender with
        // this player's name to pick the own or the other bubble.
        myPlayer       = Network.Instance.GetMyInfo();


        // Existing bubble objects are destroyed and the list is cleared, so the replay does not
        // show them twice.
        foreach( CHAT_ITEM item in currentShowingItems )
        {
            GameObject.Destroy( item.obj );
        }
        currentShowingItems.Clear();
        
        if ( chatList != null )
        {
            if ( chatList.Count > 0 )
            {
                // Replaying through OnReceiveChat applies the same filtering, stacking and 20-item
                // cap as live messages, so with a long history only the most recent ones stay.
                foreach( ChatMessageCommand.ChatMessageCommandResult chat in chatList )
                {
                    OnReceiveChat( chat );
                }
            }
        }
    }

    /// <summary>
    /// Stamp the specified chat item.
    /// </summary>
    /// <param name='item'>
    /// Chat item.
    /// </param>
    public void OnReceiveChat( ChatMessageCommand.ChatMessageCommandResult item )
    {
        // Stays 0 for any other chat type, so those messages add no bubble and the shift below
        // moves nothing.
        int height = 0;
        switch( item.type )
        {
        case Definitions.CHAT_TYPE_NORMAL:
        case Definitions.CHAT_TYPE_WHISPER:
        case Definitions.CHAT_TYPE_NOTICE:
            // Messages whose expanded text is empty are dropped before any object is created. One
            // example is an item notice whose acquire route gives no text.
            if ( string.IsNullOrEmpty( GetMessageFullString( item ) ) )
                return;

            CHAT_ITEM chatItem = CreateChatItem( item );

            currentShowingItems.Add( chatItem );
            Scroll( chatItem.height );
            height = chatItem.height;

            break;
        }
        
        // Every bubble, the new one included, moves up by the new height. The new one was placed
        // at y 0, so it ends at y = height with older ones above it. Example: bubbles of 115 then
        // 649 leave the first at 764 and the second at 649.
        foreach( CHAT_ITEM c in currentShowingItems )
        {
            Transform trans = c.obj.transform;
            trans.localPosition = trans.localPosition + new Vector3( 0f, height , 0f );
        }

        //Enforced limitation < 20 items
        if ( currentShowingItems.Count >= 20 )
        {
            // The check runs after adding, so the list briefly reaches 20 and is cut back to 19.
            // Only one item is removed per call, so the list stays at 19 after the first overflow.
            int index = 0;
            GameObject.Destroy( currentShowingItems[index].obj );

            int itemHeight = currentShowingItems[index].height;
            // The removed height is subtracted so the scroll decision counts only bubbles still
            // shown; the remaining bubbles are not moved.
            currentChattingHeight -= itemHeight;
            currentShowingItems.RemoveAt( index );
        }
        
    }

    /// <summary>
    /// Creates the whisper item.
    /// </summary>
    /// <returns>
    /// The whisper item.
    /// </returns>
    /// <param name='item'>
    /// Item.
    /// </param>
    public CHAT_ITEM CreateWhisperItem( ChatMessageCommand.ChatMessageCommandResult item )
    {
        // Builds a one-label notice line showing the whisper format with the sender and the class
        // name and level of the partner looked up by partnerid.
        GameObject go = GameObject.Instantiate( noticeLine ) as GameObject;
        go.transform.parent    = chatItemRoot;
        go.transform.localScale = Vector3.one;
        
        //Notice Line
        UILabel noticeLabel = go.transform.FindChild( "WhisperLine" ).GetComponent<UILabel>();
        
        GameDB.PC_Status status;
        bool bSuccess = AbstractSingleton<GameDB>.Instance.GetData( item.partnerid, out status );

        noticeLabel.text = string.Format( GameDB.GetLocalizedString( "MSG_CHAT_WHISPER" ), item.sender, status.GetClassNameText(), status.GetLevelString() );
        
        go.transform.localPosition         = new Vector3( 0f, 0f ,2f );
        
        // 실제 들어가는 공간은 메시지 라벨 자기크기에 비례해서
        Vector3 messageSize = noticeLabel.localSize;
        // Height is BUBBLE_STAMP_SIZE plus the label height rounded up plus the line gap; a
        // 30.4-pixel label gives 534 + 31 + 10 = 575.
        int csize = BUBBLE_STAMP_SIZE + Mathf.CeilToInt( messageSize.y );
        csize += BUBBLE_LINE_SPACING;

        CHAT_ITEM chatItem = new CHAT_ITEM( go, csize );
        return chatItem;
    }

    
    /// <summary>
    /// Creates the chat item.
    /// </summary>
    /// <returns>
    /// The chat item.
    /// </returns>
    /// <param name='item'>
    /// Item.
    /// </param>
    public CHAT_ITEM CreateChatItem( ChatMessageCommand.ChatMessageCommandResult item )
    {
        int height = 0;
        // Normal chat shows the raw msg in the bubble; whisper and notice show the expanded text
        // from GetMessageFullString.
        string message = item.msg;
        
        if ( item.type == Definitions.CHAT_TYPE_WHISPER || item.type == Definitions.CHAT_TYPE_NOTICE )
            message = GetMessageFullString( item );
        GameObject newChatItemObject;
        UILabel    chatzItem;
        
        // Own messages are recognised only by matching the sender string with myPlayer.playername.
        // They get the mine prefab and no BUBBLE_STAMP_SIZE.
        if ( item.sender.Equals( myPlayer.playername ) )
        {
            newChatItemObject = GameObject.Instantiate( chatToMePrefab ) as GameObject;
            
            
            chatzItem = newChatItemObject.transform.FindChild( "ChattingSpeakerComp/SpeakerContent" ).GetComponent<UILabel>();
            chatzItem.pivot   = UIWidget.Pivot.MiddleRight;
            chatzItem.text = message;            
            
        }
        else
        {            
            newChatItemObject = GameObject.Instantiate( chatToOtherPrefab ) as GameObject;
            newChatItemObject.transform.FindChild( "UserName" ).GetComponent<UILabel>().text = item.sender.ToString();
            
            // Channel-change messages hide the background sprite and get no class icon.
            if ( item.IsChannelChangedMsg() )
            {
                newChatItemObject.transform.FindChild( "Background/BGSprite" ).gameObject.SetActive( false );                
            }
            else
            {
                GameObject icon = GameObject.Instantiate( classIconPrefab ) as GameObject;
                icon.transform.parent        = newChatItemObject.transform.FindChild( "ClassIconRoot" );
                icon.transform.localScale    = Vector3.one;
                icon.transform.localPosition = Vector3.zero;
                
                CommonUIClassIcon cI = icon.GetComponent<CommonUIClassIcon>();

                cI.SetClassIcon( item.senderclass );
                // The icon's name carries senderuuiddb, so TouchClassIcon can parse it back on
                // click.
                icon.name = item.senderuuiddb.ToString();

                cI.SetOnClickFunction( this.gameObject, "TouchClassIcon", true );
            }
            
            chatzItem = newChatItemObject.transform.FindChild( "ChattingPersonComp/PersonContent" ).GetComponent<UILabel>();
            chatzItem.text = message;
            
            // Only other players' bubbles get BUBBLE_STAMP_SIZE on top of their sprite height.
            height += BUBBLE_STAMP_SIZE;
        }
        
        newChatItemObject.transform.parent         = chatItemRoot;
        newChatItemObject.transform.localScale     = Vector3.one;
        newChatItemObject.transform.localPosition  = new Vector3( 0, 0, 2f );
        
        UISprite commonChattingSprite = newChatItemObject.transform.FindChild( "Background/BGSprite" ).GetComponent<UISprite>();

        Vector3 messageSize = chatzItem.localSize;

        // Labels wider than 450 are switched to wrap at 450 and grow in height. The size is then
        // read again so the background fits the wrapped text.
        if ( messageSize.x > 450 )
        {
            chatzItem.overflowMethod = UILabel.Overflow.ResizeHeight;
            chatzItem.width = 450;
            messageSize = chatzItem.localSize;
        }

        chatzItem.pivot = UIWidget.Pivot.Right;
            
        // The background is the text size plus fixed padding. A 300 by 40 message gives a 340 by
        // 105 sprite, so another player's item is 534 + 105 + 10 = 649 high and an own item is
        // 115.
        commonChattingSprite.width    = 40 + (int)messageSize.x;
        commonChattingSprite.height   = 65 + (int)messageSize.y;
            
        height += commonChattingSprite.height;
        height += BUBBLE_LINE_SPACING;

        CHAT_ITEM chatItem = new CHAT_ITEM( newChatItemObject, height );
        return chatItem;
    }
        
    
    public void TouchClassIcon( GameObject sender )
    {
        long classID = 0;
        // Does nothing when the icon name is not a number, so only icons named in CreateChatItem
        // open the friend info.
        if ( long.TryParse( sender.name, out classID ) )
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowFriendInfoUI( classID, true ); 
        }
    }
    
    private void Scroll( int height )
    {
        // The new item's height is added before the check, so the threshold test includes it.
        currentChattingHeight += height;
        
        // Once the content exceeds BUBBLE_STAMP_SIZE, the drag scale is set and the camera goes
        // back to its start on every new item. At or below it, a zero scale leaves drags with no
        // movement.
        if ( BUBBLE_STAMP_SIZE < currentChattingHeight )
        {
            scroll.scale = new Vector2( 0.58f, 1.37f );
            SpringPosition springScroll = scroll.GetComponent<SpringPosition>();
            
            scroll.transform.localPosition   = scrollOriginalPosition;
        }
        else
        {
            scroll.scale = Vector2.zero;
        }
    }

    public void InputFieldSubmit()
    {        
        string chattingMessage      = toServerInput.value;
        string resultingMessage     = chattingMessage;

        // Commands are checked only while connected, and then only in game state or outside PVP
        // mode; text starting with @ always skips the check.
        bool   bCheckForCommand     = Network.Instance.Connected && ( AbstractSingleton<MainManager>.Instance.IsInGameState() || AbstractSingleton<MainManager>.Instance.gameMode != GameMode.PVP );

        if ( chattingMessage.StartsWith( "@" ) )
            bCheckForCommand        = false;
        
        // When ProcessClientCommand returns true, its output replaces the text to send.
        if ( bCheckForCommand )
        {
            // 명령줄 처리 하도록
            if ( AbstractSingleton<GameDB>.Instance.ProcessClientCommand( AbstractSingleton<MainManager>.Instance.IsInGameState(), chattingMessage, out resultingMessage ) )
                chattingMessage = resultingMessage;
        }
        
        // The text is sent as normal chat whether or not a command was processed, and the field is
        // cleared afterwards.
        Network.Instance.SendChatMessage( Definitions.CHAT_TYPE_NORMAL, chattingMessage, null );
        
        toServerInput.value = string.Empty;
    }

    public void ChangeChannerSubmit()
    {        
        int channel;
        if ( int.TryParse( changeChannelInput.value, out channel ) )
        {
            // Accepts 16 to 899999. For example, 15 or 900000 shows the no-such-channel message
            // without contacting the server. Text that is not an integer shows nothing, but the
            // field is cleared in every case.
            if ( 15 < channel && channel < 900000 )
            {
                Network.Instance.SendChatChangeChannel( channel, new CallbackHandler( this.gameObject, "NetworkChangeChannerResult" ) );
            }
            else
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("MSG_CHAT_NOT_EXIST_CHANNEL"));
        }
        
        changeChannelInput.value            = string.Empty;        
    }
    
    // 서버 응답처리
    
    public void NetworkChangeChannerResult( object data )
    {
        // Unboxing throws if data is not a boxed int. 0 rebuilds the window, which also updates
        // the channel label. 909 and 908 show their own messages, and every other code shows the
        // no-such-channel message.
        int result = (int)data;
        
        if ( result == 0 )
        {
            RefreshChatWindow();
        }
        else if( result == 909 )
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString("MSG_CHAT_CHANGE_CHANNEL_SETALLOWED"));    
        }
        else if( result == 908 )
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString("MSG_CHAT_CHANGE_CHANNEL_EMPTY"));    
        }        
        else
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString("MSG_CHAT_NOT_EXIST_CHANNEL"));
        }
    }
    
    public void TouchChattingBg(GameObject sender)
    {
    }

    public void TouchClose(GameObject sender)
    {
        // With a lobby present, the lobby closes the window. Otherwise the panel deactivates
        // itself, which Unity's bool conversion also chooses when the lobby object has been
        // destroyed.
        LobbyUIControl lobby = AbstractGlobalInstance< LobbyUIControl >.GetGlobalInstance();
        if ( lobby )
            lobby.OpenChattingWindow( false );
        else
        {
            this.gameObject.SetActive( false );
        }
    }

    public bool IsShown()
    {
        // activeInHierarchy is false if this object or any parent is inactive.
        return this.gameObject.activeInHierarchy;
    }

    public static string GetMessageFullString( ChatMessageCommand.ChatMessageCommandResult item )
    {
        
        // Starts from the raw msg, which is returned unchanged for other types and whenever a
        // lookup below fails.
        string message = item.msg;
        
        // Whisper and notice formats get the sender inside this bracket markup plus a trailing
        // space; the normal format gets the bare sender.
        string senderName = "[hfe045f]" + item.sender + "[-] ";
        
        GameDB.PC_Status status;
        
        switch( item.type )
        {
        case Definitions.CHAT_TYPE_WHISPER:
            // Partner status from partnerid supplies the level and class text for every whisper
            // branch.
            bool bSuccess = AbstractSingleton<GameDB>.Instance.GetData( item.partnerid, out status );
        
            if ( item.fromType == Definitions.WHISPER_TYPE_FROM_BATTLE )
            {
                string statusString = status.GetLevelString() + "(" + status.GetClassNameText() + ")";
                message = string.Format( GameDB.GetLocalizedString("MSG_DECO_WHISPER_BATTLE_FROM"), senderName, GameDB.GetLocalizedString("MSG_WHISPER_BATTLE_FROM"), statusString );
            }
            else if ( item.fromType == Definitions.WHISPER_TYPE_FROM_PARTY )
            {
                string statusString = status.GetLevelString() + "(" + status.GetClassNameText() + ")";
                message = string.Format( GameDB.GetLocalizedString("MSG_DECO_WHISPER_PARTY_FROM"), senderName, GameDB.GetLocalizedString("MSG_WHISPER_PARTY_FROM"), statusString );
            }
            else if ( item.fromType == Definitions.WHISPER_TYPE_FROM_SKILL )
            {
                string statusString = status.GetLevelString() + "(" + status.GetClassNameText() + ")";
                // Skill and enchant whispers need a second lookup by fromTypeID; if it fails, the
                // raw msg is kept.
                GameDB.SShopData profile;
                if ( AbstractSingleton<GameDB>.Instance.GetData( item.fromTypeID, out profile ) )
                    message = string.Format( GameDB.GetLocalizedString("MSG_DECO_WHISPER_SKILL_FROM"), senderName, AbstractSingleton<GameDB>.Instance.GetText( profile.NameID ), statusString );
            }
            else if ( item.fromType == Definitions.WHISPER_TYPE_FROM_ENCHANT )
            {
                string statusString = status.GetLevelString() + "(" + status.GetClassNameText() + ")";
                GameDB.Items itemInfo;
                if ( AbstractSingleton<GameDB>.Instance.GetData( item.fromTypeID, out itemInfo ) )
                    message = string.Format( GameDB.GetLocalizedString("MSG_DECO_WHISPER_ENCHANT_FROM"), senderName, AbstractSingleton<GameDB>.Instance.GetText( itemInfo.ItemNameID ), statusString );
            }
            else
            {
                message = string.Format( GameDB.GetLocalizedString("MSG_DECO_WHISPER"), senderName, status.GetLevelString(), status.GetClassNameText() );
            }
            
            // Newlines are stripped so the whisper shows on one line.
            message = message.Replace( "\n", string.Empty );
            
            
            break;

            
        case Definitions.CHAT_TYPE_NOTICE:
            // Notices are expanded only when there is a gained item with a nonzero id that is
            // found in the item data; otherwise the raw msg is returned.
            if ( item.gainItem != null && item.gainItem.itemid != 0 )
            {
                GameDB.Items gainItemData;
                if ( AbstractSingleton<GameDB>.Instance.GetData( item.gainItem.itemid, out gainItemData ) )
                {
                    string itemColor     = gainItemData.GetItemNameColor( true );
                    string acquireWay    = string.Empty;
                    string stringFormat  = GameDB.GetLocalizedString("MSG_DECO_NOTICE_ACQUIRE_GENERAL");
                    
                    // acquireWay is a localized string for monster and stage, or the name of the
                    // skill or item found by fromTypeID; any other route leaves it empty.
                    if ( item.fromType == Definitions.ACQUIRE_TYPE_FROM_MONSTER )
                    {
                        acquireWay   = GameDB.GetLocalizedString("MSG_NOTICE_ACQUIRE_MONSTER");                    
                    }
                    else if ( item.fromType == Definitions.ACQUIRE_TYPE_FROM_STAGE )
                    {
                        acquireWay   = GameDB.GetLocalizedString("MSG_NOTICE_ACQUIRE_STAGE");                        
                    }
                    else if ( item.fromType == Definitions.ACQUIRE_TYPE_FROM_SKILL )
                    {
                        GameDB.SShopData gainSkill;
                        
                        if ( AbstractSingleton<GameDB>.Instance.GetData( item.fromTypeID, out gainSkill ) )
                        {
                            acquireWay = AbstractSingleton<GameDB>.Instance.GetText( gainSkill.NameID );
                        }
                    }
                    else if ( item.fromType == Definitions.ACQUIRE_TYPE_FROM_ENCHANT )
                    {
                        GameDB.Items gainItem;
                        
                        if ( AbstractSingleton<GameDB>.Instance.GetData( item.fromTypeID, out gainItem ) )
                        {
                            acquireWay = AbstractSingleton<GameDB>.Instance.GetText( gainItem.ItemNameID );
                        }
                    }
                    
                    
                    // An empty acquireWay empties the message, which makes OnReceiveChat drop it;
                    // with a route but no item colour, the raw msg is kept.
                    if ( !string.IsNullOrEmpty( acquireWay ) )
                    {
                        if ( !string.IsNullOrEmpty( itemColor ) )
                        {                        
                            message = string.Format( stringFormat, senderName, acquireWay, itemColor );
                        }
                    }
                    else
                    {
                        message = string.Empty;
                    }
                    
                    
                    message = message.Replace( "\n", string.Empty );
                }
            }
                        
            break;

        case Definitions.CHAT_TYPE_NORMAL:
            // Channel-change messages keep their raw text; other normal chat goes through the
            // player format with sender and msg.
            if ( !item.IsChannelChangedMsg() )
                message = string.Format( GameDB.GetLocalizedString("MSG_CHAT_FROM_PLAYER"), item.sender, item.msg );
            break;
        }
        
        return message;
    }

    // The chat room a player is in from login until a channel is chosen (Network.chatChannelID's
    // first value).
    private const int LOGIN_CHATROOM_ID = 0;
}
