/// <summary>
/// Shader property names the character effects set.
/// </summary>
public static class ShaderPropertyInfo
{
	public const string _FlashColor = "_FlashColor";
}
