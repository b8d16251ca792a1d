/*
 * Defines the state, number, effect, appearance and button enums for AbstractLogic, plus two
 * coroutines that tint materials over time. Both coroutines advance by the difference in
 * MainManager's GetTime between frames. DamageEffect eases one tint toward another and then calls
 * SetDamageEffect to switch the effect off. DamageEffect2 pulses alpha on the hitObjects'
 * materials and never ends by itself, so its caller must stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour
{
	public enum LogicState : int {
		APPEAR = 0,
		INACTIVE,
		IDLE,
		BATTLE_IDLE,
		WALK,
		RUN,
		CHASE,
		TRY_ATTACK,
		ATTACK,
		DAMAGE,
		KNOCKOUT,
		KNOCKBACK,
		DEATH,
		LOCKED,
		CLIMBING,
		STUN,
		/// <summary>
		/// LAST is 16 but is not the final member: Fade follows as 17 and the numbering runs on.
		/// </summary>
		LAST,
		// the states of AbstractLogic.cs
		Fade,
		Blocked,
		Idle,
		FindTarget,
		Attack,
		Approach,
		Scared,
		Stun,
		Skill,
		Paralysis,
		HoldSkill,

		// names the callers use
		NONE,
		INVALID,
		NORMAL,
		DEAD,
		ATTACKING,
		SEARCH,
		skill,
		KNOCK_BACK,
		INVISIBLE,
		HITSTOP,
		DEFENCE,
		ATTACK_READY,
		APPEAR_FINISH,
		ACTION,
		transit,
		move,
		jump,
		STATUS,
		SKILL,
		Ready,
		PREPARE_ATTACK,
		OnSetSkill,
		OnAttack,
		Move,
		LIVING,
		FROZEN_FOR_ACTION,
		FOCUS_HP,
		Damage,
		DAMAGED,
		BuffDebuff,
		BLOCK_ATTACK,
		BE_DESTROY,
		BE_AGGRO,
		ATTACKED,
		APPEARANCE,
		AIMING_ROBOT_ARM,

		// the last: stateTransitionTable is sized by it
		WaitFade
};

	public enum NUMBER_TYPE
	{
		PC_HIT = 0,
		PC_CRITICAL,
		PC_DOT,
		PC_HEAL,
		PC_PEB,
		MOB_HIT,
		MOB_CRITICAL,
		MOB_DOT,
		MOB_HEAL,
		// the kinds numberColor paints, and the callers' names for them
		NORMAL,
		CRITICAL,
		RECOVER,
		MISS,
		BLOCK,
		DAMAGED = NORMAL,
		ENEMY_DAMAGED_TO_ME = BLOCK,
		HEALED = RECOVER,
		ME_HEALED = RECOVER,
		SKILL_CRI_DAMAGE = CRITICAL,
		SKILL_CRI_DAMAGE2 = CRITICAL,
		YELLOW = CRITICAL,
	}

	public enum GlobalEffect {
		EFFECT_FROM_AIR_MISSION = 0,
		EFFECT_FUSION_LEVEL_LOW = 1,
		EFFECT_FROM_COLD_MISSION = 2,
		EFFECT_FROM_WATER_MISSION = 3,
		EFFECT_LAVA = 4,

		EFFECT_ROCK_SHOWER = 5,
		EFFECT_ICE_SHOWER = 6,
		EFFECT_THUNDER_SHOWER = 7,
		EFFECT_LAVA_SHOWER = 8,

		LAST = 9
	}

	public enum ApperaType
	{
		ANIMATION,
		FADE_IN,
		IMMEDIATELY,
		// names the callers use
		Normal = ANIMATION,
		IS_NORMAL = ANIMATION,
		Fade = FADE_IN,
		SUDDEN = IMMEDIATELY,
		/// <summary>
		/// IS_BACKUP counts on from SUDDEN (2), so it is 3, and LOGIC_DIRECT, HOLE and
		/// FallAndFadeIn are 4, 5 and 6.
		/// </summary>
		IS_BACKUP,
		LOGIC_DIRECT,
		HOLE,
		FallAndFadeIn,
	}

	public enum AttackButtonMode
	{
		NONE,
		RESERVED,
		NORMAL_ATTACK,
		CONTINUOUS_ATTACK,
		// names the callers use: the button's press modes in their order, then the auto play modes
		Idle = NONE,
		LongReady = RESERVED,
		Normal = NORMAL_ATTACK,
		normal = NORMAL_ATTACK,
		Single = NORMAL_ATTACK,
		Long = CONTINUOUS_ATTACK,
		/// <summary>
		/// STOP counts on from Long (3), so STOP is 4 and AUTO_WAIT_REMOTE is 8.
		/// </summary>
		STOP,
		AUTO_OFF,
		AUTO_ON,
		AUTO,
		AUTO_WAIT_REMOTE,
	}

	private enum RenderEffectType
	{
		NONE,
		TRANSPARENT,
		ABSORB_EFFECT,
		DAMAGE_EFFECT,
		OUTLINE_EFFECT,
		OVERLAP_EFFECT
	}

	public IEnumerator DamageEffect(AbstractLogic.DamageEffectParam effect)
	{
		Color initColor = effect.color;
		Color destColor = effect.destColor;
		float time = effect.duration;
		float StartTime = 0f;
		float lastTime = AbstractSingleton<MainManager>.Instance.GetTime();
		for (;;)
		{
			// Yielding first means the first tint is applied one frame after the start.
			yield return null;
			float currentTime = AbstractSingleton<MainManager>.Instance.GetTime();
			StartTime += currentTime - lastTime;
			lastTime = currentTime;
			// The ease is cubic: at half the duration t is 0.5, so the tint is only 12.5% of the
			// way to destColor.
			float t = Mathf.Min(1f, StartTime / time);
			Color c = Color.Lerp(initColor, destColor, t * t * t);
			for (int i = 0; i < effect.materials.Count; i++)
			{
				Material material = effect.materials[i];
				if (material != null)
				{
					material.SetColor("_TintColor", c);
				}
			}
			if (StartTime >= time)
			{
				break;
			}
		}
		// The reset runs only after the tint has reached destColor.
		SetDamageEffect(false, Color.white, Color.white, 0f);
		yield break;
	}

	public IEnumerator DamageEffect2(AbstractLogic.BlinkEffectParam skillEffect)
	{
		Color _color1 = skillEffect.color;
		Color _color2 = skillEffect.color2;
		float time = skillEffect.duration;
		float delay = skillEffect.startTime;
		if (delay > 0f) {
			yield return new WaitForSeconds(delay);
		}
		Renderer[] renders = this.hitObjects;
		bool isBack = false;
		float maxAlpha = 1f;
		// Alpha moves half of maxAlpha per duration, so one full fall from 1 to 0 takes twice the
		// duration; with a duration of 0.5, a full cycle down and back up takes 2.
		float speed = maxAlpha * 0.5f / time;
		float alpha = 1f;
		float lastTime = AbstractSingleton<MainManager>.Instance.GetTime();
		for (;;)
		{
			yield return null;
			float currentTime = AbstractSingleton<MainManager>.Instance.GetTime();
			float delta = currentTime - lastTime;
			lastTime = currentTime;

			float step = ((!isBack) ? speed : (-speed)) * delta;
			// Alpha starts at 1 and rising, so the first step clamps it and turns the pulse
			// downward.
			alpha += step;
			if (alpha > maxAlpha)
			{
				alpha = maxAlpha;
				isBack = true;
			}
			else if (alpha < 0f)
			{
				alpha = 0f;
				isBack = false;
			}
			_color1.a = (_color2.a = alpha);

			foreach (Renderer rend in renders)
			{
				if (!(rend == null))
				{
					foreach (Material mj in rend.materials)
					{
						mj.SetColor("_Color", _color1);
						mj.SetColor("_TintColor", _color2);
					}
				}
			}
		}
	}
}
