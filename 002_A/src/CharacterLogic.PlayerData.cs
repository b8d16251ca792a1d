using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character's player data, its targets and its skill clips.
/// </summary>
public partial class CharacterLogic : AbstractLogic
{
	/// <summary>
	/// The targets the current skill found, reused from one attack to the next.
	/// </summary>
	protected List<AbstractLogic> availableTargets;

	/// <summary>
	/// The character's network object: whose character it is, its class and id.
	/// </summary>
	protected NetworkObject characterInfo { get { return networkObject; } }

	/// <summary>
	/// The player the character is made of; outside a UI view the parameters follow its level (with
	/// full HP, as a monster's setup gives it) and the character takes its class's resource.
	/// </summary>
	public virtual void SetPlayerData(Player d, bool forUI = false, bool use3DResource = true, bool forCreation = false)
	{
		this._player = d;
		if (!forUI && d != null && base.parameter != null)
		{
			base.parameter.SetLV(d.level);
			base.RefreshParameter(true);
			// The class's row names the character's resource: its look and its attacks' clips.
			if (use3DResource && base.appearanceObject != null && AbstractSingleton<GameDB>.Instance.GetData(d.byClass, out this._status, false))
			{
				AbstractSingleton<GameDB>.Instance.GetData(this._status.Resource, out this.characterResource);
				base.appearanceObject.LoadModel(this._status.Resource);
			}
			// The character is set up from its data: its skills (and, for the own character, the
			// HUD's buttons, which a subclass then fills further).
			AfterCharacterCreated(d.byClass, this.characterInfo.IsMyCharacter());
		}
	}

	/// <summary>
	/// The parameters are worked out again from the player data and the look is set up anew.
	/// </summary>
	public void RefreshCharacter(bool isMine)
	{
		if (base.parameter != null)
		{
			base.RefreshParameter(false);
		}
		if (base.appearanceObject != null)
		{
			base.appearanceObject.ResetAppearance();
		}
	}

	/// <summary>
	/// Each skill's clip plays for its button action (from 16, in the list's order); the class's
	/// attack series (its particle skills) plays from the first attack, so each attack has its skill.
	/// </summary>
	protected void InsertAnimationClip(bool isMine, List<GameDB.SkillResourceName> skills, ActionIndex idleAction, bool loopIdle)
	{
		if (this.actionObject == null || skills == null)
		{
			return;
		}
		List<GameDB.SkillResourceName> attackSerial;
		if (base.appearanceObject != null && AbstractSingleton<GameDB>.Instance.GetData(this._player.byClass, out attackSerial))
		{
			base.appearanceObject.SetupSkillAnimation(this.actionObject, attackSerial, ActionIndex.ATTACK1);
		}
		for (int i = 0; i < skills.Count; i++)
		{
			GameDB.SkillResourceName skill = skills[i];
			this.actionObject.MapActionIndex((ActionIndex)(16 + i), skill.resource, false, null, 0f, skill.ID, skill.methodName ?? string.Empty);
		}
	}

	/// <summary>
	/// An enemy of a character is a monster.
	/// </summary>
	public bool IsEnemyTarget(AbstractLogic target)
	{
		if (target == null || target.GetNetworkObject() == null)
		{
			return false;
		}
		return target.GetNetworkObject().classType == ComponentType.MONSTER;
	}

	public void RemoveBuffAll()
	{
		base.RemoveAllEffects();
	}

	/// <summary>
	/// How close the character comes to an enemy: its attack distance.
	/// </summary>
	public float GetEnemyDistance()
	{
		return this.getAttckDistance();
	}
}
