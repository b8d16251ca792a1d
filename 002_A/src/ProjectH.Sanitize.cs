namespace ProjectH.Sanitize
{
	/// <summary>
	/// Bounds of the item values that the client checks.
	/// </summary>
	public static class TamperingLimitValues
	{
		/// <summary>
		/// The PEB rates per grade are percentages of the enchant PEB.
		/// </summary>
		public const int ITEM_UPGRADE_PEB_MAX = 100;
		/// <summary>
		/// The melt experience per rank is a percentage of the item's melt experience.
		/// </summary>
		public const int UPGRADE_MATERIAL_CUR_MAX = 100;
	}
}
