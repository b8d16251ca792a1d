/// <summary>
/// Layout of the Japanese sample screens.
/// </summary>
public static class ExampleConst
{
	public const float EXMP_MARGIN = 10f;
}
