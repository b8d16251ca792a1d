/// <summary>
/// Kinds of a partner icon's slot (CommonUIPartnerIcon): a plain one, the leader's, or a slot
/// that joins combat; the battle slot number a partner is given.
/// </summary>
public enum PARTNER_SLOT_TYPE
{
	SLOT_NORMAL = 0,
	SLOT_LEADER = 1,
	SLOT_JOIN_COMBAT = 2,
}
