/*
 * Finds network objects near a point and manages the pooled target markers and arrows that show
 * which objects are selected. SearchTargetPair picks monsters, enemy or ally players, or
 * barricades by squared distance. It sorts the picks and returns at most a given number of them.
 * InitializePrefab and ShowPrefabPO fill the marker pools with hidden, reusable effect objects.
 * PreCreateSelectionGUI must run before ShowSelectionGUI, which hands out arrows from the shared
 * createdEffOffsets list by a caller-held cursor; HideAllSelectionGUIs parks every arrow out of
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using S = System;
using L = System.Linq.Enumerable;
using G = System.Collections.Generic;

/// <summary>
/// ゲーム内にある、実際に何かしらのGameObjectを持ってるオブジェクトを扱うもの
/// スコアや、出現キーオブジェクト、ボスなど。
/// </summary>
public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject>
{

	/// <summary>
	/// 距離の近い順にターゲットを探す
	/// </summary>
	/// <returns>The target pair list.</returns>
	public List<NetworkObject> SearchTargetPair(ComponentType type, ref UnityEngine.Vector3 center, float maxRange, float minRange, int max, MonsterLogic.MobType targetType = MonsterLogic.MobType.ALL, bool ignoreMinCheck = false)
	{
		// Both bounds are squared so they can be compared with sqrMagnitude without a square root,
		// e.g. a range of 3 becomes 9.
		float sqrMax = minRange * minRange;
		float sqrMin = maxRange * maxRange;

		// m_targetCandidates is a reused member list, so it is cleared first to drop the previous
		// call's results.
		m_targetCandidates.Clear();
		if (type == ComponentType.Monster)
		{
			foreach (KeyValuePair<int, NetworkObject> p in m_monByNetID)
			{
				var distanceVec = p.Value.transform.position - center;
				float distance = distanceVec.sqrMagnitude;

				// When ignoreMinCheck is set, this loop skips the distance test below and instead
				// drops monsters that report IsNetworkSleepMonster.
				if (ignoreMinCheck)
				{
					if (p.Value.GetLogic().IsNetworkSleepMonster())
						continue;
				}
				else
				{
					if (distance < sqrMin)
						continue;

				}


				if (distance < sqrMax)
				{
					// MobType.ALL accepts every monster; any other value keeps only monsters whose
					// logic reports that exact type.
					if (targetType != MonsterLogic.MobType.ALL && ((MonsterLogic)p.Value.GetLogic()).GetMobType() != targetType)
						continue;

					// Each candidate carries its squared distance for sorting, plus a label built
					// from this type's name and a line taken from the current stack trace.
					m_targetCandidates.Add(new Network._TempTargetDistanceData(p.Value, distance, this.GetType() + " Ln:" + new System.Exception().StackTrace.ToString().Split('\n')[1] + " md:" + new System.Exception().StackTrace.ToString().Split('\n')[1].Split(':')[2]));
				}
			}
			// Wave monsters go through the same distance and type tests, except that
			// ignoreMinCheck has no effect here.
			foreach (KeyValuePair<int, NetworkObject> p in m_waveMonByNetID)
			{
				var distance = (p.Value.transform.position - center).sqrMagnitude;
				if (distance < sqrMin)
					continue;

				if (distance < sqrMax)
				{
					if (targetType != MonsterLogic.MobType.ALL && ((MonsterLogic)p.Value.GetLogic()).GetMobType() != targetType)
						continue;

					m_targetCandidates.Add(new Network._TempTargetDistanceData(p.Value, distance, this.GetType() + " Ln:" + new System.Exception().StackTrace.ToString().Split('\n')[1] + " md:" + new System.Exception().StackTrace.ToString().Split('\n')[1].Split(':')[2]));
				}
			}
		}
		else if (type == ComponentType.Enemy)
		{
			foreach (KeyValuePair<int, NetworkObject> p in m_enemyPlayers)
			{
				var distance = (p.Value.transform.position - center).sqrMagnitude;
				if (distance < sqrMin)
					continue;

				if (distance < sqrMax)
                {
					m_targetCandidates.Add(new Network._TempTargetDistanceData(p.Value, distance, this.GetType() + " Ln:" + new System.Exception().StackTrace.ToString().Split('\n')[1] + " md:" + new System.Exception().StackTrace.ToString().Split('\n')[1].Split(':')[2]));
				}
			}
		}
		else if (type == ComponentType.Ally)
		{
			foreach (KeyValuePair<int, NetworkObject> p in m_allyPlayers)
			{
				var distance = (p.Value.transform.position - center).sqrMagnitude;
				if (distance < sqrMin)
					continue;

				if (distance < sqrMax)
				{
					m_targetCandidates.Add(new Network._TempTargetDistanceData(p.Value, distance, this.GetType() + " Ln:" + new System.Exception().StackTrace.ToString().Split('\n')[1] + " md:" + new System.Exception().StackTrace.ToString().Split('\n')[1].Split(':')[2]));
				}
			}
		}
		else if (type == ComponentType.Barricade)
		{
			// Barricades are grouped per zone, so every zone's list is walked and each barricade's
			// NetworkObject component is taken as the target.
			foreach (KeyValuePair<int, System.Collections.Generic.List<Barricade>> p in m_zoneBarricade)
			{
				foreach (var p2 in p.Value)
				{
					var distance = (p2.transform.position - center).sqrMagnitude;
					if (distance < sqrMin)
						continue;

					if (distance < sqrMax)
					{
						m_targetCandidates.Add(new Network._TempTargetDistanceData(p2.GetComponent<NetworkObject>(), distance, this.GetType() + " Ln:" + new System.Exception().StackTrace.ToString().Split('\n')[1] + " md:" + new System.Exception().StackTrace.ToString().Split('\n')[1].Split(':')[2]));
					}
				}
			}
		}

		// Sorting uses _TempTargetDistanceData.Compare on the gathered candidates before the list
		// is cut down to max entries.
		m_targetCandidates.Sort(Network._TempTargetDistanceData.Compare);

		m_targetPairList.Clear();
		// The count is checked only after an add, so a max of 0 or less still returns one target
		// when any candidate exists.
		foreach (var p in m_targetCandidates)
		{
			m_targetPairList.Add(p.target);
			if (m_targetPairList.Count >= max)
				break;
		}

		// The returned list is a member that the next call clears, so callers must copy it if they
		// need it beyond that call.
		return m_targetPairList;
	}

	public bool IsStageFinished()
	{
		// Returns false when no stageSettings is assigned.
		if (stageSettings != null)
		{
			return stageSettings.IsGameEnded();
		}
		return false;
	}

	void InitializePrefab()
	{
		{
			var list = new List<OneGUIData>();
			// Pool slot 0 holds 5 green rings and slot 1 holds 10 red rings; each ring is kept
			// alive after use and disabled until needed.
			for (var i = 0; i < 5; i++)
			{
				var isHideIfDead = true;
				var obj = ActionObject.ShowPrefabEffect(m_markerParent.gameObject, new SceneResources.Prefab[] { SceneResources.Prefab.targetRingGreenEffect }, null, out isHideIfDead, GameConstants.SELECTION_GREEN_PARTICLE_DURATION, false, true, GameConstants.SELECTION_GREEN_PARTICLE_BIRTH * 2, 0);
                obj.transform.localScale = Vector3.one;
				// A depth of -1 makes the label draw below labels with a higher depth.
				obj.GetComponent<UILabel>().depth = -1;
				var damageEffect = obj.GetComponent<DamageEffect>();
				damageEffect.destroyAfterUse = false;
				damageEffect.SetEnable(false);
				list.Add(new OneGUIData(obj));
			}
			m_markerPools[0] = new OneGUIPrefab(list);
		}
		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				var isHideIfDead = true;
				var obj = ActionObject.ShowPrefabEffect(m_markerParent.gameObject, new SceneResources.Prefab[] { SceneResources.Prefab.targetRingRedEffect }, null, out isHideIfDead, GameConstants.SELECTION_RED_PARTICLE_DURATION, false, true, GameConstants.SELECTION_RED_PARTICLE_BIRTH * 2, 0);
                obj.transform.localScale = Vector3.one;
				obj.GetComponent<UILabel>().depth = -1;
				var damageEffect = obj.GetComponent<DamageEffect>();
				damageEffect.destroyAfterUse = false;
				damageEffect.SetEnable(false);
				list.Add(new OneGUIData(obj));
			}
			m_markerPools[1] = new OneGUIPrefab(list);
		}

		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				// Slots 2 to 6 each hold 10 targeted markers in one colour, made by ShowPrefabPO.
				list.Add(new OneGUIData(ShowPrefabPO((SceneResources.Prefab)SceneResources.Prefab.targeted_green_low)));
			}
			m_markerPools[2] = new OneGUIPrefab(list);
		}
		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				list.Add(new OneGUIData(ShowPrefabPO((SceneResources.Prefab)SceneResources.Prefab.targeted_gold_low)));
			}
			m_markerPools[3] = new OneGUIPrefab(list);
		}
		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				list.Add(new OneGUIData(ShowPrefabPO((SceneResources.Prefab)SceneResources.Prefab.targeted_pink_low)));
			}
			m_markerPools[4] = new OneGUIPrefab(list);
		}
		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				list.Add(new OneGUIData(ShowPrefabPO((SceneResources.Prefab)SceneResources.Prefab.targeted_purpule_low)));
			}
			m_markerPools[5] = new OneGUIPrefab(list);
		}
		{
			var list = new List<OneGUIData>();
			for (var i = 0; i < 10; i++)
			{
				list.Add(new OneGUIData(ShowPrefabPO((SceneResources.Prefab)SceneResources.Prefab.targeted_yellow_low)));
			}
			m_markerPools[6] = new OneGUIPrefab(list);
		}
	}

	GameObject ShowPrefabPO(SceneResources.Prefab prefab)
	{
		var isHideIfDead = true;
        // The duration of 100000 seconds keeps the effect from timing out, so the pooled object
        // can be reused.
        var obj = ActionObject.ShowPrefabEffect(m_markerParent.gameObject, new SceneResources.Prefab[] { prefab }, null, out isHideIfDead, 100000f, false, true, 100000f, 0);
		var eff = obj.GetComponent<InGame2DEffect>();
		if (eff != null)
			eff.destroyAfterUse = false;

		var panel = obj.GetComponent<UIPanel>();
		if (panel != null)
		{
			// Each marker's own UIPanel is removed right after creation, so the object keeps no
			// panel of its own.
			UnityEngine.Object.Destroy((UnityEngine.Object)panel);
		}
		if (eff != null)
			eff.SetEnable(false);
		return obj;
	}

	public void PreCreateSelectionGUI()
	{
		// A non-null list means the arrows already exist, so repeated calls do nothing.
		if (createdEffOffsets != null)
			return;

		createdEffOffsets = new List<EffectMove>();
		var prefab = AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[(int)SceneResources.Prefab.targetArrowEffect];
		// Fifty arrows are made ahead of time and moved far away, so they exist but are out of
		// view.
		for (int i = 0; i < 50; i++)
		{
			var obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
			var effOffset = obj.AddComponent<EffectMove>();
			effOffset.hideIfDead = true;

			effOffset.MoveFarAway(true);

			createdEffOffsets.Add(effOffset);
		}

		Logger.Instance.DE_LOG("Prepared selected eff:" + createdEffOffsets.Count);
	}

	public void HideAllSelectionGUIs()
	{
		if (createdEffOffsets == null)
			return;

		foreach (var e in createdEffOffsets)
		{
			e.MoveFarAway(true);
		}
	}

	public GameObject ShowSelectionGUI(ref int index, NetworkObject mob)
	{
		// Without PreCreateSelectionGUI there is no pool, so an error is logged and null returned.
		if (createdEffOffsets == null)
		{
			Logger.Instance.LOG_ERROR("Need to init createdEffOffsets");
			return null;
		}

		EffectMove effOffset = null;
		// index is a cursor the caller keeps: within the pool it reuses that arrow, and otherwise
		// a new arrow is made and appended. For example, index 50 on a pool of 50 adds arrow 50
		// and leaves index at 51.
		if (0 <= index && index < createdEffOffsets.Count)
		{
			effOffset = createdEffOffsets[index];
		}
		else
		{
			var prefab = AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[(int)SceneResources.Prefab.targetArrowEffect];
			var obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
			effOffset = obj.AddComponent<EffectMove>();
			effOffset.hideIfDead = true;
			createdEffOffsets.Add(effOffset);
			Logger.Instance.DE_LOG("GameObject Create newly(index=" + index + " count:" + createdEffOffsets.Count);
		}

		effOffset.SetParticleOffset(mob.transform, 1f);

		// The vertical offset scales with the target's half height, so taller targets get their
		// arrow placed higher.
		effOffset.SetOffset(new Vector3(
			GameConstants.TARGET_EFFECT_OFFSET_X
			, mob.GetLogic().GetHeightHalfScale() * GameConstants.TARGET_EFFECT_OFFSET_Y
			, GameConstants.TARGET_EFFECT_OFFSET_Z
			));
		// The arrow is brought back from the far-away position only after its target and offset
		// are set.
		effOffset.MoveFarAway(false);

		index++;
		return effOffset.gameObject;
	}

}
