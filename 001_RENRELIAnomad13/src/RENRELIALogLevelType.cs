/// <summary>
/// The SDK log level set in the plugin controller, sent to the native side by name.
/// </summary>
public enum RENRELIALogLevelType
{
	NONE,
	LOW,
	MIDDLE,
	HIGH
}
