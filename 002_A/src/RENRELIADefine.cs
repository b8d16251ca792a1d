/// <summary>
/// The services the SDK sample is built with: the menu build (5PB), whose menu opens each sample screen; the social
/// service screen starts disabled and its main-menu button goes back to the menu.
/// </summary>
public static class RENRELIADefine
{
	public const bool RENRELIA_SERVICE_SOCIAL = false;
	public const bool RENRELIA_SERVICE_5PB = true;
}
