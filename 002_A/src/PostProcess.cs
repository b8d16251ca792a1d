/// <summary>
/// Names of the LobbyUIControl methods that a reply or a closed popup is handed to (CallbackHandler by name).
/// </summary>
public static class PostProcess
{
	public const string REFRESH_MAIL_COUNT = "RefreshMailCountResult";
	public const string HOMEUICONTROL_SHOWFRIENDUI = "NetworkFriendRequestList";
	public const string CLOSED_STAGE_FAIL_POPUP = "ClosedStageFailPopup";
}
