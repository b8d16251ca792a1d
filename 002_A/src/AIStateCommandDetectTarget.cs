/*
 * Reads the object stored under a dictionary key and, if there is one, reacts to it as a detected
 * jail. It picks the detect action and sound by whether the jail holds more than one prisoner,
 * then gives the sound to the jail, turns the owner to face the target and lets a partner play its
 * detect voice. An empty key does nothing.
 */
using UnityEngine;

public class AIStateCommandDetectTarget : AIStateCommand {
	string comparisonTarget;
	
	public AIStateCommandDetectTarget(AbstractLogic me, string comparisonTarget) : base(me) {
		this.comparisonTarget	= comparisonTarget;
	}
	
	public override void Do() {
		object	_target	= me.GetDictionaryObject(comparisonTarget);
		
		if(_target != null) {
			AbstractLogic	target	= (AbstractLogic)_target;
			JailLogic		jail	= target.GetComponent<JailLogic>();
			
			// With a prisoner list of length 2 or more the "with friends" action and sound are
			// chosen; length 1, no list or no JailLogic gives plain DETECT_JAIL.
			bool	bHaveFriends	= jail != null && jail.prisonerList != null && jail.prisonerList.Length > 1;
			
			ActionIndex		action;
			if(bHaveFriends) {
				action	= ActionIndex.DETECT_JAIL_WITH_FRIENDS;
			} else {
				action	= ActionIndex.DETECT_JAIL;
			}
			
			ActionObject	actionObject	= me.GetActionObject();
			if(actionObject) {
				actionObject.SetAction(action, false, false);
			}
			
			if(jail != null) {
				GameObject sound = (GameObject)GameObject.Instantiate(AbstractGlobalInstance<SceneResources>.GetGlobalInstance().resources[bHaveFriends ? SceneResources.INDEX_JAIL_DETECT_WITH_FRIENDS : SceneResources.JAIL_DETECT]);
				jail.DetectJail(sound);
			}
			
			// The height difference is kept, so the owner tilts up or down when the target is
			// higher or lower.
			Vector3 direction		= target.transform.position - me.transform.position;
			direction.Normalize();
			me.transform.forward	= direction;
			
			PartnerLogic partner	= me.GetComponent<PartnerLogic>();
			if(partner) {
				partner.PlayDetectVoice(target);
			}
		}
	}
}
