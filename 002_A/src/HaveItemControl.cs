/// <summary>
/// Loot kinds of a part option (CommonUIItemSlot.GetTypeIconName picks the icon of each).
/// </summary>
public static class HaveItemControl
{
	public const int TAG_LOOT_ATTACK_GOLD = 1;
	public const int TAG_LOOT_ATTACK_PLASMA = 2;
	public const int TAG_LOOT_ATTACK_TICKET = 3;
	public const int TAG_LOOT_ATTACK_GEM = 4;
	public const int TAG_LOOT_ATTACK_HEART = 5;
}
