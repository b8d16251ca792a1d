/// <summary>
/// Field labels of the SDK sample screens.
/// </summary>
public static class HSPGUILabel
{
	public const string RENRELIA_MEMBERNO_LABEL = "MemberNo";
	public const string RENRELIA_SHORTUSERID_LABEL = "ShortUserId";
	public const string RENRELIA_USERID_LABEL = "UserId";
	public const string RENRELIA_GLOBALIDP_ACCOUNTID = "AccountId";
	public const string RENRELIA_GLOBALIDP_ACCOUNTNAME = "AccountName";
	public const string RENRELIA_GLOBALIDP_PHOTO = "Photo";
}
