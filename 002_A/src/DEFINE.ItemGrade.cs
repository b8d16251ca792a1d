/// <summary>
/// Item grades and ranks from which a weapon model shows its grade or upgrade effect, and the
/// hand bones the effects hang on (InventoryBox).
/// </summary>
public static class DEFINE
{
	public const int ITEM_GRADE_4 = 4;
	public const int ITEM_GRADE_5 = 5;
	public const int ITEM_GRADE_7 = 7;

	public const int ITEM_RANK_2 = 2;
	public const int ITEM_RANK_4 = 4;
	public const int ITEM_RANK_6 = 6;
	public const int ITEM_RANK_8 = 8;
	public const int ITEM_RANK_10 = 10;

	public const string RESID_RIGHTHAND = "Bip01 R Hand";
	public const string RESID_LEFTHAND = "Bip01 L Hand";
}
