using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The steps the kinds of character (player, monster, partner, NPC, jail, prop, barricade, air
/// room) take over, with what a plain character does in each.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// After its death a character waits for the death delay, then leaves the stage.
	/// </summary>
	protected virtual IEnumerator AfterDeath()
	{
		float delay = GetDelayDeathTime();
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		OnCompleteDeath();
	}

	protected virtual float GetDelayDeathTime() { return GetDelayTime(); }

	/// <summary>
	/// The after-death steps under the name PrepareCoroutine starts them by (at a stage player's
	/// Awake): a character that is not dead leaves at once; a dead one takes its AfterDeath.
	/// </summary>
	protected IEnumerator AfterDead(AttackUpdateParam param)
	{
		if (!IsDead())
		{
			yield break;
		}
		yield return StartCoroutine(AfterDeath());
	}

	/// <summary>
	/// Damage that bypasses the attack rolls: a barrier takes it first unless it is ignored.
	/// </summary>
	public virtual void ForceToDamage(int damage, bool ignoreBarrier = false, int element = 0, float elementResistance = 0)
	{
		if (parameter == null || IsDead())
		{
			return;
		}
		if (!ignoreBarrier && barrierHP > 0)
		{
			int absorbed = Mathf.Min(barrierHP, damage);
			barrierHP -= absorbed;
			damage -= absorbed;
		}
		ReceiveDamage(parameter.GetHP() - damage, damage, null, element, elementResistance);
	}

	/// <summary>
	/// A character put on the stage comes to life and stands idle.
	/// </summary>
	public virtual void OnSpawned()
	{
		isDead = false;
		ChangeState(LogicState.IDLE);
	}

	/// <summary>
	/// With no condition of its own, a character appears at once.
	/// </summary>
	public virtual void CheckAppearCondition()
	{
		if (state == LogicState.APPEAR)
		{
			ChangeState(LogicState.IDLE);
		}
	}

	protected virtual void HideEffects()
	{
		DestroyFireEffect();
	}

	public virtual void MakeCollider()
	{
		if (collider == null)
		{
			gameObject.AddComponent<CapsuleCollider>();
		}
	}

	public virtual void MakeCollisionForMesh()
	{
		MakeCollider();
	}

	public virtual void MakeCollisionForHideAndSeek()
	{
		MakeCollider();
	}

	public virtual void TransformToNetworkObject()
	{
		if (networkObject == null)
		{
			networkObject = gameObject.AddComponent<NetworkObject>();
		}
	}

	public virtual void SetupModel()
	{
		if (appearanceObject != null)
		{
			appearanceObject.ResetAppearance();
		}
	}

	public virtual void RefreshModel()
	{
		SetupModel();
	}

	/// <summary>
	/// A character comes back where it died.
	/// </summary>
	protected virtual Vector3 GetResurrectionPosition()
	{
		return resurrectionPosition;
	}

	/// <summary>
	/// The summoned monster takes its summoner's target.
	/// </summary>
	protected virtual void FindSummonMonsterAggroTarget(AbstractLogic target)
	{
		if (target != null && IsAttackableTarget(target))
		{
			attackTarget = target;
		}
	}

	protected virtual float RateSpeedup() { return 1f; }

	protected virtual float GetOncePerAnimatingTimeRatio(ActionIndex actIndex, float animeSpeed) { return animeSpeed; }

	/// <summary>
	/// Whether the player's state lets this character change its own; a plain character always
	/// may.
	/// </summary>
	protected virtual bool PlayerStateChangeTest() { return true; }

	/// <summary>
	/// The effect of the character's action (a touch, an unlock) plays.
	/// </summary>
	public virtual void EffectAction()
	{
		if (actionObject != null)
		{
			actionObject.SetAction(ActionIndex.ACTION1);
		}
	}

	/// <summary>
	/// The others are told this character was killed.
	/// </summary>
	public virtual void SendKillNetworkMessage()
	{
		if (networkObject != null)
		{
			Network.Instance.SendComponentOut(networkObject.classType, NUID.ToInt(networkObject.networkID));
		}
	}

	public virtual void DoForceOpenProp() { BeDead(); }

	public virtual void InitPropResource() { SetupModel(); }

	public virtual void OnResourceReady() { RefreshHPBar(); }

	public virtual void OnConditionChanged() { RefreshStateObject(true); }

	public virtual void OnCompleted() { ToIdle(); }
}
