/*
 * Shows one mail entry in the mailbox list. Awake builds an item slot and two sender icons from
 * prefabs under named child transforms, and SetData later fills them from a CommonMail. SetData
 * picks the slot contents by attachment type and the sender icon by mail type. It builds the text
 * through GetCommonMailMessage and the expiry label through GetRemainTimeFormatString.
 * TouchGetButton hands the mail and list manager saved by SetData back to MailBoxScrollManager, so
 * Awake must run before SetData, and SetData before the button is used.
 */
using UnityEngine;

public class MailBoxScrollItem : MonoBehaviour 
{
	/// <summary>
	/// Seconds per minute, hour and day; all time math below works in whole seconds.
	/// </summary>
	public const long oneMinute = 60L;
	public const long oneHour = 3600L;
	public const long oneDay = 86400L;

	public UILabel messageLabel = null;
	public UILabel remainTimeLabel = null;
	
	public CommonUIItemSlot		itemSlot = null;
	
	/// <summary>
	/// Both icons are created in Awake and start inactive; SetData decides which one, if any, is
	/// shown.
	/// </summary>
	private CommonUIClassIcon		mClassIcon = null;
	private CommonUIPartnerIcon		mPartnerIcon = null;
	/// <summary>
	/// Saved by SetData and read only by TouchGetButton.
	/// </summary>
	private CommonMail			m_pMail;
	private MailBoxScrollManager	m_pListManager;
	/// <summary>
	/// Seconds left before expiry, as last computed by SetData; negative once the limit has passed.
	/// </summary>
	private long remainTime;

	public const string		SENDER_ICON_ADMIN		= "gui_icon_admin_00";
	public const string		SENDER_ICON_WARRIOR		= "gui_icon_class_warrior";
	public const string		SENDER_ICON_SHOOTER		= "gui_icon_class_ranger";
	public const string		SENDER_ICON_SCIENTIST	= "gui_icon_class_scientist";

	
	/// <summary>
	/// Keys are enSenderType values cast to byte. NONE and ADMIN map to the empty string, and the
	/// other five types map to the partner icon sprite names.
	/// </summary>
	private System.Collections.Generic.Dictionary<byte, string> m_dicSenderString = new System.Collections.Generic.Dictionary<byte, string>();
	
	void Awake ()
	{
		// Each prefab is instantiated, parented under a named child, then given unit scale and
		// zero local position, so it sits on that anchor whatever transform the prefab was saved
		// with.
		GameObject itemObj = GameObject.Instantiate ( AbstractSingleton< ResourceManager >.Instance.Load ( CONSTANTS.PREFAB_ITEM_SLOT, typeof( GameObject ) ) as GameObject ) as GameObject; 
		itemObj.transform.parent = transform.FindChild ( "ItemInfo" );
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localPosition = Vector3.zero;
		itemSlot = itemObj.GetComponent< CommonUIItemSlot >();
		
		// The item name label gets its fixed localized caption once here, not per mail.
		transform.FindChild ("ItemName").GetComponent<UILabel>().text = GameDB.GetLocalizedString("MSG_LABEL_500107");
		
		m_dicSenderString.Add( (byte) enSenderType.NONE, string.Empty );
		m_dicSenderString.Add( (byte) enSenderType.ADMIN, string.Empty );
		m_dicSenderString.Add( (byte) enSenderType.WARRIOR, CommonUIPartnerIcon.ICON1_NAME );
		m_dicSenderString.Add( (byte) enSenderType.SHOOTER, CommonUIPartnerIcon.ICON2_NAME );
		m_dicSenderString.Add( (byte) enSenderType.SCIENTIST, CommonUIPartnerIcon.ICON3_NAME );
		m_dicSenderString.Add( (byte) enSenderType.BATTLESCARS, CommonUIPartnerIcon.ICON4_NAME );
		m_dicSenderString.Add( (byte) enSenderType.YURISSA, CommonUIPartnerIcon.ICON5_NAME );
		
		
		GameObject iconObj = GameObject.Instantiate ( AbstractSingleton< ResourceManager >.Instance.Load ( CONSTANTS.PREFAB_COMMON_CLASS_ICON, typeof( GameObject ) ) as GameObject ) as GameObject;
		iconObj.transform.parent = transform.FindChild ( "ClassicIconPosition" );
		iconObj.transform.localScale = Vector3.one;
		iconObj.transform.localPosition = Vector3.zero;
		mClassIcon = iconObj.GetComponent< CommonUIClassIcon >();
		// Hidden until SetData shows it for a known mail type.
		mClassIcon.gameObject.SetActive( false ); 
		
		iconObj = GameObject.Instantiate ( AbstractSingleton< ResourceManager >.Instance.Load ( CONSTANTS.PREFAB_PARTNER_ICON, typeof( GameObject ) ) as GameObject ) as GameObject;
		iconObj.transform.parent = transform.FindChild ( "ClassicIconPosition" );
		iconObj.transform.localScale = Vector3.one;
		iconObj.transform.localPosition = Vector3.zero;
		mPartnerIcon = iconObj.GetComponent< CommonUIPartnerIcon >();
		mPartnerIcon.gameObject.SetActive( false ); 
	}
	
	
	
	/// <summary>
	/// Builds the text in two passes. First, fromWhat describes the attachment: an item name, or
	/// mail.amount placed into a per-currency template. Then a template chosen by mail type wraps
	/// fromWhat. Mail types with inner attachment checks keep mail.message when no branch matches,
	/// for example GIVEITEM_CASH with a FAME attachment; any mail type not listed gets one fixed
	/// localized text.
	/// </summary>
	public static string GetCommonMailMessage( CommonMail mail )
	{
		string			mailMessage = mail.message;
		string			fromWho = string.Empty;
		string			fromWhat = string.Empty;
		
		mailMessage = mail.message;
		
		switch ( mail.attachtype )
		{
			// Items and bags both use the item's localized name; if the item id is not found,
			// fromWhat stays empty.
			case (byte) enCommonMailAttachType.NORMALITEM:
			case (byte) enCommonMailAttachType.BAG:
				// 일반 아이템
				GameDB.Items items;
				if( AbstractSingleton<GameDB>.Instance.GetData( mail.itemid, out items ) )
				{
					fromWhat = AbstractSingleton<GameDB>.Instance.GetText( items.ItemNameID );
				}
				break;
			case (byte) enCommonMailAttachType.FAME:
				// Each currency template gets mail.amount as its only format argument; TICKET,
				// GOLD, GEM and STAR work the same way with their own keys.
				fromWhat = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500221"), mail.amount );
				break;
			case (byte) enCommonMailAttachType.GOLD:
				fromWhat = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500222"), mail.amount );
				break;
			case (byte) enCommonMailAttachType.GEM:
				fromWhat = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500223"), mail.amount );
				break;
			case (byte) enCommonMailAttachType.TICKET:
				fromWhat = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500224"), mail.amount );
				break;
			case (byte) enCommonMailAttachType.STAR:
				fromWhat = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500225"), mail.amount );
				break;
		}
		
		switch( mail.mailtype )
		{
			case (byte) enCommonMailMailType.ADMIN:	// Admin mail
				GameDB.PC_Status	info;
				// Admin mail reads mail.sender as a PC_Status id and uses that entry's localized
				// name as the first format argument.
				bool pc_status = AbstractSingleton<GameDB>.Instance.GetData( (int)mail.sender, out info );
				fromWho = AbstractSingleton<GameDB>.Instance.GetText( info.NameID );

				mailMessage = string.Format( GameDB.GetLocalizedString("DESC_MAIL_TYPE_9"), fromWho, fromWhat );
                break;
			case (byte) enCommonMailMailType.INVITE:	// Friend invite mail
                mailMessage = string.Format( GameDB.GetLocalizedString("DESC_MAIL_TYPE_3"), "Admin", fromWhat );
                break;
			case (byte) enCommonMailMailType.PVP_REPAIR: // 전투 후 PvP Repair mail
				mailMessage = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500227"), fromWhat );
                break;
			case (byte) enCommonMailMailType.SENDREWARD: // 카테고리 별 첫 10위권 유저 보상 지급
				mailMessage = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500110"), fromWhat );
                break;
			case (byte) enCommonMailMailType.PVP_VICTORY_REWARD:
				mailMessage = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500228"), fromWhat );
                break;
			case (byte) enCommonMailMailType.PVP_DEFEAT_REWARD:
				mailMessage = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500229"), fromWhat );
                break;
			case (byte) enCommonMailMailType.GIVEITEM_ADMIN:	// 운영자가 캐쉬 결제외의 것으로 유저에게 아이템을 지급해 줍니다. 단순보상,우수유저보상,핵으로 인한 손해보상,재화재지급등..
				mailMessage = string.Format( GameDB.GetLocalizedString("MSG_LABEL_500232"), mail.sendername, fromWhat );
                break;
			case (byte) enCommonMailMailType.GIVEITEM_CASH:  // 캐쉬 결제로 아이템 지급
                // Cash grants build text per attachment. Gem and star amounts go through one
                // payment template with the currency name and then through DESC_MAIL_TYPE_12.
                // Normal items and bags use the item name.
                if ( mail.attachtype == (byte) enCommonMailAttachType.GEM ) 			  // 혹시나 하는 분기 
				{
					string strGem = string.Format( GameDB.GetLocalizedString("DESC_MAIL_NOREPLY_PAUSE_PAYMENT"),
						mail.amount, GameDB.GetLocalizedString("DESC_GEM_NAME") );
					mailMessage = string.Format( GameDB.GetLocalizedString("DESC_MAIL_TYPE_12"), strGem );
				}
                else if ( mail.attachtype == (byte) enCommonMailAttachType.NORMALITEM ) 	// 일반 아이템
				{
					GameDB.Items		itemInfo;
					bool exist = AbstractSingleton<GameDB>.Instance.GetData( mail.itemid, out itemInfo );
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_TYPE_1"), AbstractSingleton<GameDB>.Instance.GetText(itemInfo.ItemNameID));
				}
                else if ( mail.attachtype == (byte) enCommonMailAttachType.STAR ) 		// 스타
				{
					string strStar = string.Format( GameDB.GetLocalizedString("DESC_MAIL_NOREPLY_PAUSE_PAYMENT"),
						mail.amount, GameDB.GetLocalizedString("DESC_STAR_NAME") );
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_TYPE_12"), strStar);
				}
                else if (mail.attachtype == (byte) enCommonMailAttachType.BAG) 		// 가방
				{
					GameDB.Items		itemInfo;
					bool exist = AbstractSingleton<GameDB>.Instance.GetData( mail.itemid, out itemInfo );
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_TYPE_1"), AbstractSingleton<GameDB>.Instance.GetText(itemInfo.ItemNameID));
				}
                else if (mail.attachtype == (byte) enCommonMailAttachType.BUILDING) 	// 건물
				{
                    // The building name comes from the LocalCityManager found in the scene, with
                    // mail.itemid read as a BUILDING_ID; a carriage return character is passed as
                    // the second format argument.
                    mailMessage = string.Format(GameDB.GetLocalizedString("MSG_LABEL_500236"), GameObject.FindObjectOfType<LocalCityManager>().GetCityBuilding((Definitions.BUILDING_ID)mail.itemid).GetBuildingName(), (char)13);
				}
				break;
            case (byte)enCommonMailMailType.GIVEITEM_PAYITEM:	// 유료아이템 지급
                if (mail.attachtype == (byte)enCommonMailAttachType.NORMALITEM)
				{
					GameDB.Items		itemInfo;
					bool exist = AbstractSingleton<GameDB>.Instance.GetData( mail.itemid, out itemInfo );
					mailMessage = string.Format( GameDB.GetLocalizedString("DESC_MAIL_NOREPLY_COMPLETE"), AbstractSingleton<GameDB>.Instance.GetText( itemInfo.ItemNameID ) );
				}
                else if (mail.attachtype == (byte)enCommonMailAttachType.BUILDING)
				{
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_NOREPLY_COMPLETE"), GameObject.FindObjectOfType<LocalCityManager>().GetCityBuilding((Definitions.BUILDING_ID)mail.itemid).GetBuildingName());
				}
				break;
                
            // Weekly and win-rate rewards share one template and fill it only for normal items;
            // other attachments keep mail.message.
            case (byte)enCommonMailMailType.PAY_WEEKLY_REWARD: //위클리 보상
                if (mail.attachtype == (byte)enCommonMailAttachType.NORMALITEM)
                {
                    GameDB.Items itemInfo;
                    bool exist = AbstractSingleton<GameDB>.Instance.GetData(mail.itemid, out itemInfo);
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_TYPE_2_PAY"), AbstractSingleton<GameDB>.Instance.GetText(itemInfo.ItemNameID));
                }
                break;
            case (byte)enCommonMailMailType.PAY_WINRATE_REWARD: //승률 보상
                if (mail.attachtype == (byte)enCommonMailAttachType.NORMALITEM)
                {
                    GameDB.Items itemInfo;
                    bool exist = AbstractSingleton<GameDB>.Instance.GetData(mail.itemid, out itemInfo);
                    mailMessage = string.Format(GameDB.GetLocalizedString("DESC_MAIL_TYPE_2_PAY"), AbstractSingleton<GameDB>.Instance.GetText(itemInfo.ItemNameID));
                }
                break;
            
            // Any mail type without a case above, TUTORIAL_REWARD among them, shows this fixed
            // text and ignores mail.message.
            default:
                mailMessage = GameDB.GetLocalizedString("MSG_LABEL_500233");
                break;
		}	
		
		return mailMessage;
	}
	
	public void SetData( CommonMail mail, MailBoxScrollManager listManager )
	{
		// Stored first so that TouchGetButton can forward this same mail to this same manager.
		m_pListManager = listManager;
		m_pMail = mail;
		
		// Fills the slot by attachment type. Types with no case here, such as BUILDING, leave the
		// slot as a previous call set it.
		switch( mail.attachtype )
		{
			case (byte) enCommonMailAttachType.NORMALITEM:  // 일반 아이템
			case (byte) enCommonMailAttachType.BAG:
			{
				GameDB.Items		itemInfo;
				bool exist = AbstractSingleton<GameDB>.Instance.GetData( mail.itemid, out itemInfo );
				itemSlot.SetItemSlot( itemInfo, true, 0, false, false, false, false, false );
				break;
			}
			case (byte) enCommonMailAttachType.FAME : //명예 
				itemSlot.SetFame( mail.amount, true );
				break;
			case (byte) enCommonMailAttachType.GOLD :
				itemSlot.SetGoldText( mail.amount, true );
				break;
			case (byte) enCommonMailAttachType.GEM :
				itemSlot.SetRubyText( mail.amount, true );
				break;
			case (byte) enCommonMailAttachType.TICKET :
				itemSlot.SetTicket( mail.amount, true );
				break;
			case (byte) enCommonMailAttachType.STAR : 
				itemSlot.SetStar( mail.amount, true );
				break;
		}
		
		// Chooses the sender icon. Operator and payment rewards show the localized sender name.
		// Game-event rewards show the default icon. Unlisted types hide the class icon. Every
		// listed case also hides the partner icon.
		switch( mail.mailtype )
		{
			// Admin mail shows its sender's icon on the class icon.
			case (byte) enCommonMailMailType.ADMIN:	// Admin mail
				mPartnerIcon.gameObject.SetActive( false );
				mClassIcon.gameObject.SetActive( true );
				mClassIcon.SetSpriteName( m_dicSenderString[ (byte) mail.sender ] );
				break;
			case (byte) enCommonMailMailType.GIVEITEM_ADMIN:   // 운영자가 캐쉬 결제외의 것으로 유저에게 아이템을 지급해 줍니다. 단순보상,우수유저보상,핵으로 인한 손해보상,재화재지급등..
			case (byte) enCommonMailMailType.GIVEITEM_CASH: // 캐쉬 결제로 아이템 지급
            case (byte) enCommonMailMailType.GIVEITEM_PAYITEM:	// 유료아이템 지급
			case (byte) enCommonMailMailType.SENDREWARD:	// 카테고리 별 첫 10위권 유저 보상 지급
			case (byte) enCommonMailMailType.PAY_WEEKLY_REWARD:	// 부족 위클리 보상
			case (byte) enCommonMailMailType.PVP_WEEK_WINNING_RATE_REWARD:	//승률 보상
				{
					string	sender = GameDB.GetLocalizedString("MSG_SENDER_NAME_0");
					mClassIcon.SetSender( sender );
					mPartnerIcon.gameObject.SetActive( false );
					mClassIcon.gameObject.SetActive( true );
				}
				break;
			case (byte) enCommonMailMailType.PVP_REPAIR: // 전투 후 PvP Repair mail
			case (byte) enCommonMailMailType.PVP_VICTORY_REWARD: // PVP 승리하여 기부된 자원이 해당자에게 지급 통보
			case (byte) enCommonMailMailType.PVP_DEFEAT_REWARD:	// PVP 패배하여 기부된 자원이 해당자에게 지급 통보		
			case (byte) enCommonMailMailType.TUTORIAL_REWARD: // 튜토리얼 수행 시 지급되는 보상
			case (byte) enCommonMailMailType.INVITE: // Friend invite mail
			case (byte) enCommonMailMailType.PVP_BONUSSTAR_REWARD: // Pvp 남은 시간 보너스 별정산 
			case (byte) enCommonMailMailType.BATTLE_BONUSSTAR_REWARD: // 전투 남은 시간 보너스 별정산 
				mPartnerIcon.gameObject.SetActive( false );
				mClassIcon.gameObject.SetActive( true );
				mClassIcon.SetDefaultIcon();
				break;
			default:
				// Only the class icon is changed here; the partner icon keeps its current state.
				mClassIcon.gameObject.SetActive( false );
				mClassIcon.SetDefaultIcon();
                break;
		}
		
		// Uses the same mail object, so the text and the slot always describe the same attachment.
		messageLabel.text = GetCommonMailMessage( mail );
		
		
		long			offsetLimitTime = (long)Definitions.MAIL_EXPIRE_TIME;
		// When regdate is not positive, the expiry is not computed and the label shows this fixed
		// 3600 seconds, which formats as one hour.
		remainTime = 3600L;
		
		if( mail.regdate > 0 )
		{
		    Player		pInfo = Network.Instance.GetMyInfo();
			
			// Seconds left = allowed seconds minus seconds elapsed since regdate; elapsed uses
			// local seconds plus the player's server time offset, so both must be in the same unit
			// and epoch as regdate. E.g. a limit of 604800 with 25 hours elapsed gives 514800
			// (143 hours).
			remainTime = offsetLimitTime - ( Definitions.GetCurrentTimeInSecondUTC() + pInfo.offsetservertime - mail.regdate );
		}
		
		// remainTime is in seconds, as GetRemainTimeFormatString takes it.
		remainTimeLabel.text = GetRemainTimeFormatString( remainTime );
	}

    /// <summary>
    /// Forwards the mail stored by SetData to the list manager; the GameObject argument is not
    /// read.
    /// </summary>
    public void TouchGetButton(GameObject sender)
    {
        m_pListManager.TouchGetButton(m_pMail);
    }
	
	/// <summary>
	/// 남은 시간을 예쁘게 Format 해서 갖고온다.
	/// </summary>
	/// <param name="remainTime">seconds.</param>
	public string GetRemainTimeFormatString( long remainTime )
	{
		string	timeRet = string.Empty;
		// Long division truncates toward zero, so -90 yields 0 hours, -1 minute and -30 seconds;
		// only the seconds part is then added.
		int		remainHour = Mathf.FloorToInt( (float)( remainTime / oneHour ) );
		int		remainMin = Mathf.FloorToInt( (float)( ( remainTime - ( oneHour * remainHour ) ) / oneMinute ) );
		int		remainSec = Mathf.FloorToInt( (float)( ( remainTime - ( oneHour * remainHour ) - ( remainMin * oneMinute ) ) / 1 ) );
		
		// Writes the raw seconds to the logger on every call.
		AbstractSingleton<Logger>.Instance.LOG_ERROR( "Time:" + remainTime );
		
		// Hours and minutes are added only when positive, and seconds only when there is no whole
		// hour. So 5025 shows hours and minutes, 3600 shows only the hour part, and 125 shows
		// minutes and seconds.
		if( remainHour > 0 )
		{
			timeRet += string.Format( GameDB.GetLocalizedString("MSG_LABEL_500235"), remainHour ) + " ";
		}
		
		
		if( remainMin > 0 )
		{
			timeRet += string.Format( GameDB.GetLocalizedString("MSG_LABEL_500234"), remainMin ) + " ";
		}
		
		
		if( remainHour <= 0 )
		{
			timeRet += string.Format( GameDB.GetLocalizedString("MSG_LABEL_500234"), remainSec ) + " ";
		}
		
		
		
			
		// Every part ends with a space, and the seconds part is added whenever hours are not
		// positive. The string therefore always holds at least one part, and this cut drops just
		// the trailing space.
		timeRet = timeRet.Substring( 0, timeRet.Length - 1 );
		
		return timeRet;
	}
	
}
