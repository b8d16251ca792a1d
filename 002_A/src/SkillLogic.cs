/// <summary>
/// The link between a skill's table row and the action that plays it.
/// </summary>
public static class SkillLogic
{
	/// <summary>
	/// The button action of the skill in the local player's skill slots (the first slot is action
	/// 16, as the character's skill buttons are set up), or NONE when no slot holds it.
	/// </summary>
	public static ActionIndex GetActionIndexFromSkillDB(int skillID)
	{
		Player me = Network.Instance.GetMyInfo();
		if (me == null)
		{
			return ActionIndex.NONE;
		}
		for (int i = 0; i < 5; i++)
		{
			if (me.GetSkillIDFromSlotIndex(i, true) == skillID)
			{
				return (ActionIndex)(16 + i);
			}
		}
		return ActionIndex.NONE;
	}
}
