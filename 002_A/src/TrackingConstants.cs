/// <summary>
/// Names and values of the tracking reports that AdXManager sends besides AdX: the Upsight event's
/// value, level and notice flag, the session log's event, and the OS analytics' event names and
/// counter keys.
/// </summary>
public static class TrackingConstants
{
	public static class AppsFlyer
	{
		/// <summary>
		/// One occurrence, at the player's own level (UpsightEvent.USE_LEVEL), with no notice to a developer.
		/// </summary>
		public const int AppsFlyerEventKey1 = 1;
		public const int AppsFlyerEventValue1 = -1;
		public const bool AppsFlyerEventKey2 = false;
	}

	public static class GA
	{
		/// <summary>
		/// The session log's value (one occurrence) and level.
		/// </summary>
		public const int GACategory1 = 1;
		public const int GACategory2 = 0;
	}

	public static class SessionLog
	{
		public const string SessionLogEvent = "SessionLog";
	}

	public static class CrossPromo
	{
		public const string AdX1MinCompleted = "AdX1MinCompleted";
		public const string AdX1MinCompletedKey = "AdX1MinCompletedCount";
		public const string AdXMoreGames = "AdXMoreGames";
		public const string AdXMoreGamesKey = "AdXMoreGamesCount";
	}

	public static class Country
	{
		public const string ShowedIntAdmob = "ShowedIntAdmob";
		public const string ShowedVidAdmob = "ShowedVidAdmob";
		public const string ShowedRwdAdmob = "ShowedRwdAdmob";
		public const string ShowedAdmobKey = "ShowedAdmob";
		public const string AdmobInt = "Int";
		public const string AdmobVid = "Vid";
		public const string AdmobRwd = "Rwd";
	}

	public static class LoadTime
	{
		public const string LoadTimeRegular = "LoadTimeRegular";
		public const string LoadTimeRegularKey = "LoadTimeRegularValue";
	}
}
