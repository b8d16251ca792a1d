/// <summary>
/// Named values used by the friend, mail and plasma senders of Network.
/// </summary>
public static class ConstantValue
{
	public const bool True = true;
	public const bool False = false;
	public const int Zero = 0;
	public const int One = 1;
	public const int Two = 2;
	public const float Half = 0.5f;
	public const byte ByteEnd = byte.MaxValue;
}
