/*
 * Sets up a destructible block and keeps its HP and particle effect in step with hits and network
 * updates. On Awake it spawns the effect named by resourceName with emission off, finds its
 * Parameter and sets it from maxHP; parameter is assigned there, so later calls need Awake to have
 * run. A local hit either shows a miss effect, or computes damage, reports it over the network
 * unless client-only, and applies it locally when the send did not show it. Network updates set HP
 * or apply damage, and each change stops the particles.
 */
using UnityEngine;
using System;

public class BlockLogic : AbstractLogic {
	public int maxHP = 0;
	public string resourceName = String.Empty;
	
	protected override void Awake(){
		base.Awake();
		AppearanceObject appearance = GetComponentFromChildOrParents<AppearanceObject>(false);
		// The first use of psPool creates the pool, and false keeps emission off after spawning.
		psPool.Setting(resourceName, false);
		parameter = GetComponentFromChildOrParents<Parameter>(false);
		parameter.Setting(maxHP);
		parameter.InitializeAwake(maxHP);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public override void SetNetworkState(int state, int hp) {
		Logger.Instance.DE_LOG(networkObject.networkID + "->" + name + ".SetState=" + state + ",damage=" + hp);
		parameter.SetHP(hp);
		psPool.Stop();
	}
	
	public override void ChangeNetworkState(int state, int hp, int damage) {
		if (inTransition)
			return;
		// A negative HP from the network is ignored, so no damage is applied.
		if (hp < 0)
			return;
		ReceiveDamage(hp, damage, null);
	}
	
	protected override void ReceiveDamage(int resultHP, int damage, System.Collections.Generic.List<float> displayFrames = null, int element = 0, float elementResistance = 0) {
		base.ReceiveDamage(resultHP, damage, displayFrames, element, elementResistance);
		psPool.Stop();
	}
	
	public override void BeAttacked(AbstractLogic attacker, ActionIndex attackAction, ref AbstractLogic.SFullSkillData fullSkillData, HitType hit){
		if (state == LogicState.DEATH)
			return;
		if (hit == HitType.MISS){
			float hatchHeight = attacker.GetHatchHeight();
			Vector3 effectPos = new Vector3(0.0F, hatchHeight, 0.0F);
			bool a;
			ActionObject.ShowPrefabEffect(gameObject, new SceneResources.Prefab[]{SceneResources.Prefab.EFC_MISS}, new Vector3[]{effectPos}, out a, EFFECT_DURATION, true, true, EFFECT_FADEOUT_MIN, EFFECT_FADEOUT_MAX);
		} else {
			int damage = attacker.GetComponent<Parameter>().GetAtkMotionDmg(parameter, ref fullSkillData.skillData, hit);
			// The result is counted down from MAX_HP, not current HP: with MAX_HP 100 and damage
			// 30 it is 70 on every such hit.
			int resultHP = Mathf.Max(0, parameter.MAX_HP - damage);
			bool damageShown = false;
			if (!MainManager.Instance.clientOnly) {
				// The send's return value decides whether local damage is still applied, so the
				// same hit is not applied twice.
				damageShown = Network.Instance.SendComponentDamage(networkObject.classType, networkObject.networkID, transform.position, (int)attackAction, 0, (int)hit, damage, resultHP, (int)state);
			}
			if (!damageShown)
				ReceiveDamage(resultHP, damage);
			// The blocked effect only plays while the block survives the hit.
			if (resultHP > 0) {
				float hatchHeight = attacker.GetHatchHeight();
				Vector3 effectPos = new Vector3(0.0F, hatchHeight, 0.0F);
				bool a;
				ActionObject.ShowPrefabEffect(gameObject, new SceneResources.Prefab[]{SceneResources.Prefab.EFC_BLOCKED}, new Vector3[]{effectPos}, out a, EFFECT_DURATION, true, true, EFFECT_FADEOUT_MIN, EFFECT_FADEOUT_MAX);
			}
		}
	}
	
	public override int CanGiveTargetEffect(NetworkObject target, int targetEffect) {
		// Returns -1 for any target and effect.
		return -1;
	}

	// The hit effects' playback: normal speed, the effect's own length, its only prefab.
	const float EFFECT_DURATION = 1.0F;
	const float EFFECT_FADEOUT_MIN = 0.0F;
	const int EFFECT_FADEOUT_MAX = -1;

	// The block's particle effect (resourceName), stopped when its state or HP changes.
	BlockParticlePool particlePool;
	/// <summary>
	/// Created on first access, so no pool exists until something uses it.
	/// </summary>
	BlockParticlePool psPool { get { return particlePool ?? (particlePool = new BlockParticlePool(transform)); } }

	// A block in transition drops network updates; nothing in this game puts one in transition.
	bool inTransition = false;

	/// <summary>
	/// The component on this object, else on a child, else on the nearest parent that has one.
	/// </summary>
	T GetComponentFromChildOrParents<T>(bool includeInactive) where T : Component {
		// Unity's GetComponentsInChildren also checks this object itself, so its own component
		// wins over a child's.
		T[] found = GetComponentsInChildren<T>(includeInactive);
		if (found.Length > 0)
			return found[0];
		for (Transform parent = transform.parent; parent != null; parent = parent.parent) {
			T component = parent.GetComponent<T>();
			if (component != null)
				return component;
		}
		return null;
	}

	/// <summary>
	/// The particle systems of one effect prefab, made under the block and played or stopped
	/// together.
	/// </summary>
	class BlockParticlePool {
		Transform owner;
		ParticleSystem[] systems = new ParticleSystem[0];

		public BlockParticlePool(Transform owner) {
			this.owner = owner;
		}

		public void Setting(string resourceName, bool play) {
			if (string.IsNullOrEmpty(resourceName))
				return;
			// With an empty name or a failed load, systems stays empty and Stop does nothing.
			GameObject prefab = AbstractSingleton<ResourceManager>.Instance.Load(resourceName, typeof(GameObject), false, null) as GameObject;
			if (prefab == null)
				return;
			GameObject effect = (GameObject)UnityEngine.Object.Instantiate(prefab);
			// The effect follows the block and sits at its origin.
			effect.transform.parent = owner;
			effect.transform.localPosition = Vector3.zero;
			systems = effect.GetComponentsInChildren<ParticleSystem>(true);
			foreach (ParticleSystem system in systems)
				system.enableEmission = play;
		}

		public void Stop() {
			foreach (ParticleSystem system in systems)
				system.enableEmission = false;
		}
	}
}
