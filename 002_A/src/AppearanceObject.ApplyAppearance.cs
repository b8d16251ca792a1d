/*
 * Applies a character's appearance data to this component: it shows the listed parts, sets body
 * scale and plays an appearance sound, keeping a looping one in mLoopSound so the next call can
 * stop it. A lazily built name-to-Transform map over resourceBody serves node lookups. Other
 * methods pick an appearance index from current HP, and fill an ActionObject's action slots with
 * skill and attack animations and effects. Attack setup records effect-position overrides in
 * mEffectPositionRemap, which later skill setup reads, so attack actions should be set up before
 * skill actions.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class AppearanceObject : MonoBehaviour {
   
   public void ApplyAppearance(GameDB.SAppearance appearance, float bodyScale = 0f) {
      assert_body();
      
      ApplyBodyScale(bodyScale);
      
      // Parts that the GameDB lookup cannot find are skipped. Two passes apply every left-equip
      // part before all other parts, so the left-equip parts are always handled first whatever
      // order shownObjects lists them in.
      if (appearance.shownObjects != null) {
         foreach (var partName in appearance.shownObjects) {
            GameDB.SAppearancePart part;
            if (AbstractSingleton<GameDB>.Instance.GetData(partName, out part)) {
               if (part.partName == Definitions.PartToString(ItemPart.LEFT_EQUIP)) {
                  ApplyResourcePart(part, true);
               }
            }
         } 
         
         foreach (var partName in appearance.shownObjects) {
            GameDB.SAppearancePart part;
            if (AbstractSingleton<GameDB>.Instance.GetData(partName, out part)) {
               if (part.partName != Definitions.PartToString(ItemPart.LEFT_EQUIP)) {
                  ApplyResourcePart(part, true);
               }
            }
         }  
      }
      
      // Any loop started by an earlier call is stopped first, even when the new appearance has no
      // sound, so loops never stack.
      if (mLoopSound != null) {
         mLoopSound.Stop();
      }
      if (!string.IsNullOrEmpty(appearance.sound)) {
         if (appearance.loop) {
            AbstractSingleton<Sound>.Instance.AddAudioAndPlayLoop(gameObject, ref mLoopSound, appearance.sound);
         } else {
            AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, appearance.sound);  
         }
      }
   }
   
   /// <summary>
   /// Builds the map once and reuses it unless forced is true; with no resourceBody it returns
   /// early, leaving the map null, or unchanged when forced.
   /// </summary>
   private void assert_prepareNodeMap(bool forced = false) {
      if (!forced && mNodeMap != null) {
         return;
      }
      
      if (resourceBody == null) {
         return;
      }
      
      mNodeMap = new Dictionary<string, Transform>();
      PrepareNodeMapBody(resourceBody.transform);
   }

	/// <summary>
	/// Returns null for an empty name, for a map that could not be built, or for a name not present
	/// in the map.
	/// </summary>
	public Transform getNodeMap(string asdf){
		
		
		if (string.IsNullOrEmpty(asdf)) {
			return null;
		}
		
		assert_prepareNodeMap();
		if (mNodeMap == null) return null;
		
		Transform t;
		if (mNodeMap.TryGetValue(asdf, out t)) {
			return t;
		} else {
			return null;
		}
	}

   public void UpdateHPAppearance() {
      if (mCharacterResourceData.appearance == null) {
         return;
      }
      // With fewer than two entries there is nothing to switch between.
      if (mCharacterResourceData.appearance.Count < 2) {
         return;
      }
      
      if (mParameter == null) {
         mParameter = GetComponent<Parameter>();
      }
      // The rate is scaled and truncated, so 0.999 becomes 99.
      int hpPercent = (int)(mParameter.GetHPRate() * 100f);
      int index = 0;
      int selectedIndex = 0;
      // Picks the last entry whose threshold is at or above current HP, falling back to 0.
      // Thresholds 100, 50, 20 at 40 percent: 100 and 50 qualify, 20 does not, so index 1 is
      // chosen.
      foreach (var appearance in mCharacterResourceData.appearance) {
         if (appearance.HPPercentage >= hpPercent) {
            selectedIndex = index;
         }
         index++;
      }
      
      if (Logger.ENABLE_LOG) {
         AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { "", name, "", hpPercent, "", selectedIndex }));
      }
      ChangeAppearance(selectedIndex);
   }
   
   public void SetupSkillAnimation(ActionObject actionObject, List<GameDB.SkillResourceName> crntActionSerial, ActionIndex fromAction, bool FirstEvadeAction = false) {
      if (mCharacterResourceData.appearance == null) {
         return;
      }
      if (mCharacterResourceData.skills == null) {
         return;
      }
      
      if (crntActionSerial == null) {
         return;
      }
      
      // Entry i always fills slot fromAction + i; an entry whose resource is not found leaves its
      // slot untouched but still uses up the offset.
      for (int i=0; i<crntActionSerial.Count; i++) {
         int skillID = crntActionSerial[i].ID;
         string skillResource = crntActionSerial[i].resource;
         string methodName = crntActionSerial[i].methodName;
         
         GameDB.SAttackResource resource;
         if (GameDB.SAttackResource.TryGet(skillResource, mCharacterResourceData.skills, out resource)) {
            ActionIndex targetAction = (ActionIndex)( (int) fromAction + i);
            resource.baseAnimSpeed = 1;
            // Because baseAnimSpeed was just set to 1, the duration type here is always e_ADT_FULL
            // and the speed passed is 1.
            actionObject.SetupAction(targetAction, resource.animation, false
                                      , "", 1f, skillID, string.IsNullOrEmpty(methodName) ? "Start" : methodName, null, null, true, ActionObject.PlayMode.PLAY_ONCE
                                      , resource.baseAnimSpeed > 0 ? GameDB.ActionDurationType.e_ADT_FULL : GameDB.ActionDurationType.e_ADT_BEGIN_TO_END
                                      , 0f
                                      , (float)resource.baseAnimSpeed, null, null);
            resource.effectCount = crntActionSerial[i].effectCount;
            
            // fixFlyTargetPos is only ever set to true here, and only for fly-to-target resources
            // in the first evade action.
            if (resource.flyToTarget && FirstEvadeAction) {
               resource.fixFlyTargetPos = FirstEvadeAction;
            }
            
            SetupActionAnimation(actionObject, targetAction, resource);
         }
      }
   }

   public void SetupActionAnimation(ActionObject actionObject, ActionIndex actionIndex, GameDB.SAttackResource resource) {
      // Skill actions only read the remap. Attack actions at ATTACK_EFFECT_INDEX plus n take
      // part-specific effects from slot n of the part arrays. When a part effect exists, its
      // position replaces the resource's and the old-to-new pair is recorded; if the position is
      // empty or missing it is cleared to null. With resource position a and part position b, a
      // maps to b, so a later skill with position a gets b.
      if (ActionObject.IsSkillAction(actionIndex))  { 
         // As initial value for showing variation for a skill.
         if (!string.IsNullOrEmpty(resource.effectPosition) && mEffectPositionRemap != null) {
            string newPosition;
            if (mEffectPositionRemap.TryGetValue(resource.effectPosition, out newPosition)) {
               
               resource.effectPosition = newPosition;
            }
         }
      } else {
         int skillResourceIndex = (int)actionIndex - ActionObject.ATTACK_EFFECT_INDEX;
         if (mPartEffectResources != null && skillResourceIndex >= 0 && skillResourceIndex < mPartEffectResources.Length) {
            if (!string.IsNullOrEmpty(mPartEffectResources[skillResourceIndex])) {
               resource.effectResource = mPartEffectResources[skillResourceIndex];
               if (mPartEffectPositions != null && skillResourceIndex >= 0 && skillResourceIndex < mPartEffectPositions.Length) {
                  if (!string.IsNullOrEmpty(mPartEffectPositions[skillResourceIndex])) {
                     if (resource.effectPosition != null && resource.effectPosition != mPartEffectPositions[skillResourceIndex]) {
                        if (mEffectPositionRemap == null) {
                           mEffectPositionRemap = new Dictionary<string, string>();
                        }
                        mEffectPositionRemap[resource.effectPosition] = mPartEffectPositions[skillResourceIndex];
                     }
   
                     resource.effectPosition = mPartEffectPositions[skillResourceIndex];
                  } else {
                     resource.effectPosition = null;
                  }
               } else {
                  resource.effectPosition = null;
               }
            }
         } 
      }
      actionObject.SetupActionEffectInformation(actionIndex, resource);
   }
   
   /// <summary>
   /// skills is used without a null check here, unlike in SetupSkillAnimation.
   /// </summary>
   public bool GetAppearanceAttackResource(string skillResource, out GameDB.SAttackResource attackResource) {
      return mCharacterResourceData.skills.TryGetValue(skillResource, out attackResource);
   }
   
   public AnimationType GetAnimationType() {
      return (AnimationType) mCharacterResourceData.animationType;
   }
}
