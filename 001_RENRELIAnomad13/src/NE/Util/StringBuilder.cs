namespace NE.Util
{
	/// <summary>
	/// The callback manager's name for the $-string codec, EVDANO.Renrelia.Util.StringBuilder.
	/// </summary>
	public class StringBuilder : EVDANO.Renrelia.Util.StringBuilder
	{
	}
}
