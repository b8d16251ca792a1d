/*
 * Makes every prisoner listed by a child JailLogic play the named animation when the cutscene runs
 * its extra step, holding the last frame.
 */
using UnityEngine;

public class JailCameraScene : CutSceneController{

	public string npcAnimation;

	public int completeZoneID;

	protected override void PlayOther ()
	{
		JailLogic jailLogic = GetComponentInChildren<JailLogic>();

		if(jailLogic != null)
        {
			if(!string.IsNullOrEmpty(npcAnimation) && jailLogic.prisonerList != null)
            {
				foreach(GameObject prisonerModel in jailLogic.prisonerList)
                {
					Animation anim = prisonerModel.GetComponent<ActionObject>().GetModel().GetComponent<Animation>();
					// The indexer yields null for a missing clip, so prisoners without it are
					// skipped.
					AnimationState state = anim[npcAnimation];
					if(state != null)
                    {
						state.wrapMode = WrapMode.ClampForever;
						state.time = 1f;
						anim.Play(npcAnimation);
					}
				}
			}
		}
	}
}
