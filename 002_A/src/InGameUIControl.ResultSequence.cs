/*
 * Runs the end-of-stage coroutine for the local player and, when it ends, hands control to
 * MainManager.FinishStageResult. It first shows every action's top GUI and clears the player's
 * effects. In client-only mode it also builds and shows a zeroed StageFinishResult and resets the
 * local player record. On success it plays a timed cutscene: a success pose and the result GUI,
 * two camera prefabs swapped under the player and tvCamera, the player moved in front of tvCamera,
 * and one teleport effect per placed pet. On failure it may show a prop popup, closes the camera
 * in, plays a wallow pose if the player is idle, and shows the result and revival popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl>
{
	IEnumerator ShowResultSequence(bool success)
	{
		// Stored on the instance so code outside this coroutine can read the outcome of the stage.
		stageSuccess = success;
		var ownPlayer = stageManager.GetMyPlayer();
		ActionObject playerAction = ownPlayer.GetComponent<ActionObject>();

		foreach (KeyValuePair<int, ActionData> item in actions)
		{
			if (item.Value.topGUI != null)
				item.Value.topGUI.SetActive(true);
		}

		ownPlayer.RemoveAllEffects();

		if (AbstractSingleton<MainManager>.Instance.clientOnly)
		{
			int exp = 0;
			// Client-only play has no server result, so every count is zero and the item list is
			// empty; the same object is passed to ShowResultGUI again later in both branches.
			result = new StageFinishResult(0, 0, 0, 0, new List<CommonItem>(), 0, 0, null, 0, exp, 0);
			ShowResultGUI(result);

			Player player = Network.Instance.GetMyInfo();
			player.doctor_ids = new int[] { exp };
			Network.Instance.GetMyInfo().doctor_exps = new int[] { 0 };
			Network.Instance.GetMyInfo().doctor_cooltimes = new long[] { 0 };
			Network.Instance.GetMyInfo().lastStage = stageManager.mapID;
		}

		if ( success )
		{
			ownPlayer.KeepMoveWhenActionFinished(false, ActionIndex.kSuccess, true);

			yield return new WaitForSeconds(1.0f);

			// The timer starts one second into the sequence in both branches.
			StartResultTimer(1.0f);
			playerAction.PlayAction(ActionIndex.kSuccess, false, false, 0.0f, false, 1.0f, null, 0.0f, 0.0f, 0, null, 0.0f);
			// resultReady is set before ShowResultGUI in both branches.
			resultReady = true;
			ShowResultGUI(result);
			yield return new WaitForSeconds(1.0f);

#region Hide Player's pet/partner and turn toward the booth
			ownPlayer.GetComponent<PlayerLogic>().ShowAllPetsAndPartners(false);
			Vector3 lookat = GetCameraPoint(ownPlayer.transform.position, 13.0f);
			playerAction.transform.forward = (lookat - ownPlayer.transform.position);
			// transform.forward is unit length, so lookat ends up one unit back from the camera
			// point, toward the player; tvCamera is later placed at this point.
			lookat = lookat - playerAction.transform.forward;
			playerAction.PlayAction(ActionIndex.kRun, false, false, 0.0f, false, 3.0f, null, 0.0f, 0.0f, 0, null, 0.0f);

			// Shadows stay off while the player is hidden and are turned back on once the player
			// is reactivated.
			stageManager.SetShadowEnable(false);

			GameObject eventHandler = (Instantiate(AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[(int)SceneResources.Prefab.END_CALL_CAM]) as GameObject);
			eventHandler.transform.parent = ownPlayer.transform;
			eventHandler.transform.localPosition = Vector3.zero;
			eventHandler.transform.localRotation = Quaternion.identity;
			eventHandler.transform.localScale = Vector3.one;

			AudioListener AL = eventHandler.GetComponentInChildren<AudioListener>();
			// Unity expects only one active AudioListener in a scene, so the instantiated camera's
			// listener is turned off and the existing one keeps handling audio.
			if ( AL )
				AL.enabled = false;

			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_END_CALL, 0.0f, 1.0f);
			yield return new WaitForSeconds(1.0f);
#endregion

#region pan up and move camera out of character
			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_BGM, 0.5f, false, true, false);
			playerAction.PlayAction(ActionIndex.kNormal, false, false, 0.0f, false, 1.0f, null, 0.0f, 0.0f, 0, null, 0.0f);
			// The player stays inactive during the "Take 1" clip and is reactivated once "Take
			// 001" starts.
			ownPlayer.gameObject.SetActive(false);

			GameObject tvCamera = (Instantiate(AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[(int)SceneResources.Prefab.END_CLEANER]) as GameObject);
			tvCamera.transform.parent = ownPlayer.transform.parent;
			tvCamera.transform.position = lookat;
			tvCamera.transform.localRotation = Quaternion.identity;
			tvCamera.transform.localScale = Vector3.one;

			Animation ani = tvCamera.GetComponent<Animation>();
			if ( ani )
				ani.Play("Take 1");
			// The first camera is destroyed only after tvCamera exists and its animation has
			// started, so a camera is present during the swap.
			Destroy( eventHandler );

			eventHandler = (Instantiate(AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[(int)SceneResources.Prefab.END_CLEANER_CAM])) as GameObject;
			eventHandler.transform.parent = tvCamera.transform;
			eventHandler.transform.localPosition = Vector3.zero;
			eventHandler.transform.localRotation = Quaternion.identity;
			eventHandler.transform.localScale = Vector3.one;

			AL = eventHandler.GetComponentInChildren<AudioListener>();
			if ( AL )
				AL.enabled = false;

			yield return new WaitForSeconds(0.5f);
#endregion

#region move character to camera front
			if ( ani )
				ani.Play("Take 001");
			Destroy( eventHandler );

			stageManager.SetShadowEnable(true);
			ownPlayer.gameObject.SetActive(true);

			Vector3 cameraTargetPosition = GetCameraPoint(tvCamera.transform.position, 13.8f);
			ownPlayer.transform.forward = (cameraTargetPosition - tvCamera.transform.position);
			// The player faces away from tvCamera and stands 3.5 units short of the target point,
			// between tvCamera and that point.
			ownPlayer.transform.position = (cameraTargetPosition - ownPlayer.transform.forward * 3.5f);
			stageManager.PlayTeleportOut();
			int petCount = ownPlayer.GetComponent<PlayerLogic>().PlacePetsAroundPlayer(5.0f, false);

			// Points from the player back toward tvCamera; each teleport booth is turned to face
			// this way.
			Vector3 toCamera = -ownPlayer.transform.forward;

			yield return new WaitForSeconds(0.5f);
#endregion

#region teleport effect for each pet
			if ( petCount > 0 )
			{
				GameObject teleportPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_BOOTH, typeof(GameObject), false, null) as GameObject;
				for ( int i = 0; i < petCount; ++i )
				{
					// Spreads booths 2 units apart and centred on the target point; with petCount
					// 3 the offsets are -2, 0 and 2, and with 2 they are -1 and 1.
					float offset = 2.0f * (i - (petCount - 1) * 0.5f);
					GameObject teleport = Instantiate(teleportPrefab) as GameObject;
					teleport.transform.position = cameraTargetPosition + ownPlayer.transform.right * offset;
					teleport.transform.forward = toCamera;
					teleport.GetComponent<TeleportObject>().PlayForNPC();
					// The short wait between booths makes them appear one at a time.
					yield return new WaitForSeconds(0.2f);
				}
				yield return new WaitForSeconds(1.0f);
			}
#endregion
		}
		else
		{
			yield return new WaitForSeconds(1.0f);

			if ( stageManager.IsPropAvailable() )
			{
				propMessagePopupManager.ShowPropPopup(PROP_TYPE.NORMAL, AbstractSingleton<GameDB>.Instance.GetText(0), string.Empty, 0.0f, 0.0f, 2.0f, false, 0);
			}
			StartResultTimer(1.0f);
			yield return new WaitForSeconds(1.0f);

			CameraSmoothRotate mainCameraRotate = Camera.main.GetComponent<CameraSmoothRotate>();
			mainCameraRotate.CloseUpToTarget(false);
			yield return new WaitForSeconds(1.0f);

			// The wallow pose is played only when no other action is running, so an action already
			// in progress is not interrupted.
			if ( !ownPlayer.IsPlayingAction() )
			{
				playerAction.PlayAction(ActionIndex.kWallow, false, false, 0.0f, false, 1.0f, null, 0.0f, 0.0f, 0, null, 0.0f);
			}
			resultReady = true;
			ShowResultGUI(result);
			ShowRevivalPopup();
			yield return new WaitForSeconds(1.0f);

			AbstractSingleton<Sound>.Instance.PlayBGM(CONSTANTS.SOUND_BGM, 0.5f, false, true, false);
		}

		// Reached after either branch, once the full sequence has finished.
		AbstractSingleton<MainManager>.Instance.FinishStageResult();
	}
}
