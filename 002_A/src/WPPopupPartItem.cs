/// <summary>
/// Depth of the labels that the weapon part detail popup builds (WPPopupPartDetail).
/// </summary>
public static class WPPopupPartItem
{
	public const int LabelDepth = 10;
}
