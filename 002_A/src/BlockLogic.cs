using UnityEngine;
using System;

public class BlockLogic : AbstractLogic {
	public int maxHP = 0;
	public string resourceName = String.Empty;
	
	protected override void Awake(){
		base.Awake();
		AppearanceObject appearance = GetComponentFromChildOrParents<AppearanceObject>(false);
		psPool.Setting(resourceName, false);
		parameter = GetComponentFromChildOrParents<Parameter>(false);
		parameter.Setting(maxHP);
		parameter.InitializeAwake(maxHP);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public override void SetNetworkState(int state, int hp) {
		Logger.Instance.DE_LOG(holder.OID + "->" + name + ".SetState=" + state + ",damage=" + hp);
		parameter.SetHP(hp);
		psPool.Stop();
	}
	
	public override void ChangeNetworkState(int state, int hp, int damage) {
		// Updates arriving during a transition are dropped, not queued.
		if (inTransition)
			return;
		// A negative hp from the network is ignored and applies no damage.
		if (hp < 0)
			return;
		ReceiveDamage(hp, damage, null);
	}
	
	protected override void ReceiveDamage(int resultHP, int damage, System.Collections.Generic.List<float> displayFrames = null, int element = 0, float elementResistance = 0) {
		base.ReceiveDamage(resultHP, damage, displayFrames, element, elementResistance);
		psPool.Stop();
	}
	
	public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, HitType hit){
		// A dead block ignores every hit, including the miss effect.
		if (state == AbstractLogic.State.DEAD)
			return;
		if (hit == HitType.MISS){
			float hatchHeight = attacker.GetHatchHeight();
			Vector3 effectPos = new Vector3(0.0F, hatchHeight, 0.0F);
			bool a;
			ActionObject.ShowPrefabEffect(gameObject, new SceneResources.Prefab[]{SceneResources.Prefab.EFC_MISS}, new Vector3[]{effectPos}, out a, EFFECT_DURATION, true, true, EFFECT_FADEOUT_MIN, EFFECT_FADEOUT_MAX);
		} else {
			int damage = attacker.GetComponent<Parameter>().GetAtkMotionDmg(parameter, ref fullSkillData.skillData, hit);
			// Clamped at zero: with maxHP 50 and damage 80, resultHP is 0, never negative.
			int resultHP = Mathf.Max(0, parameter.MAX_HP - damage);
			bool damageShown = false;
			if (!MainManager.Instance.clientOnly) {
				damageShown = Network.Instance.SendComponentDamage(networkID.classType, networkID.id, transform.position, attackAction.actionID, attackAction.idx, hit, damage, resultHP);
			}
			// Damage is applied locally only when the network send did not report it shown, so a
			// client-only game always applies it here.
			if (!damageShown)
				ReceiveDamage(resultHP, damage);
			// The blocked effect is shown only while the block survives the hit; a hit leaving 0
			// HP shows none.
			if (resultHP > 0) {
				float hatchHeight = attacker.GetHatchHeight();
				Vector3 effectPos = new Vector3(0.0F, hatchHeight, 0.0F);
				bool a;
				ActionObject.ShowPrefabEffect(gameObject, new SceneResources.Prefab[]{SceneResources.Prefab.EFC_BLOCKED}, new Vector3[]{effectPos}, out a, EFFECT_DURATION, true, true, EFFECT_FADEOUT_MIN, EFFECT_FADEOUT_MAX);
			}
		}
	}
	
	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect) {
		// Returns -1 for every target and effect.
		return -1;
	}
}
