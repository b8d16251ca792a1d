/// <summary>
/// What Network.ReplacePlayerPartner removes besides the replaced partner: after a grade-up nothing
/// (uuid 0).
/// </summary>
public static class ReleaseFlag
{
	public const long RELEASE_FLAG_GRADEUP_SUCCESS = 0;
}
