/*
 * Recomputes a unit's parameters from its active skill effects, drives a transparency "blink" on
 * its renderers, and estimates whether it would outlast the units attacking it. RefreshParameter
 * resets the parameter object, lets subclasses rebuild it, then reapplies skill effects, masking
 * out any display bits the unit is immune to. Blinking runs in order: renderers are gathered once,
 * each material's shader, colours and render queue are recorded, and materials are switched to a
 * transparent toon shader whose alpha is then set. Turning the blink off puts the recorded values
 * back. SetBlink and PlayLobby run these steps through named coroutines, so a new call can cancel
 * a pending one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class AbstractLogic : MonoBehaviour {
	/// <summary>
	/// Arguments handed to the delayed blink coroutine: the alpha to apply and the seconds to wait
	/// before applying it.
	/// </summary>
	protected class BlinkData
	{
		public BlinkData(float teinte, float waitTim)
		{
			Teinte = teinte;
			WaitTime = waitTim;
		}
		
		public float Teinte;
		public float WaitTime;
	}
	
	/// <summary>
	/// True only for the four statuses DEAD, OUT_OF_CIRCLE, TIME_OVER and WIN; every other value,
	/// including NONE, gives false.
	/// </summary>
	public static bool IS_BATTLE_STATUS(int status)
	{
		return (status == (int)AbstractLogic.BattleStatus.DEAD || status == (int)AbstractLogic.BattleStatus.OUT_OF_CIRCLE || status == (int)AbstractLogic.BattleStatus.TIME_OVER || status == (int)AbstractLogic.BattleStatus.WIN);
	}
	
	/// <summary>
	/// Returns 3 when the target is missing or inactive in the hierarchy. Returns 1 when the effect
	/// is refused: the target is out of battle, its status is NONE, or a duplicate-type effect
	/// would land on this unit itself or on a target already showing that effect bit. Returns 0
	/// otherwise.
	/// </summary>
	public virtual int CanGiveTargetEffect(NetworkObject target, int targetEffect)
	{
		if (target == null || !target.gameObject.activeInHierarchy)
		{
			return 3;
		}
		AbstractLogic abstractLogic = target.GetLogic();
		bool flag = IsEffectDuplicate(targetEffect);
		return (abstractLogic.IsOutOfBattle() || abstractLogic.GetBattleStatus() == AbstractLogic.BattleStatus.NONE || (flag && (this.networkObject.networkID == target.networkID || (abstractLogic.GetSkillEffectDisplayFlag() & targetEffect) != 0))) ? 1 : 0;
	}
	
	/// <summary>
	/// Clears originalFlag from skillEffectFlag only when the bit is set and either the parameter
	/// or the effect grants immunity for targetMode. For example, flags 6 with immunity to 4 become
	/// 2.
	/// </summary>
	private void ProcessSkillEffect(AbstractLogic.SkillEffect effect, ref int skillEffectFlag, int originalFlag, int targetMode)
	{
		if ((skillEffectFlag & originalFlag) != 0 && (this.parameter.IsImmune(targetMode) || effect.HasImmune(targetMode)))
		{
			skillEffectFlag &= ~originalFlag;
			if (Logger.ENABLE_LOG)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.SKILL_EFFECT_NAME + originalFlag + " > ignored name: " + base.name);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds skillEffectDisplayBits from zero as the OR of each effect's display flag, after
	/// bits 2, 4 and 8 are each dropped if the unit is immune. Passing true leaves the stats
	/// untouched and refreshes only the bits.
	/// </summary>
	private void RecalcSkillEffectParameter(bool onlyDisplayFlag)
	{
		this.skillEffectDisplayBits = 0;
		if (this.skillEffects != null)
		{
			for (int i = 0; i < this.skillEffects.Count; i++)
			{
				AbstractLogic.SkillEffect skillEffect = this.skillEffects[i];
				int targetMode = skillEffect.skillData.GetDisplayFlag(skillEffect.targetMode);
				this.ProcessSkillEffect(skillEffect, ref targetMode, 2, 2);
				this.ProcessSkillEffect(skillEffect, ref targetMode, 4, 4);
				this.ProcessSkillEffect(skillEffect, ref targetMode, 8, 8);
				if (!onlyDisplayFlag)
				{
					// Each effect's skill data is applied to the freshly reset parameter, so this
					// must run after ResetParameter and RefreshParameterBody.
					this.parameter.SetSkillData(ref skillEffect.skillData, skillEffect.targetMode);
				}
				this.skillEffectDisplayBits |= targetMode;
			}
		}
	}
	
	public void RefreshParameter(bool isHpRecalc)
	{
		// HP is read before the reset because ResetParameter may change it.
		int nowHP = this.parameter.GetHP();
		this.parameter.ResetParameter();
		this.RefreshParameterBody();
		this.RecalcSkillEffectParameter(false);
		if (isHpRecalc)
		{
			this.parameter.RecalcHPMPFromParameter();
		}
		else
		{
			// Keeps current HP but caps it at the new maximum. For example, HP 120 with a new
			// MAX_HP of 100 becomes 100.
			this.parameter.SetHPMP(Mathf.Min(nowHP, this.parameter.MAX_HP));
		}
		this.AfterRefreshParameter();
	}
	
	protected virtual void RefreshParameterBody()
	{
	}
	
	protected virtual void AfterRefreshParameter()
	{
	}
	
	/// <summary>
	/// Uses the appearance object's resource body when there is one, otherwise this unit's own
	/// GameObject.
	/// </summary>
	private GameObject GetResourceObject()
	{
		GameObject gameObject = base.gameObject;
		if (this.appearanceObject != null && this.appearanceObject.GetResourceBody() != null)
		{
			gameObject = this.appearanceObject.GetResourceBody();
		}
		return gameObject;
	}
	
	/// <summary>
	/// Runs only while the cache is null, so renderers added to the model later are not picked up.
	/// Renderers with a particle system are skipped, as are renderers whose material name contains
	/// the excluded blink-material text.
	/// </summary>
	protected void CacheMeshObject()
	{
		if (this.cachedMeshRenderers == null)
		{
			GameObject resourceObject = this.GetResourceObject();
			Renderer[] componentsInChildren = resourceObject.GetComponentsInChildren<Renderer>();
			List<Renderer> list = new List<Renderer>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Renderer renderer = componentsInChildren[i];
				if (!(renderer.particleSystem != null))
				{
					if (!(renderer.material != null) || !renderer.material.name.Contains(CONSTANTS.EXCLUDED_BLINK_MATERIAL))
					{
						list.Add(renderer);
					}
				}
			}
			this.cachedMeshRenderers = list.ToArray();
		}
	}
	
	/// <summary>
	/// Snapshots the shader, colour, outline colour and render queue of every material, keyed by
	/// the Material instance, so RestoreMaterials can find each one by reference. It clears any
	/// earlier snapshot first.
	/// </summary>
	private Renderer[] CacheMaterials()
	{
		this.CacheMeshObject();
		if (this.cachedMaterials == null)
		{
			this.cachedMaterials = new Dictionary<Material, AbstractLogic.CachedMaterial>();
		}
		else
		{
			this.cachedMaterials.Clear();
		}
		Renderer[] meshObject = this.cachedMeshRenderers;
		for (int i = 0; i < meshObject.Length; i++)
		{
			Renderer renderer = meshObject[i];
			if (renderer != null)
			{
				Material[] materials = renderer.materials;
				for (int j = 0; j < materials.Length; j++)
				{
					Material material = materials[j];
					// White is stored when a shader lacks the property; RestoreMaterials writes a
					// colour back only where the property exists.
					Color white = Color.white;
					Color white2 = Color.white;
					if (material.HasProperty("_Color"))
					{
						white = material.color;
					}
					if (material.HasProperty("_OutLineColor"))
					{
						white2 = material.GetColor("_OutLineColor");
					}
					this.cachedMaterials[material] = new AbstractLogic.CachedMaterial(material.shader, white, white2, material.renderQueue);
				}
			}
		}
		return meshObject;
	}
	
	/// <summary>
	/// Writes each recorded shader, colour, outline colour and render queue back onto the materials
	/// found in the snapshot, then empties it. Materials not in the snapshot are left as they are.
	/// </summary>
	private void RestoreMaterials()
	{
		this.CacheMeshObject();
		this.blinkMode = AbstractLogic.BlinkMode.NONE;
		if (this.cachedMaterials != null)
		{
			if (this.cachedMaterials.Count > 0)
			{
				Renderer[] meshObject = this.cachedMeshRenderers;
				for (int i = 0; i < meshObject.Length; i++)
				{
					Renderer renderer = meshObject[i];
					if (!(renderer == null))
					{
						Material[] materials = renderer.materials;
						for (int j = 0; j < materials.Length; j++)
						{
							Material material = materials[j];
							AbstractLogic.CachedMaterial cachedMaterial;
							if (this.cachedMaterials.TryGetValue(material, out cachedMaterial))
							{
								material.shader = cachedMaterial.shader;
								if (material.HasProperty("_Color"))
								{
									material.color = cachedMaterial.color;
								}
								if (material.HasProperty("_OutLineColor"))
								{
									material.SetColor("_OutLineColor", cachedMaterial.color2);
								}
								material.renderQueue = cachedMaterial.renderQueue;
							}
						}
					}
				}
			}
		}
		this.cachedMaterials.Clear();
	}
	
	/// <summary>
	/// Repeated on or off requests return early. This stops a second "on" from overwriting the
	/// snapshot with values that are already transparent.
	/// </summary>
	public void SetBlinkMode(bool isOn)
	{
		if (isOn && this.blinkMode != AbstractLogic.BlinkMode.NONE)
		{
			return;
		}
		if (!isOn && this.blinkMode == AbstractLogic.BlinkMode.NONE)
		{
			return;
		}
		if (isOn)
		{
			this.blinkMode = AbstractLogic.BlinkMode.USE_SHADER;
			Shader shader = Shader.Find(CONSTANTS.SIMPLE_TOON_TRANSPARENT_SHADER);
			// The snapshot has to be taken before the shader is swapped below, or the original
			// shaders would be lost.
			Renderer[] meshObject = this.CacheMaterials();
			if (this.blinkMaterials == null)
			{
				this.blinkMaterials = new List<Material>();
			}
			else
			{
				this.blinkMaterials.Clear();
			}
			for (int i = 0; i < meshObject.Length; i++)
			{
				Renderer renderer = meshObject[i];
				if (renderer != null)
				{
					bool flag = false;
					Material[] materials = renderer.materials;
					for (int j = 0; j < materials.Length; j++)
					{
						Material material = materials[j];
						// Each changed material is kept so SetMeshTransparentAlpha can update it
						// without going through the renderers again.
						this.blinkMaterials.Add(material);
						material.shader = shader;
						if (flag)
						{
							material.renderQueue = RQ.NON_CLONED_TRANSPARENT_BLINKED;
						}
						else
						{
							material.renderQueue = RQ.CLONED_TRANSPARENT_BLINKED;
						}
					}
				}
			}
		}
		else
		{
			this.RestoreMaterials();
		}
	}
	
	/// <summary>
	/// Changes only the alpha channel and keeps RGB. It does nothing unless blinking is on in
	/// shader mode, and it uses the renderer cache only when the blink material list is empty.
	/// </summary>
	public void SetMeshTransparentAlpha(float a)
	{
		if (this.blinkMode != AbstractLogic.BlinkMode.USE_SHADER)
		{
			return;
		}
		if (this.blinkMaterials != null)
		{
			if (this.blinkMaterials.Count > 0)
			{
				for (int i = 0; i < this.blinkMaterials.Count; i++)
				{
					Material material = this.blinkMaterials[i];
					if (material != null)
					{
						Color color = material.color;
						color.a = a;
						material.color = color;
					}
				}
				return;
			}
		}
		Renderer[] meshObject = this.cachedMeshRenderers;
		for (int j = 0; j < meshObject.Length; j++)
		{
			Renderer renderer = meshObject[j];
			if (renderer != null)
			{
				Material[] materials = renderer.materials;
				for (int k = 0; k < materials.Length; k++)
				{
					Material material2 = materials[k];
					Color color2 = material2.color;
					color2.a = a;
					material2.color = color2;
				}
			}
		}
	}
	
	/// <summary>
	/// Waits first if a delay was given, then switches on blinking and applies the requested alpha.
	/// </summary>
	private IEnumerator BlinkBody(AbstractLogic.BlinkData data)
	{
		if (data.WaitTime > 0f)
		{
			yield return AbstractSingleton<BundleManager>.Instance.WaitForSeconds(data.WaitTime);
		}
		this.SetBlinkMode(true);
		this.SetMeshTransparentAlpha(data.Teinte);
		yield break;
	}
	
	public void SetBlink(bool isOn, float teinte, float waitTime = 0f)
	{
		// Any blink coroutine started under this name is stopped first, so a pending delayed blink
		// never fires after a newer call, including an "off" call.
		this.StopCoroutine(CONSTANTS.ANONYMOUS_COROUTINE_BLINK);
		if (isOn)
		{
			Coroutine coroutine = this.StartCoroutine(CONSTANTS.ANONYMOUS_COROUTINE_BLINK, new AbstractLogic.BlinkData(teinte, waitTime));
		}
		else
		{
			this.SetBlinkMode(false);
		}
	}
	
	/// <summary>
	/// SetBlink returns at once, so the blink appears after 0.1 s at alpha 0.25 and is turned off
	/// 0.4 s after this coroutine starts.
	/// </summary>
	private IEnumerator PlayLobby()
	{
		this.SetBlink(true, 0.25f, 0.1f);
		yield return new WaitForSeconds(0.4f);
		this.SetBlink(false, 0f, 0f);
		yield break;
	}
	
	public void RefreshStateObject(bool isForce = true)
	{
		if (this.actionObject)
		{
			this.StopCoroutine(CONSTANTS.ANONYMOUS_COROUTINE_PLAY_LOBBY);
			if (isForce)
			{
				// Unity cannot start coroutines on an inactive GameObject, so the lobby action and
				// its blink run only while the unit is active.
				if (base.gameObject.activeInHierarchy)
				{
					this.actionObject.SetSkillAction(ActionIndex.LOBBY, false, false, AttackResult.SUCCESS, true, SE.NULL, null, CONSTANTS.NO_PLAY, CONSTANTS.NO_SIGNAL, 0, null, ActionObject.CommandFrom.NONE);
					Coroutine coroutine = this.StartCoroutine(CONSTANTS.ANONYMOUS_COROUTINE_PLAY_LOBBY);
				}
			}
		}
	}
	
	/// <summary>
	/// xShake scales the first CameraShake argument and yShake the second. Each is multiplied by
	/// SHAKE_TIME.
	/// </summary>
	public void PlayCameraShake(float yShake = 1f, float xShake = 1f)
	{
		CameraSmoothRotate component = Camera.main.GetComponent<CameraSmoothRotate>();
		if (component != null)
		{
			component.CameraShake(CONSTANTS.SHAKE_TIME * xShake, CONSTANTS.SHAKE_TIME * yShake);
		}
	}
	
	/// <summary>
	/// First sums, over every listed attacker, the time this unit needs to kill it: hits needed,
	/// rounded up, times this unit's AS. Then, for each attacker, it subtracts that attacker's
	/// damage times the number of its AS periods that fit inside the shorter of the time to kill
	/// that attacker and the total. For example, HP 100 against one attacker with 50 HP: 20 damage
	/// gives 3 hits, AS 1 gives 3. An attacker dealing 30 at AS 1.5 gets floor(3 / 1.5) = 2 hits,
	/// so 100 − 60 = 40 remains and the result is true.
	/// </summary>
	public bool IsSetSkillTargetModeOnTarget()
	{
		if (this.addedAttackTargetedFromObjectist != null)
		{
			if (this.addedAttackTargetedFromObjectist.Count != 0)
			{
				float num = 0f;
				int skillIDWithoutFX = this.actionObject.GetSkillIDWithoutFX(ActionIndex.UPPER_SKILL);
				GameDB.Skills skills;
				bool flag = AbstractSingleton<GameDB>.Instance.GetData(skillIDWithoutFX, out skills);
				foreach (KeyValuePair<AbstractLogic, bool> keyValuePair in this.addedAttackTargetedFromObjectist)
				{
					if (keyValuePair.Key != null)
					{
						Parameter component = keyValuePair.Key.GetComponent<Parameter>();
						float num2 = Mathf.Max(0f, (float)this.parameter.GetCalcedSkillAttackPower(component, ref skills, ParameterRatioCoef.HitType.SAME));
						num += Mathf.Ceil(component.GetHP() / num2) * this.parameter.AS;
					}
				}
				float num3 = (float)this.parameter.GetHP();
				foreach (KeyValuePair<AbstractLogic, bool> keyValuePair2 in this.addedAttackTargetedFromObjectist)
				{
					if (keyValuePair2.Key != null)
					{
						Parameter component2 = keyValuePair2.Key.GetComponent<Parameter>();
						float num4 = Mathf.Max(0f, (float)this.parameter.GetCalcedSkillAttackPower(component2, ref skills, ParameterRatioCoef.HitType.OPPOSITE));
						float num5 = Mathf.Ceil(component2.GetHP() / num4) * this.parameter.AS;
						int skillIDWithoutFX2 = keyValuePair2.Key.GetComponent<ActionObject>().GetSkillIDWithoutFX(ActionIndex.UPPER_SKILL);
						GameDB.Skills skills2;
						bool flag2 = AbstractSingleton<GameDB>.Instance.GetData(skillIDWithoutFX2, out skills2);
						float num6 = Mathf.Max(0f, (float)component2.GetCalcedSkillAttackPower(this.parameter, ref skills2, ParameterRatioCoef.HitType.SAME));
						num3 -= num6 * Mathf.Floor(Mathf.Min(num5, num) / component2.AS);
					}
				}
				return num3 > 0f;
			}
		}
		// A null or empty attacker list gives false.
		return false;
	}
}
