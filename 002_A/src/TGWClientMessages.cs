/// <summary>
/// Names of the messages the item scroll view sends to the list manager beside it
/// (ItemScrollManager → the *ListManager/*ScrollManager on the same object).
/// </summary>
public static class TGWClientMessages
{
	public const string INIT_ITEM_SCROLLVIEW = "ScrollMangerReady";
	public const string SHOW_ITEM_SCROLLVIEW = "SetData";
	public const string MASTER_SCROLLVIEW_REACH_END = "InvokeEndOfList";
}
