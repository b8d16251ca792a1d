using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list that the plasma injection screen (PlasmaUpgradeUIControl) pages through: the fusion
/// first, then each equipped doctor, each with its id and experience. The entry in focus is
/// handed to the screen through UpdateFusionValueForInvoke whenever it changes.
/// </summary>
public class PlasmaUpgradeDoctorListControl : MonoBehaviour
{
	class Entry
	{
		public bool isDoctor;
		public int id;
		public int exp;
	}

	public GameObject levelUpEffect;

	List<Entry> entries = new List<Entry>();
	int focusIndex = 0;

	public bool IsChanging
	{
		get { return false; }
	}

	public void UpdateForInvoke(int fusionId, int fusionExp, int[] doctorIds, int[] doctorExps, int focus)
	{
		entries.Clear();
		entries.Add(new Entry { isDoctor = false, id = fusionId, exp = fusionExp });
		if (doctorIds != null)
		{
			for (int i = 0; i < doctorIds.Length; i++)
			{
				if (doctorIds[i] == 0)
					continue;
				int exp = (doctorExps != null && i < doctorExps.Length) ? doctorExps[i] : 0;
				entries.Add(new Entry { isDoctor = true, id = doctorIds[i], exp = exp });
			}
		}
		Focus(Mathf.Clamp(focus, 0, entries.Count - 1));
	}

	public void ShowPrevDoctor()
	{
		if (entries.Count > 0)
			Focus((focusIndex + entries.Count - 1) % entries.Count);
	}

	public void ShowNextDoctor()
	{
		if (entries.Count > 0)
			Focus((focusIndex + 1) % entries.Count);
	}

	public void UpdateDoctorExp(bool isDoctor, int id, int exp)
	{
		Entry entry = Find(isDoctor, id);
		if (entry != null)
			entry.exp = exp;
	}

	// The entry in focus after its upgrade: a doctor may come back under a new id.
	public void SetDoctorIdAndExp(bool isDoctor, int id, int exp)
	{
		if (focusIndex < entries.Count && entries[focusIndex].isDoctor == isDoctor)
		{
			entries[focusIndex].id = id;
			entries[focusIndex].exp = exp;
		}
	}

	public void SetDoctorExp(bool isDoctor, int id, int exp, int newId)
	{
		Entry entry = Find(isDoctor, id);
		if (entry != null)
		{
			entry.id = newId;
			entry.exp = exp;
		}
	}

	public void PlayLevelUpEffect()
	{
		if (null != levelUpEffect)
			levelUpEffect.SetActive(true);
	}

	public void RemoveLevelUpEffect()
	{
		if (null != levelUpEffect)
			levelUpEffect.SetActive(false);
	}

	Entry Find(bool isDoctor, int id)
	{
		return entries.Find(e => e.isDoctor == isDoctor && e.id == id);
	}

	void Focus(int index)
	{
		focusIndex = index;
		Entry entry = entries[index];
		PlasmaUpgradeUIControl owner = AbstractGlobalInstance<PlasmaUpgradeUIControl>.GetGlobalInstance();
		if (null != owner)
			owner.UpdateFusionValueForInvoke(entry.isDoctor, entry.id, entry.exp);
	}
}
