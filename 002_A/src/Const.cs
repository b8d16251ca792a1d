/// <summary>
/// Result codes the Toast sample screen tells apart after a login.
/// </summary>
public static class Const
{
	public static class Code
	{
		public static class Login
		{
			public const int FAILURE = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL;
		}
	}

	public static class DetailCode
	{
		public static class Login
		{
			/// <summary>The login failed because the device is on a guest account.</summary>
			public const int GUEST_LOGIN = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_NOT_LOGIN;
		}
	}

	/// <summary>The scene's physics layers the mover's ground and wall rays tell apart.</summary>
	public enum Layer
	{
		IgnoreCollision = 8,
		IgnoreCollisionBetween,
		BottomFloor,
		Wall,
		VirtualWall,
		SafetyZone,
		NavMesh,
		Creature,
		CreatureCollider,
		StopObject,
	}

	/// <summary>The nav mesh areas a body walks on.</summary>
	public enum Area
	{
		Ground,
	}

	/// <summary>How an own nav mesh agent speeds up and turns.</summary>
	public static class Setting
	{
		public const float AGENT_ACCELERATION = 100f;
		public const float AGENT_ANGULAR_SPEED = 720f;
	}
}
