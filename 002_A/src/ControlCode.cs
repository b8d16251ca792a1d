/// <summary>
/// Prefixes of the object names that screens look up by code (UI_ for a widget).
/// </summary>
public static class ControlCode
{
	public static class UNITY_CONTROL_CODE
	{
		public const string UI = "UI_";
	}
}
