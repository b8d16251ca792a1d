using UnityEngine;

/// <summary>
/// The hit types a defended attack gets.
/// </summary>
public static class DefencesHitType
{
	/// <summary>
	/// An invincible target defends the skill.
	/// </summary>
	public static HitType GetDefenseHitType(Parameter target, ref GameDB.Skills skillData)
	{
		return target != null && target.IsInvincible(ref skillData) ? HitType.DEFENSE : HitType.DEFAULT;
	}

	public static HitType GetBasicAttackDefaultHitType(Parameter target, ref GameDB.Skills skillData)
	{
		return GetDefenseHitType(target, ref skillData);
	}
}
