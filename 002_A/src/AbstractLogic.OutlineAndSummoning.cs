/*
 * Handles display and targeting work for a game character: a toon outline that fades between two
 * colours, floating damage and dodge numbers placed in screen space, lock-on bookkeeping between
 * attackers and targets, a walk effect that follows movement, and skill animation and hit-timing
 * setup. The outline is a two-step path in which SetOutlineEffect swaps the shader and sizing
 * values and then starts the RunOutlineEffect coroutine to animate the colour. The blinkMode field
 * is shared between the two, and the coroutine resets it to None when it finishes. Lock-on state
 * lives in ownerAbstractLogic on the target and in the addedAbstractLogics set on the owner.
 * CheckAttackTarget and CheckAttackTargetEnd keep these two in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using c7b84de8b19667b65d5f4d007c457b2f5 = AbstractLogic.BlinkMode;

public partial class AbstractLogic : MonoBehaviour
{
	public void SetOutlineEffect(bool on, Color color, Color color2, float width=0.1f, float duration=0.3f, float startTime = 0)
	{
		// A request that matches the blink mode already running is ignored, so a repeated "on"
		// call does not restart the fade.
		if( ( on && blinkMode == c7b84de8b19667b65d5f4d007c457b2f5.Appearing )
		   || ( false == on && blinkMode == c7b84de8b19667b65d5f4d007c457b2f5.Disappearing) )
		{
			return;
		}
		
		// The coroutine is started by its string name, so stopping it by the same name cancels a
		// fade that is still running before a new one starts or the materials are restored.
		StopCoroutine("RunOutlineEffect");
		if( on)
		{
			blinkMode = c7b84de8b19667b65d5f4d007c457b2f5.Appearing;
			Shader sdOutline = Shader.Find(CONSTANTS.TOON_OUTLINE_SHADER);
			Renderer[] arrRenderers = GetOutlineRenderers();

			// The height is sent to the shader with the outline width. It comes from the
			// collider's bounds, or from the combined collider extent when there is no collider.
			float spriteHeight = 0;
			if( collider != null)
			{
				spriteHeight = collider.bounds.size.y;
			}else
			{
				Vector3 min;
				Vector3 max;
				MovableObject.GetColliderMinMax(gameObject, out min, out max, false);
				Vector3 vec = max - min;
				spriteHeight = vec.y;
			}
			for(int i=0; i<arrRenderers.Length; i++)
			{
				Renderer renderer = arrRenderers[i];
				if( renderer == null)
					continue;
				
				// Unity's Renderer.materials hands back this renderer's own material instances, so
				// the shader change does not reach shared materials.
				Material[] arrMaterial = renderer.materials;
				for(int j=0; j<arrMaterial.Length; j++)
				{
					Material material = arrMaterial[j];
					material.shader = sdOutline;
					material.SetFloat(CONSTANTS.TOON_OUTLINE_WITH, width);
					material.SetFloat(CONSTANTS.TOON_CHARACTER_HEIGHT, spriteHeight);
				}
			}

			Coroutine values = StartCoroutine("RunOutlineEffect", new ca546508a77af8dfc092888240b8b1a88(color, color2, duration, startTime));
		}else
		{
			RestoreMaterials();
		}

		return;
	}
	
	/// <summary>
	/// Before startTime the outline holds color2 with alpha forced to 1. After startTime it blends
	/// from color to color2 over duration. For example, with startTime 0.1 and duration 0.3, at
	/// time 0.25 the ratio is (0.25-0.1)/0.3 = 0.5, which gives the midpoint colour.
	/// </summary>
	IEnumerator RunOutlineEffect(ca546508a77af8dfc092888240b8b1a88 argu)
	{
		Renderer[] arrRenderers = GetOutlineRenderers();

		// SUB_COLOR가 COLOR로 부드럽게 이동되기를 반복
		for(float time = 0; time < argu.duration + argu.startTime; time += Time.deltaTime)
		{
			Color currentColor = argu.color2;
			currentColor.a = 1.0f;
			
			if( time > argu.startTime)
			{
				// Mathf.Lerp clamps its factor to 0..1, so a frame that overshoots the end still
				// gives color2.
				float ratio = Mathf.Lerp(0, 1, (time - argu.startTime)/(argu.duration));
				currentColor = Color.Lerp(argu.color, argu.color2, ratio);
			}

			for(int i=0; i<arrRenderers.Length; i++)
			{
				Renderer renderer = arrRenderers[i];
				if( renderer == null)
					continue;

				Material[] arrMaterial = renderer.materials;
				for(int j=0; j<arrMaterial.Length; j++)
				{
					Material material = arrMaterial[j];
					material.SetColor(CONSTANTS.TOON_OUTLINE_COLOR, currentColor);
				}
			}
			
			yield return null;
		}
		
		blinkMode = c7b84de8b19667b65d5f4d007c457b2f5.None;
		yield break;
	}

	/// <summary>
	/// The group is keyed by the member's network ID, so adding the same ID twice replaces the
	/// earlier entry. The member is also told which logic holds it.
	/// </summary>
	protected void AddPlayerLogic( MonsterLogic logic)
	{
		if( groupLogics == null)
		{
			groupLogics = new Dictionary<NUID, AbstractLogic>();
		}
		
		groupLogics[logic.gameObject.GetComponent<NetworkObject>().networkID] = logic;
		logic.SetGroupHolder(this);
	}
	
	public virtual void RemovePlayerLogic(NUID nuidPlayer)
	{
		if( groupLogics != null)
		{
			bool result = groupLogics.Remove(nuidPlayer);
		}
	}
	
	/// <summary>
	/// Converts a world point to a position centred on a 1280x720 canvas. For example, viewport
	/// (0.75, 0.25) becomes (320, -180), and z is dropped. The main camera is looked up once and
	/// then cached.
	/// </summary>
	public Vector3 GetScreenPosition(Vector3 worldPosition)
	{
		if( null == screenCamera)
		{
			screenCamera = Camera.main;
		}

		Vector3 ret = screenCamera.WorldToViewportPoint(worldPosition);
		ret.x = (ret.x - 0.5f) * 1280f;
		ret.y = (ret.y - 0.5f) * 720f;
		ret.z = 0;

		return ret;
	}

	/// <summary>
	/// Damage of zero or less shows nothing. The number is placed above the HP bar, but never
	/// higher than MAX_OF_HP_SHOW_HEIGHT. The prefix and colour depend on whether the hit is
	/// critical and whether it is on the player's own character. If the GUI pool returns no entry,
	/// the hit goes undisplayed.
	/// </summary>
	public void ShowDamage(int damage, NUMBER_TYPE type, Vector3 vOffset, int hitCombo = 0, float effectDamageRate = 0)
	{
		if( damage <= 0)
			return;
		
		float heightHP = GetHPBarHeight();
		float maxShowHeight = Mathf.Min( CONSTANTS.MAX_OF_HP_SHOW_HEIGHT, heightHP + CONSTANTS.MONSTER_INFO_HEIHGT);
		Vector3 position = new Vector3(0,maxShowHeight,0) + vOffset;
		bool isCritical = (type == NUMBER_TYPE.SKILL_CRI_DAMAGE || type == NUMBER_TYPE.SKILL_CRI_DAMAGE2
		                   || type == NUMBER_TYPE.YELLOW);
		StageObject.OneGUIData oneGUI = stageObject.GetNextGUIData(StageObject.GUIType.DAMAGE);
		if( oneGUI != null)
		{
			string strHead = networkObject.IsMyCharacter()? ((isCritical)? "n0" : "n1"):string.Empty;
			string tail = string.Empty;
			if( hitCombo > 0)
			{
				// The suffix needs both a combo and a positive rate. The rate is truncated, so
				// 12.7 gives "n512n6".
				if( effectDamageRate > 0)
				{
					tail = "n5" + ( (int)effectDamageRate).ToString() + "n6";
				}
			}
			oneGUI.damage.SetDamage(strHead + damage.ToString(), numberColor[type], PreferencesEtc.HPScaleValue, isCritical, hitCombo, tail);
			
			oneGUI.transform.localPosition = GetScreenPosition(GetLogicTransform().position + position);
			oneGUI.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// pos is already a world position and no height offset is added. The last dodge display is
	/// kept in dodgeDamageEffect.
	/// </summary>
	public void ShowDodge(int iMissionIndex, Vector3 pos, bool isBlock)
	{
		if( iMissionIndex <= 0)
			return;
		
		StageObject.OneGUIData oneGUI = stageObject.GetNextGUIData(StageObject.GUIType.DODGE);
		if( oneGUI != null)
		{
			string strHead = "n0";
				
			dodgeDamageEffect = oneGUI.damage;
			dodgeDamageEffect.SetDamage(strHead + iMissionIndex.ToString(), Color.white, PreferencesEtc.HPScaleValue, isBlock, 0, string.Empty);
			oneGUI.transform.localPosition = GetScreenPosition(pos);
			oneGUI.transform.localScale = Vector3.one;
		}
	}

	protected virtual void SummonCompleted()
	{
	}

	public virtual void CreateSummoningEffect()
	{
	}

	public virtual void RestoreAI()
	{
	}

	public virtual bool CanBeAttacked()
	{
		return true;
	}

	/// <summary>
	/// Sets aggro over the radius. Each monster found within that radius then picks this logic as
	/// its target.
	/// </summary>
	public void CheckWindow(float fWindowSize)
	{
		Network.Instance.SetAggro(networkObject, fWindowSize);
		Vector3 pos = GetLogicTransform().position;

		List<NetworkObject> listNear = Network.Instance.GetNearObjects(pos, fWindowSize, ComponentType.Monster, false);
		if( listNear != null)
		{
			if( listNear.Count > 0)
			{
				for(int i=0; i<listNear.Count; i++)
				{
					NetworkObject no = listNear[i];
					MonsterLogic logic = no.GetLogic() as MonsterLogic;
					logic.SelectTargetObject( this, true);
				}
			}
		}
	}

	/// <summary>
	/// Runs only when no lock-on owner is set yet. A partner attacker is replaced by its owner, so
	/// the lock-on is recorded against the player and not the partner. The owner registers this
	/// logic, the HP bar switches to the target sprite, and nearby monsters are pulled in through
	/// CheckWindow.
	/// </summary>
	public virtual void CheckAttackTarget(AbstractLogic attacker, ref GameDB.Skills skills)
	{
		if( ownerAbstractLogic == null)
		{
			// 이미 타겟 설정되어 있는 것은 체크할 필요가 없다.
			// 자신을 타겟으로 설정할 수 있는 상대로 PartnerLogic이 들어올 수 있는데
			// PartnerLogic의 경우도 Player를 통해 정해지므로
			// 소유자가 uniqueAbstractLogic이 될 수 있다.
			if (Logger.ENABLE_LOG)
				AbstractSingleton<Logger>.Instance.DE_LOG_TARGET("[CheckAttackTarget] TargetSetTo:" + this.name + ", TargetOf:" + attacker.name);
			
			PartnerLogic logic = attacker.GetComponent<PartnerLogic>();
			if( logic != null)
			{
				attacker = logic.GetOwnerOrSelf();
			}
			
			attacker.AddAbstractLogic(this);
			ownerAbstractLogic = attacker;
			
			bool hasNewTarget = SetAttackerAsTarget("CheckAttackTarget(0)", attacker);

			SetShowHPBar(true);
			hpBar.ChangeTargetHPSprite(InGameHPBar.HP_SPRITE.TARGET);
			
			CheckWindow(CONSTANTS.TARGET_WINDOW);
		}
	}

	/// <summary>
	/// Undoes CheckAttackTarget in reverse. The owner drops this logic, the link is cleared, the
	/// target is unlocked, and the HP bar goes back to the monster sprite.
	/// </summary>
	public virtual void CheckAttackTargetEnd()
	{
		if( ownerAbstractLogic != null)
		{
			if (Logger.ENABLE_LOG)
				AbstractSingleton<Logger>.Instance.DE_LOG_TARGET("[CheckAttackTargetEnd] TargetSetTo:" + this.name);
			
			ownerAbstractLogic.RemoveAbstractLogic(this);
			ownerAbstractLogic = null;

			bool hasNewTarget = HasAttackTarget("CheckAttackTarget(0)");
			UnlockTarget();
			
			SetShowHPBar(false);
			hpBar.ChangeTargetHPSprite(InGameHPBar.HP_SPRITE.MONSTER);
		}
	}

	public virtual bool HasOwnerAbstractLogic()
	{
		return ownerAbstractLogic != null;
	}

	// Partner가 몬스터로어택에 들어가면 LockOn되었다고 표시한다.
	public virtual void AddAbstractLogic(AbstractLogic logic)
	{
		// The dictionary works as a set, so adding a logic again leaves a single entry.
		if( addedAbstractLogics == null)
		{
			addedAbstractLogics = new Dictionary<AbstractLogic, bool>();
		}
		addedAbstractLogics[logic] = true;
		
		if (Logger.ENABLE_LOG)
			AbstractSingleton<Logger>.Instance.DE_LOG_TARGET("[AddAbstractLogic] TargetSetTo:" + this.name + ", TargetOf:" + logic.name);
		
		// The HP bar is shown only when the newly registered logic is the current attack target.
		if( attackTarget == logic)
		{
			SetShowHPBar(true);
		}
	}
	
	// Partner가 몬스터 로어택에서 광클로 벗어나면 LockOn해제했다고 표시한다.
	public virtual void RemoveAbstractLogic(AbstractLogic logic)
	{
		if( addedAbstractLogics != null)
		{
			if( addedAbstractLogics.Remove(logic))
			{
				if (Logger.ENABLE_LOG)
					AbstractSingleton<Logger>.Instance.DE_LOG_TARGET("[RemoveAbstractLogic] TargetSetTo:" + this.name + ", TargetOf:" + logic.name + ", TargetOf:" + addedAbstractLogics.Count);
			}
		}
	}

	/// <summary>
	/// Returns the first registered logic within range, comparing squared distances (range 3 means
	/// 9) to avoid a square root. Dictionary order is not defined, so when several are in range,
	/// which one is returned is not fixed.
	/// </summary>
	public NetworkObject CheckRange(ref UnityEngine.Vector3 pos, float range)
	{
		if( addedAbstractLogics == null)
		{
			return null;
		}
		
		float rangeSqr = range * range;
		foreach( KeyValuePair<AbstractLogic, bool> pair in addedAbstractLogics)
		{
			Vector3 sr =  pair.Key.transform.position - pos;
			float dist = sr.sqrMagnitude;
			if( dist <= rangeSqr)
			{
				return pair.Key.GetComponent<NetworkObject>();
			}
		}
		
		return null;
	}

	/// <summary>
	/// The effect is created once, on the first frame of movement, and is then only shown and
	/// hidden. When the path is empty nothing is created, and the path is looked up again on each
	/// moving call.
	/// </summary>
	protected void CheckWalkEffect()
	{
		if( movableObject == null)
		{
			return;
		}
		
		// 캐릭터가 움직이면서 walk 이펙트 있는 캐릭터일 경우 이펙트 출력한다.
		if(movableObject.IsMoving())
		{
			if( walkEffectObject == null)
			{
				string walkEffect = stageObject.GetWalkEffectPath();
				if( string.IsNullOrEmpty(walkEffect) == false)
				{
					walkEffectObject = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.LoadResource(walkEffect, typeof(GameObject), true, null)) as GameObject;
					walkEffectObject.transform.parent = transform;
					walkEffectObject.transform.localPosition = Vector3.zero;
					walkEffectObject.transform.localRotation = Quaternion.identity;
				}
			}else if(walkEffectObject.activeSelf == false)
			{
				walkEffectObject.SetActive(true);
			}
		}else
		{
			if( walkEffectObject != null)
			{
				if( walkEffectObject.activeSelf)
				{
					walkEffectObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns true only if both the skill and its attack resource are found. Only then are the
	/// action and appearance animations set up.
	/// </summary>
	protected bool CreateActionData(ActionIndex ServerActionIndex, int attackSkillID, ref GameDB.SCharacterResourceData resourceData, out GameDB.Skills attackSkill)
	{
		if( AbstractSingleton<GameDB>.Instance.TryGetSkillData(attackSkillID, out attackSkill))
		{
			GameDB.SAttackResource attackResource;
			if( GameDB.SAttackResource.TryGetAttackResource(attackSkill.S_Resource, resourceData.skills, out attackResource))
			{
				actionObject.SetActionAnimation(ServerActionIndex, attackResource.animation);
				appearanceObject.SetupSkillActionAnimation(actionObject, ServerActionIndex, attackResource);
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Delays are frame offsets from the first hit frame. For example, hit frames 10, 14 and 20
	/// give [0, 4, 10]. When hitFrame2 is not positive, the list is left empty, and hitFrame3 is
	/// only read when hitFrame2 is positive.
	/// </summary>
	protected void CreateFullSkillData(List<float> ListHitDelay, ref SFullSkillData fsd)
	{
		if( ListHitDelay == null)
		{
			ListHitDelay = new List<float>();
		}else
		{
			ListHitDelay.Clear();
		}
		if( fsd.attackData.hitFrame2 > 0)
		{
			ListHitDelay.@Add(0);
			ListHitDelay.@Add((float)(fsd.attackData.hitFrame2 - fsd.attackData.hitFrame));
			if( fsd.attackData.hitFrame3 > 0)
			{
				ListHitDelay.@Add((float)(fsd.attackData.hitFrame3 - fsd.attackData.hitFrame));
			}
		}
	}

	public virtual bool IsMale()
	{
		return true;
	}
}
