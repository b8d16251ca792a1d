/// <summary>
/// What a mail carries (CommonMail.attachtype); kinds that SERVERCONSTANTS.MAIL_ATTACHTYPE_* also names
/// keep its number.
/// </summary>
public enum enCommonMailAttachType : byte
{
	NORMALITEM = SERVERCONSTANTS.MAIL_ATTACHTYPE_ITEM,
	GEM = SERVERCONSTANTS.MAIL_ATTACHTYPE_GEM,
	GOLD = SERVERCONSTANTS.MAIL_ATTACHTYPE_COIN,
	TICKET = SERVERCONSTANTS.MAIL_ATTACHTYPE_TICKET,
	BAG = 10,
	BUILDING = 11,
	FAME = 12,
	STAR = 13,
}
