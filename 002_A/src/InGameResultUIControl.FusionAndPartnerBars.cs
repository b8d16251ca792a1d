/*
 * Two coroutines animate result-screen gauges, one for fusion progress and one for a partner's
 * level, by stepping an NGUI sprite's fillAmount and rewriting a level label for each level from a
 * start level up to an end level. Each inner loop shows the current value for 0.1 seconds, then
 * adds a fixed increment every 0.01 seconds until that level's target is reached. The bar then
 * restarts at zero for the next level. The partner coroutine also plays a sound and spawns an
 * effect on each completed intermediate level, then writes exp or max-level text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class InGameResultUIControl : MonoBehaviour
{
	IEnumerator CoFusionBar()
	{
		UILabel labelFusionText = fusionInfoUI.transform.FindChild("FusionGauge/FromText").GetComponent<UILabel>();
		UISprite spriteFusionBar = fusionInfoUI.transform.FindChild("FusionGauge/GaugeFore").GetComponent<UISprite>();
		float fusionBarValue = 0f;
		// This stays 1, with the bar starting at 0, when no row exists for _oldFusionID.
		float maxFusionValue = 1;

		GameDB.Plasma_Fusion fusionData;

		// Both bar values come from the _oldFusionID row, converted from exp into a fill fraction
		// by GetUsedPEB.
		if (AbstractSingleton<GameDB>.Instance.GetData(_oldFusionID, out fusionData))
		{
			maxFusionValue = fusionData.GetUsedPEB(_fusionExp);
			fusionBarValue = fusionData.GetUsedPEB(_oldFusionExp);	
		}

		bool bIsFirstTick = true;
		int addFusionLevel = 0;

		if(_oldFusionID == _fusionID)
		{
			// The gain label is the plain exp difference when the ID is unchanged.
			addFusionLevel = _fusionExp - _oldFusionExp;
		}
		else
		{
			GameDB.Plasma_Fusion startFusionData;
			if( AbstractSingleton<GameDB>.Instance.GetData(_fusionID, out startFusionData) )
			{
				// Across IDs, the gain is what remains of the _fusionID row's Req_PEB plus the new
				// exp. For example, with Req_PEB 100, old exp 70 and new exp 20, this gives 30 +
				// 20 = "+50".
				addFusionLevel = startFusionData.Req_PEB - _oldFusionExp;
				fusionBarValue = startFusionData.GetUsedPEB(_oldFusionExp);
			}
			addFusionLevel += _fusionExp;
		}
		
		// The increment is the whole distance in level units divided by 0.8. For example, with
		// equal IDs, a target of 0.6 and a start of 0.2, the tick is 0.5, so the second pass gives
		// 0.7, which is clamped to 0.6.
		float tick = (_oldFusionID - _fusionID + maxFusionValue - fusionBarValue) / 0.8f;

		fusionInfoUI.transform.FindChild("FusionGauge/ToText").GetComponent<UILabel>().text = "+" + addFusionLevel.ToString();

		int step = _fusionID;
		// The levels run from _fusionID up to _oldFusionID. If the first is larger,
		// nothing animates.
		while(step <= _oldFusionID)
		{
			// Levels before _oldFusionID fill completely. The last level stops at the new exp's
			// fraction, or at 1 if the row is missing.
			float curMaxFusionValue = 1;
			if(step < _oldFusionID)
				curMaxFusionValue = 1f;
			else if(AbstractSingleton<GameDB>.Instance.GetData(_oldFusionID, out fusionData) )
				curMaxFusionValue = fusionData.GetUsedPEB(_fusionExp);

			labelFusionText.text = step.ToString();

			// If the bar already meets the target, this level shows only its label and no frames
			// are waited.
			while(fusionBarValue < curMaxFusionValue)
			{
				if(bIsFirstTick == false)
					fusionBarValue = Mathf.Min(curMaxFusionValue, fusionBarValue+tick);
				spriteFusionBar.fillAmount = fusionBarValue;

				float waitTime = bIsFirstTick ? 0.1f : 0.01f ;
				yield return new WaitForSeconds(waitTime);

				bIsFirstTick = false;
			}

			fusionBarValue = 0;
			step += 1;
		}
	}

	IEnumerator CoPartnerBar(Transform transform, Player prevPartner, Player currPartner)
	{
		transform.FindChild("PartnerInfo").transform.localPosition = Vector3.zero;

		UISprite spritePartnerBar = transform.FindChild("PartnerGauge/GaugeFore").GetComponent<UISprite>();
		UILabel labelPlayerLvText = transform.FindChild("PartnerGauge/LevelText").GetComponent<UILabel>();

		bool bIsUser = false;

		// 파트너별 게이지 수치 구하기.
		float oldPartnerGauge = InGameUIControl.GetPlayerLevelUpPercent(bIsUser, prevPartner.level ,prevPartner.exp);
		float currPartnerGauge = InGameUIControl.GetPlayerLevelUpPercent(bIsUser, currPartner.level ,currPartner.exp);

		// This is the same distance-over-constant increment as the fusion bar, using 0.5. For
		// example, with equal levels and gauges of 0.7 and 0.3, the increment is 0.8.
		float addLevelTick = (prevPartner.level - currPartner.level + oldPartnerGauge - currPartnerGauge)/0.5f;
		AbstractSingleton<Logger>.Instance.DE_LOG("addLevelTick : " + (prevPartner.level-currPartner.level) + "," + oldPartnerGauge + "," + currPartnerGauge );
		// The bar starts at currPartner's gauge and fills toward prevPartner's.
		float partnerBarValue = currPartnerGauge;
		spritePartnerBar.fillAmount = partnerBarValue;
		
		bool bIsFirstTick = true;


		int step = currPartner.level;
		while(step <= prevPartner.level)
		{
			float curMaxPartnerBarValue;
			if(step < prevPartner.level)
			{
				curMaxPartnerBarValue = 1f;
			}
			else
			{
				curMaxPartnerBarValue = oldPartnerGauge;
			}
			
			labelPlayerLvText.text = string.Format("{0}", step);

			int curExp = InGameUIControl.GetPlayerLevelUpNeedExp(bIsUser, step);

			while(partnerBarValue < curMaxPartnerBarValue)
			{
				if(bIsFirstTick == false)
					partnerBarValue = Mathf.Min(curMaxPartnerBarValue, partnerBarValue + addLevelTick);
				spritePartnerBar.fillAmount = partnerBarValue;

				float waitTime = bIsFirstTick ? 0.1f : 0.01f ;
				yield return new WaitForSeconds(waitTime);

				bIsFirstTick = false;

				// The exact comparison holds because Mathf.Min returns the target itself once the
				// bar reaches it.
				if(step < prevPartner.level && partnerBarValue == curMaxPartnerBarValue)
				{
					AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EXP_LEVEL_UP);
					GameObject go;
					go = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.EFFECT_INGAME_RESULT_PARTNER_LV_UP, typeof(GameObject), SceneManager.c_UseCaching) as GameObject;

					if(go != null)
					{
						var cameraComponent = GameObject.Find(CONSTANTS.SCENE_CAMERA_WORLD).GetComponent<Camera>();
						var uiCameraComponent = InGameUIControl.GetGlobalInstance().transform.FindChild(CONSTANTS.OBJECT_ROOT_CAMERA_UI_NGUI).GetComponent<Camera>();

						// https://docs.unity3d.com/ScriptReference/Camera.WorldToViewportPoint.html
						// world에서 viewport로 반환
						// world영역에 나타나는 ui 좌표 반환 (하지만 background camera의 0~1 사이에 있는 viewport좌표를 반환)
						var tempVec = uiCameraComponent.WorldToViewportPoint(transform.FindChild("IconAlign").position);
						// backgroud camera를 사용해서 화면에 출력하기 때문에 viewport value를 현재 ui근처로 만들어준다.
						tempVec.z = 10f;
						// background camera가 깊이 있기 때문에,
						var effect = UnityEngine.Object.Instantiate(go) as GameObject;
						// viewport값 (캐쉬된 total effect를) camera에비례해서 실제 worldPos 찍어주고 지정된 pos로 effect 1개 생성
						effect.transform.position = cameraComponent.ViewportToWorldPoint(tempVec);

						// BoxEffect is given a duration of 2 seconds.
						var boxComponent = effect.AddComponent<BoxEffect>();
						boxComponent.durationTime = 2.0f;
					}
				}
			}

			partnerBarValue = 0;
			step += 1;
		}


		AbstractSingleton<GameDB>.Instance.GetData(currPartner.byClass, out GameDB.PC_Status pcStatus);

		// 이전 파트너 합성 전 파트너 레벨과 합성 후 레벨이 같고 exp도 같으면 완료로 표기
		if (currPartner.level == prevPartner.level && prevPartner.exp == currPartner.exp)
		{
			// When level and exp are unchanged below the cap, the text is left untouched.
			if (pcStatus.PartnerMaxLevel == currPartner.level)
			{
				transform.FindChild("PartnerGauge/NextPointText").GetComponent<UILabel>().text = CONSTANTS.UI_TEXT_IN_RESULT_MAX_LEVEL;
			}
		}
		// 레벨이나 exp가 다르면 경험치 표시
		else
		{
			// The localized format receives prevPartner's exp minus currPartner's exp.
			transform.FindChild("PartnerGauge/NextPointText").GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.UI_TEXT_IN_RESULT_ONLY_EXP_LABEL)
				, prevPartner.exp - currPartner.exp);
		}

		// This replaces the numeric level written by the loop whenever prevPartner is at or above
		// PartnerMaxLevel.
		if (prevPartner.level >= pcStatus.PartnerMaxLevel)
			labelPlayerLvText.text = string.Format("{0}", CONSTANTS.UI_TEXT_IN_RESULT_MAX_LEVEL);
	}
}
