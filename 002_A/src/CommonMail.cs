// 서버와 주고받는 우편 구조체
public class CommonMail
{
	/// <summary>
	/// Mail record exchanged with the server; fields mirror the reply layout.
	/// </summary>
	public int	slot;							// 슬롯
	public long uuid;							// 우편 UUID
	public long receiver;						// 캐릭터 UUID
	public long sender;							// 보낸사람
	public string message;						// 메세지
	public byte mailtype;						// 우편 종류
	public byte attachtype;						// 첨부품목 종류
	public int amount;							// 첨부품목 수량
	public int itemid;							// 첨부품목
	public byte status;							// 우편상태
	public string sendername;					// 보낸사람 이름
	public long regdate;						// 우편등록시간

	/// <summary>
	/// Equipment and partner attachments sit beside the itemid/amount pair.
	/// </summary>
	public CommonItem[] gainItems;				// 첨부된 장비 아이템 정보
	public Player gainPartner;					// 첨부된 대동키
	/// <summary>
	/// True only for mail that carries a gacha reward.
	/// </summary>
	public bool isGachaMail;					// 가챠로 보상 받은 우편

	public CommonMail()
	{
	}

	/// <summary>
	/// Attachment kinds the mail box pays out, by SERVERCONSTANTS' MAIL_ATTACHTYPE numbers: an item,
	/// coins, chips (peb) and glory (friendship points).
	/// </summary>
	public enum ATTACH_TYPE : byte
	{
		ITEM = SERVERCONSTANTS.MAIL_ATTACHTYPE_ITEM,
		COIN = SERVERCONSTANTS.MAIL_ATTACHTYPE_COIN,
		CHIP = SERVERCONSTANTS.MAIL_ATTACHTYPE_PEB,
		GLORY = SERVERCONSTANTS.MAIL_ATTACHTYPE_FP,
	}
}
