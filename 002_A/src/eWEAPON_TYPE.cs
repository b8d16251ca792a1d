/// <summary>
/// Equipment slots of a reply's item list; MAX (past every slot) ends the list.
/// </summary>
public enum eWEAPON_TYPE : byte
{
	MAX = byte.MaxValue,
}
