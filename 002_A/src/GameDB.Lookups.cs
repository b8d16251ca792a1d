using System.Collections.Generic;

/// <summary>
/// Look-ups that callers name under the build's obfuscated names, and the box effect ids.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>
	/// Box effects whose finish event carries the box id as its data.
	/// </summary>
	public enum BoxEffectID
	{
		box_1023 = 1023,
		box_2009 = 2009,
		box_2010 = 2010
	}

	/// <summary>
	/// The settings table (its contact and community addresses are read from it).
	/// </summary>
	public OtherData GetOtherDataTable()
	{
		return _tOtherData;
	}

	/// <summary>
	/// The skill row of an id, as GetData gives it.
	/// </summary>
	public bool TryGetSkillData(int nSkillID, out Skills skill)
	{
		return GetData(nSkillID, out skill);
	}

	public partial struct SAttackResource
	{
		/// <summary>
		/// The attack entry of a skill resource name among a character's attack entries; false
		/// when the character has none under that name.
		/// </summary>
		public static bool TryGetAttackResource(string resourceName, Dictionary<string, SAttackResource> skills, out SAttackResource attackResource)
		{
			if (skills != null && resourceName != null && skills.TryGetValue(resourceName, out attackResource))
				return true;

			attackResource = new SAttackResource();
			return false;
		}
	}

	/// <summary>
	/// A class's attack series: the resource names of its particle skills (Type2
	/// SKILL_TYPE2_PARTICLE), in name order, as the skill table's load gathers them.
	/// </summary>
	public bool GetData(int _nClassID, out List<SkillResourceName> _dataSkillResourceNames)
	{
		return _tSkillResourceNames.TryGetValue(_nClassID, out _dataSkillResourceNames);
	}
}
