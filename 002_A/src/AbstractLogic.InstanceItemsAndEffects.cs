/*
 * Tracks HP-recovery timing from attackers, per-object instance item counts, a circle gizmo, the
 * appear sequence and material-swapping visual effects for AbstractLogic. An item addition first
 * goes up to an owner. Failing that, an addition for another Player goes to the stage's own
 * player, and otherwise it lands in instanceItemCounts, which getInstanceItemCount and
 * RemoveInstanceItem read. Overlap and damage effects share blinkMode, and their coroutines are
 * started and stopped by name. A damage effect can interrupt an overlap, and switching damage off
 * may restart the flash from the saved overlapFlashParam.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BoxEffectID = GameDB.BoxEffectID;
using OverlapState = AbstractLogic.BlinkMode;

public partial class AbstractLogic : MonoBehaviour {

	public float getHpRecoveryTime()
	{
		// An empty or missing attacker set returns HP divided by the base of 75, as the loop path
		// would.
		if (addedAttackTargetedFromObjectist == null || addedAttackTargetedFromObjectist.Count == 0)
			return parameter.GetHP() / 75.0f;
		// Each attacker adds its clamped damage times 10, divided by its AS, to the base of 75.
		// For example, damage 30 and AS 2 give 75 + 150 = 225, so an HP of 450 yields 2.0.
		float tentative_hpRecoveryTime = 75.0f;		
		foreach( var killInfo in addedAttackTargetedFromObjectist )
		{
			if( killInfo.Key == null )
				continue;
			// This local shadows the field only inside the loop; the division after the loop uses
			// this object's own HP.
			Parameter parameter = killInfo.Key.GetComponent<Parameter>();
			int skillID = killInfo.Key.GetComponent<ActionObject>().getSkillID(ActionIndex.ACTION1);
			GameDB.Skills skillInfo;
			bool bSkillInfo = AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillInfo);
			// Clamping at zero keeps an attacker from lowering the sum below the base.
			float damageForHP = Mathf.Max(0, (float)parameter.GetAtkMotionDmg(this.parameter, ref skillInfo, HitType.normal));
			tentative_hpRecoveryTime += ((damageForHP * 10.0f) / parameter.AS);
		}
		float ret = parameter.GetHP() / tentative_hpRecoveryTime;
		return ret;
	}
	public virtual void		ResetForReuse()
	{
		
	}

	public virtual void		SetRespawnPcAppearance()
	{
		AppearanceObject appearance = GetComponent<AppearanceObject>();
		if( appearance != null )
		{
			appearance.SetRespawnPcAppearance();
		}
	}

	public int	getInstanceItemCount( InGameItemType t )
	{
		// A null table means nothing has been added yet, so every type counts as zero.
		if(instanceItemCounts == null)
			return 0;
		else
		{
			int count = 0;
			if(instanceItemCounts.TryGetValue(t, out count))
			{
				return count;
			}
			else
			{
				return 0;
			}
		}
	}

	public virtual void		AddInstanceItem( InGameItemType t, int count = 1, int missionItemNameID = 0 )
	{
		if (ownerAbstractLogic != null)
		{
			ownerAbstractLogic.AddInstanceItem(t, count, missionItemNameID);
		}
		else
		{
			// With no first handler, another Player's items go to the stage's own player rather than
			// to this object's table; the stage's own player keeps them in its table.
			if (networkObject.classType == NetworkObject.CLASS_TYPE.Player && this.stageObject.GetMyPlayer() != this)
			{
				AbstractSingleton<Logger>.Instance.LOG_WARNING("AddInstanceItem to parent : " + this.name);
				this.stageObject.GetMyPlayer().AddInstanceItem(t, count, missionItemNameID);
			}
			else
			{
				// The table is created on the first addition that lands on this object.
				if(instanceItemCounts == null)
					instanceItemCounts = new Dictionary<InGameItemType, int>();
				int c = 0;
				if(instanceItemCounts.TryGetValue(t, out c))
				{
					instanceItemCounts[t] = instanceItemCounts[t]+count;
				}
				else
				{
					instanceItemCounts[t] = count;
				}
			}
		}
	}

	public virtual bool		RemoveInstanceItem( InGameItemType t, int count = 1 )
	{
		if(instanceItemCounts != null)
		{
			int c = 0;
			if(instanceItemCounts.TryGetValue(t, out c))
			{
				// Removal succeeds only if enough items are held. With 3 held, removing 3 deletes
				// the entry, removing 2 leaves 1, and removing 5 returns false and leaves the
				// count unchanged.
				int totalCount = c - count;
				if(totalCount == 0)
				{
					bool removeResult = instanceItemCounts.Remove(t);
					return removeResult;
				}
				else if(totalCount > 0)
				{
					instanceItemCounts[t] = instanceItemCounts[t]-count;
					return true;
				}
			}
		}
		return false;
	}

	public void		DrawGizmo( float drawGizmoRadius, Color drawColor )
	{
		// A zero radius destroys the LineRenderer, which clears the circle drawn by earlier calls.
		if(MathUtil.FloatEquals(drawGizmoRadius, 0f))
		{
			LineRenderer lr = GetComponent<LineRenderer>();
			if(lr)
				Destroy(lr);
			return;
		}
		
		int lineCount = 180*2;
		LineRenderer line = GetComponent<LineRenderer>();
		if(line == null)
		{
			line = gameObject.AddComponent<LineRenderer>();
			// Material, colors and width are set only when the component is first added, so a
			// later call with another color keeps the first color.
			line.material = new Material(Shader.Find("Particles/Additive"));
			line.SetColors(drawColor, drawColor);
			line.SetWidth(0.05f, 0.05f);
			line.useWorldSpace = false;
		}
		line.SetVertexCount(lineCount);
		
		int i = 0;
		float angle = 0f;
		// Each step adds two degrees expressed in radians, and Cos and Sin read angle as radians.
		// The i < lineCount guard caps writes at the vertex count while the loop runs on until
		// angle reaches 360.
		while(angle < 360f)
		{
			float x = drawGizmoRadius*Mathf.Cos(angle);
			float y = drawGizmoRadius*Mathf.Sin(angle);
			
			Vector3 pos = new Vector3(x, 0, y);
			if(i < lineCount)
				line.SetPosition(i, pos);
			i += 1;
			angle += 0.0174532924F*2;
		}
	}
	public void		SetAbsorbEffect( bool on, Vector3 forwardDir, Vector3 rightDir, float speed = 1f, int repeatCount = 1 )
	{
	}
	public virtual void		EventCurrencyAcquired(object data)
	{
		BoxEffect.SFinishEventResult eventArgu = (BoxEffect.SFinishEventResult)data;
		// The event's data string must parse as an integer; int.Parse throws otherwise.
		var Box = int.Parse(eventArgu.data);
		if(Logger.ENABLE_LOG)
			AbstractSingleton<Logger>.Instance.DE_LOG("EventCurrencyAcquired : "+Box);

		// Box IDs not listed here fall through with no effect.
		switch(Box)
		{
		case (int)BoxEffectID.box_2010:
		case (int)BoxEffectID.box_2009:
			{
				// The right direction is the cross product of the event direction and this
				// object's up vector.
				SetAbsorbEffect(true, eventArgu.direction, Vector3.Cross(eventArgu.direction, transform.up), speed:0.5f, repeatCount:4);

			}
			break;
		case (int)BoxEffectID.box_1023:
			{
				SetAbsorbEffect(true, eventArgu.direction, Vector3.Cross(eventArgu.direction, transform.up), speed:0.5f, repeatCount:4);
			}
			break;
		}
	}
	public void		SetLogicState(float delayAppearEffect = 0f, ApperaType appearType = ApperaType.ANIMATION, ActionIndex anim = ActionIndex.APPEAR)
	{
		// An object already at APPEAR_FINISH first has its absorb effect switched off.
		if(state == LogicState.APPEAR_FINISH)
		{
			SetAbsorbEffect(false, Vector3.zero, Vector3.zero);
		}
		// LOGIC_DIRECT finishes the appearance at once, without showing the body or starting a
		// coroutine.
		if(appearType == ApperaType.LOGIC_DIRECT)
		{
			SetAppearFinish();
		}
		else
		{
			bool noNeedToWaitAppearEffect = CheckStateAppearReady(LogicState.APPEAR);

			if(appearanceObject != null)
			{
				if(appearanceObject.GetResourceBody() != null)
				{
					appearanceObject.GetResourceBody().SetActive(true);
				}
			}
			// Other appear types show the resource body and then run AppearBody with the given
			// delay, type and animation.
			Coroutine c = StartCoroutine(AppearBody(delayAppearEffect, appearType, anim));
		}
	}
	protected virtual void		AppearEventCall(){ }
	private void     SetAppearFinish()
	{
		state = LogicState.APPEAR_FINISH;
		
		AppearEventCall();
		
		// The skinned mesh is looked up once and then reused on later appearances.
		if(cachedSkinnedMesh == null)
			cachedSkinnedMesh = GetComponentInChildren<SkinnedMeshRenderer>();
	}
	protected void SwingEffect(bool on, float duration=0.1f, float distance=0.1f, int repeatCount=1, GameObject target = null, bool isWorld = true)
	{
		// A repeated call with the same flag is ignored, so at most one DoAttackAction coroutine
		// is started by this method. The coroutine is started by name so that StopCoroutine can
		// stop it by name.
		if(isSwingEffectOn == on)
		{
			return;
		}
		isSwingEffectOn = on;
		
		if(on)
		{
			Coroutine c = StartCoroutine("DoAttackAction", new ShakeActionParam(duration, distance, repeatCount, target, isWorld));
		}
		else
		{
			StopCoroutine("DoAttackAction");
		}
	}

	public void		SetOverlapEffect( bool on, Color color, float period = 1.0f )
	{
		// An overlap will not start while any blink mode is active, including DAMAGE.
		if(on && blinkMode != OverlapState.NONE)
			return;
		if(!on && blinkMode == OverlapState.NONE)
			return;

		StopCoroutine("DoFlashAction");
		if(on)
		{
			blinkMode = OverlapState.OVERLAP;
			Shader overlapShader = Shader.Find(CONSTANTS.SIMPLE_TOON_OVERLAP_SHADER);
			Shader transparentOverlapShader = Shader.Find(CONSTANTS.SIMPLE_TOON_TRANSPARENT_OVERLAP_SHADER);
			Renderer[] renderers = GetRenderers();
			for(int i = 0; i < renderers.Length; i++)
			{
				Renderer r = renderers[i];
				if(r != null)
				{
					Material[] materials = r.materials;
					for(int j = 0; j < materials.Length; j++)
					{
						Material mat = materials[j];
						// Transparent materials get the transparent variant of the overlap shader,
						// and all others get the opaque one.
						if(IsTransparentShader(mat.shader.name))
							mat.shader = transparentOverlapShader;
						else
							mat.shader = overlapShader;
						mat.SetColor("_OverlapColor", color);
					}
				}
			}
			// The saved parameter lets SetDamageEffect resume this flash after a hit.
			overlapFlashParam = new FlashActionParam(color, period);
			Coroutine c = StartCoroutine("DoFlashAction", overlapFlashParam);
		}
		else
		{
			// Clearing the parameter here stops SetDamageEffect from resuming the flash later.
			overlapFlashParam = null;
			RestoreMaterials();
			// The reset walks cachedMeshRenderers rather than GetRenderers and blacks out
			// _OverlapColor wherever a material has it.
			Renderer[] renderers = cachedMeshRenderers;
			if(renderers != null)
			{
				for(int i = 0; i < renderers.Length; i++)
				{
					Renderer r = renderers[i];
					if(r != null)
					{
						Material[] materials = r.materials;
						for(int j = 0; j < materials.Length; j++)
						{
							Material mat = materials[j];
							if(mat.HasProperty("_OverlapColor"))
								mat.SetColor("_OverlapColor", Color.black);
						}
					}
				}
			}
		}
	}

	public void		SetDamageEffect( bool on, Color color, Color destColor, float duration = 0.25f )
	{
		// A damage effect may pre-empt an overlap but not another damage effect. The flash
		// coroutine stops, but overlapFlashParam is kept so the flash can resume.
		if(on && blinkMode != OverlapState.NONE)
		{
			if(blinkMode != OverlapState.OVERLAP)
				return;
			if(Logger.ENABLE_LOG)
				AbstractSingleton<Logger>.Instance.DE_LOG("SetDamageEffect : stop overlap effect");
			StopCoroutine("DoFlashAction");
		}
		else if(!on && blinkMode == OverlapState.NONE)
		{
			return;
		}

		StopCoroutine("DamageEffect");
		if(on)
		{
			blinkMode = OverlapState.DAMAGE;
			Shader addShader = Shader.Find(CONSTANTS.SIMPLE_TOON_ADD_SHADER);
			Shader transparentAddShader = Shader.Find(CONSTANTS.SIMPLE_TOON_TRANSPARENT_ADD_SHADER);
			Renderer[] renderers = GetRenderers();
			// One list is reused across hits and handed to the DamageEffect coroutine together
			// with the swapped materials.
			if(damageEffectMaterials == null)
				damageEffectMaterials = new List<Material>();
			else
				damageEffectMaterials.Clear();
			for(int i = 0; i < renderers.Length; i++)
			{
				Renderer r = renderers[i];
				if(r != null)
				{
					Material[] materials = r.materials;
					for(int j = 0; j < materials.Length; j++)
					{
						Material mat = materials[j];
						damageEffectMaterials.Add(mat);
						if(IsTransparentShader(mat.shader.name))
							mat.shader = transparentAddShader;
						else
							mat.shader = addShader;
						mat.SetColor("_OverlapColor", color);
					}
				}
			}
			Coroutine c = StartCoroutine("DamageEffect", new DamageEffectParam(color, destColor, duration, damageEffectMaterials));
			// The camera shakes only for the local player's own character.
			if(networkObject.IsMyCharacter())
				ShakeCamera(0.2f, 0.1f);
		}
		else
		{
			RestoreMaterials();
			// An overlap that was active before the hit comes back. A dead object gets OVERLAP
			// mode back without a flash coroutine.
			if(overlapFlashParam != null)
			{
				blinkMode = OverlapState.OVERLAP;
				if(!IsDead())
				{
					Coroutine c = StartCoroutine("DoFlashAction", overlapFlashParam);
				}
			}
		}
	}
}
