/// <summary>
/// The AI's names in Defines: the variable a search keeps its target under, and the relay event
/// that tells the others which target was picked.
/// </summary>
public static partial class Defines
{
	public static class Key
	{
		public const string TARGET = "Target";
	}

	public static class NetworkEvent
	{
		/// <summary>Relay int-data kinds, after PlayerLogic.NetworkIntData's (DEATH, HP, HELP_ME, MESSAGE).</summary>
		public enum EventIndex
		{
			TARGET_SELEC = 4,
			AGGRO = 5,
		}
	}
}
