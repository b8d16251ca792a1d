/// <summary>
/// Text ids (GameDB.GetText) the doctors' tutorials name.
/// </summary>
public static class TextForConstKey
{
	/// <summary>The notice shown when the tutorial's item did not arrive from the server in time.</summary>
	public const int TUTORIAL_DONATION_ADD_MSG = 205004;
}
