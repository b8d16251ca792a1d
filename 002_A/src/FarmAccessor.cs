/// <summary>
/// DummyItemID marks "no one item asked for" in the produce list (PlasmaProduceUIScrollItemManager).
/// </summary>
public static class FarmAccessor
{
	public const int DummyItemID = -1;
}
