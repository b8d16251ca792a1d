using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle talk of a character: which lines are on (by their tags) and the line a skill
/// effect starts.
/// </summary>
public class CommandsController : MonoBehaviour
{
	public const string TAG_DOG = "dog";
	public const string TAG_DOG_DEATH = "dog_death";
	public const string SAY_BATTLE_SKILLEFFECT_START_DOG = "battle_skilleffect_start_dog";
	public const string SAY_BATTLE_SKILLEFFECT_START_CAT = "battle_skilleffect_start_cat";
	public const string SAY_BATTLE_SKILLEFFECT_START_COW = "battle_skilleffect_start_cow";
	/// <summary>The talk is said when the effect hits.</summary>
	public const int EFFECT_HIT = 1;

	private List<string> enabledTags = new List<string>();
	private string currentSay;
	private int currentEffectType;
	private bool sayOnce;
	private int sayTiming;

	public void ResetTalkTags()
	{
		enabledTags.Clear();
		currentSay = null;
	}

	/// <summary>
	/// The talk say is on for the effect type, with the lines of the given tags.
	/// </summary>
	public void EnableTalkByTags(string say, int effectType, bool once, int timing, List<string> tags)
	{
		currentSay = say;
		currentEffectType = effectType;
		sayOnce = once;
		sayTiming = timing;
		if (tags != null)
		{
			enabledTags.AddRange(tags);
		}
	}

}
