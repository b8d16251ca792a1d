/*
 * Coroutines that animate HUD values: the gold, score and PEB counters step toward a target, the
 * enemy HP bar drains behind its current value, and added labels get a timed effect. Each is a
 * Unity iterator yielding WaitForSeconds, so it runs through StartCoroutine. They share fields
 * with the rest of the partial class, such as the actualGain counters, the HP bars and
 * addedLabelTable.
 */
using System.Collections;
using UnityEngine;

public partial class InGameUIControl :AbstractGlobalInstance<InGameUIControl> {

	#region update label



	IEnumerator updateGoldLabelCoroutine(int target)
	{
		if(SkipInGameProcess)
			yield break;

		int distance = target - actualGainCoins;
		// The step is the gap times 5000, so a gap of 3 gives 15000, and the Min below clamps the
		// first step to the target.
		int moveQuantity = Mathf.CeilToInt(distance * 5000f);

		// A target at or below the current count leaves the loop unrun.
		while(actualGainCoins < target) {

			SetGainGoldDirectly(Mathf.Min(actualGainCoins + moveQuantity, target));
			yield return new WaitForSeconds(.05f);
		}
	}


	IEnumerator updateScoreLabelCoroutine(int target)
	{
		if(SkipInGameProcess)
			yield break;

		int distance = target - actualGainScore;
		int moveQuantity = Mathf.CeilToInt(distance * 5000f);

		while(actualGainScore < target) {

			SetGainScoreDirectly(Mathf.Min(actualGainScore + moveQuantity, target));
			yield return new WaitForSeconds(.05f);
		}
	}
	
	IEnumerator updatePEBLabelCoroutine(int target)
	{
		if(SkipInGameProcess)
			yield break;

		int distance = target - actualGainPEB;
		int moveQuantity = Mathf.CeilToInt(distance * 5000f);


		while(actualGainPEB < target) {
			SetGainPEBDirectly(Mathf.Min(actualGainPEB + moveQuantity, target));

			yield return new WaitForSeconds(.05f);
		}
	}


	#endregion
	//=========================================================================

	#region enemy hp

	IEnumerator updateCurrentEnemyHpCoroutine()
	{
		float initialTimewiseInterval = .5f;
		
		// The current bar jumps to the target at once. The actual bar trails only when it sits
		// above the target, shown by a dimmed label and the bar effect.
		currentEnemyHpBar.fillAmount = targetEnemyHpRate;

		if(ActualEnemyHpBar.fillAmount <= targetEnemyHpRate) {
			ActualEnemyHpBar.fillAmount = targetEnemyHpRate;
		} else {
			ActualEnemyHpLabel.alpha = .5f;
			EnemyHpBarEffect.enabled = true;
			EnemyHpBarEffect.Play();
		}

		float actualEnemyHpRate = ActualEnemyHpBar.fillAmount;
		yield return new WaitForSeconds(initialTimewiseInterval);

		initialTimewiseInterval = .05f;
		float lastEnemyHpRate = AbstractSingleton<MainManager>.Instance.GetCurrentEnemyHpRate();
		// The slowest drop per 0.05 s tick is 5% of the starting gap: from 0.8 to 0.6 that is
		// 0.01, so at most 20 ticks.
		float minimumFlow = (actualEnemyHpRate - targetEnemyHpRate) * initialTimewiseInterval;
		
		while(actualEnemyHpRate > targetEnemyHpRate) {
			var newValue = AbstractSingleton<MainManager>.Instance.GetCurrentEnemyHpRate();
			float decFlow = lastEnemyHpRate - newValue;
			lastEnemyHpRate = newValue;

			// When the manager's live HP rate falls faster, three times that fall replaces the
			// minimum step.
			actualEnemyHpRate -= Mathf.Max(decFlow * 3f, minimumFlow);
			ActualEnemyHpBar.fillAmount = Mathf.Max(actualEnemyHpRate, targetEnemyHpRate);

			yield return new WaitForSeconds(initialTimewiseInterval);
		}
		
		ActualEnemyHpLabel.alpha = 1f;
		EnemyHpBarEffect.enabled = false;
		EnemyHpBarEffect.Reset();
	}

	#endregion
	//=========================================================================

	#region animateScale

	IEnumerator animateScaleCoroutine(ScaleAnimTarget target, bool increment, int powerCoefficient, float duration)
	{
		if(SkipInGameProcess || target == ScaleAnimTarget.NUMERIC)
			yield break;

		if(increment)
			initializeIncrementLabel(target, powerCoefficient);

		yield return new WaitForSeconds(duration);

		var addedLabelInfo = addedLabelTable[target];
		// animCount counts overlapping runs per target, so the effect stays active until the last
		// one ends.
		addedLabelInfo.animCount += 1;
		addedLabelInfo.effectPrefab.SetActive(true);
		if(!increment)
			initializeIncrementLabel(target, powerCoefficient);

		yield return new WaitForSeconds(.1f);

		addedLabelInfo.animCount -= 1;
		adrenalinGauge -= 1;
		if(addedLabelInfo.animCount <= 0) {
			addedLabelInfo.effectPrefab.SetActive(false);
			addedLabelInfo.animCount = 0;
		}
		// The gauge drops by one per run and is clamped at zero, and the adrenalin object hides
		// once it reaches zero.
		if(adrenalinGauge <= 0) {
			adrenalinObject.SetActive(false);
			adrenalinGauge = 0;
		}
	}

	#endregion
}
