/// <summary>
/// Who sent a mail (CommonMail.sender): nobody, the administrator, or one of the characters.
/// </summary>
public enum enSenderType : byte
{
	NONE = 0,
	ADMIN,
	WARRIOR,
	SHOOTER,
	SCIENTIST,
	BATTLESCARS,
	YURISSA,
}
