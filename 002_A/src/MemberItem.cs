/// <summary>
/// How many item records a visit reply holds at most: one per worn part (ItemPart 0..9).
/// </summary>
public static class MemberItem
{
	public const int MEM_VISIT_COUNT = 10 * CommonItem.CHAR_COMMON_BUFFER_SIZE;
}
