/// <summary>
/// The end of an indexed list in a reply.
/// </summary>
public enum END_PACKET_IDX : short
{
	PACKET_IDX_END = -1,
}
