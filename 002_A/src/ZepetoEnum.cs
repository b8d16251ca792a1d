namespace ZepetoEnum
{
	/// <summary>
	/// Item ids the inventory reader treats apart (InvenRefreshCommand): a care item carries its
	/// count, rank and parts on the wire. The shipped item tables hold no care item, so its id is
	/// one that no table item has.
	/// </summary>
	public enum ITEM
	{
		CARE_ITEM = 1,
	}
}
