/*
 * Toggles a partner's selection, and when its death completes either spends an eyepatch item or
 * destroys the instance item. SetSelect shows the arrow and a selection effect when selected; when
 * deselected it resets aggro, saves the target group and destroys the instance item. DoComplete
 * counts down three seconds before calling OnCompleteDeath.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class PartnerLogic : CharacterLogic
{
    public void SetSelect(bool val)
    {
        // Same-value calls return early, so the effect is not destroyed and respawned.
        if (isSelected == val)
        {
            DevTool.Log(name + " Select same. " + val);
            return;
        }
        DevTool.Log(name + " Select change.. " + isSelected + " -> " + val);
        isSelected = val;
        
        SelectArrowMesh.SetActive(isSelected);
        
        // The old effect is removed first, so this method leaves at most one selection effect.
        if (effect != null)
        {
            Destroy(effect);
        }
        if (val)
        {
            saveTargetGroupID = -1;
            bool isFound;
            // The effect appears at a random floor point within 2 of master, raised 5 units.
            Vector3 pos = GetRandomPosOnFloor(master, 2f);
            pos.y += 5f;
            bool isLoop = false;
            effect = ActionObject.ShowPrefabEffect((this), new SceneResources.Prefab[]{SceneResources.Prefab.effect_FX_Selection}, new Vector3[]{pos}, out isFound, NETWORK_COLOR.NORMAL, isLoop);
        }
        else
        {
            Network.Instance.ResetAggro(network_target_id);
            saveTargetGroupID = targetGroupID;
            DestroyInstanceItem();
        }
        EmptyBoxHide(val);
    }
    
    public void CompleteDeath()
    {
        bool found = RemoveInstanceItem(InGameItemType.EYEPATCH, 0.3f);
        
        int num = GetInstanceItemCount(InGameItemType.EYEPATCH);
        DevTool.Log(name + " item count:" + num);
        if (num == 0)
        {
            // The argument is true when no eyepatch was found to remove.
            DestroyInstanceItem(!found);
        }
        else
        {
            RestoreAI();
        }
    }
    
    private IEnumerator DoComplete()
    {
        AcceleFallingOff(true);
        float waitTime = 3f;
        while (waitTime > 0)
        {
            // Clamping to 0 makes the loop end exactly; with deltaTime 0.02 it runs about 150
            // times.
            waitTime = Mathf.Max(0, waitTime - Time.deltaTime);
            AcceleFallingOff(waitTime);
            if (waitTime == 0)
            {
                break;
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
        
        AcceleFallingOff(true);
        CancelInvoke("DestroyTimer");
        OnCompleteDeath();
    }
    
    private struct SelectionAIState
    {
        public AIStateGroup ai;
        public int skillEffectFlagForSelection;
        
        public SelectionAIState(AIStateGroup ai, int skillEffectFlagForSelection = 0)
        {
            this.ai = ai;
            this.skillEffectFlagForSelection = skillEffectFlagForSelection;
        }
    }
}
