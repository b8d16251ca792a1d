/// <summary>
/// The services the SDK sample is built with: the social service screen, not the 5PB menu.
/// </summary>
public static class RENRELIADefine
{
	public const bool RENRELIA_SERVICE_SOCIAL = true;
	public const bool RENRELIA_SERVICE_5PB = false;
}
