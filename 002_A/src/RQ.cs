/// <summary>
/// Render queues of the blinking transparent materials, drawn after the plain transparent ones
/// (3000).
/// </summary>
public static class RQ
{
	public const int NON_CLONED_TRANSPARENT_BLINKED = 3001;
	public const int CLONED_TRANSPARENT_BLINKED = 3002;
}
