/// <summary>
/// The platform zone the SDK launches in; RENRELIAConfiguration sends it as "ALPHA-KR" and the like.
/// </summary>
public enum RENRELIALaunchingZoneType
{
	PLATFORMQA_KR,
	ALPHA_KR,
	ALPHA_JP,
	ALPHA_US,
	KAKAOGAME,
	REAL_KR,
	REAL_JP,
	REAL_US
}
