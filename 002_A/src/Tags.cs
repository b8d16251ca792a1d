/// <summary>
/// The object tags the world's triggers and characters carry.
/// </summary>
public static class Tags
{
	public const string offLink = "OffLink";
	public const string iceGround = "IceGround";
	public const string FootStepTrigger = "FootStepTrigger";
	public const string MONSTER = "Monster";
}
