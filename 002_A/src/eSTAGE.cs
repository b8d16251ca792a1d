/// <summary>
/// Stage ids of a reply's stage list; MAX (no stage has it) ends the list.
/// </summary>
public enum eSTAGE : short
{
	MAX = short.MaxValue,
}
