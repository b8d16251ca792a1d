/*
 * Runs the per-frame AI and logic-state update for a game object and manages the UI drawn above
 * it: an HP bar, a speech bubble and a set of skill effect objects keyed by integer flag.
 * GetObjectHeight places both the HP bar and the speech bubble just above the pivot bone. Each is
 * created once, cached in hpBar or lastSpeechBubble, and made to follow this transform through an
 * EffectMove. RefreshHPBar sends the current HP ratio to the bar and then calls any handler
 * registered with SetHPChangedHandler.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour {
    private void UpdateActingAndLogicState() {
        // AI is skipped while an attack or skill action is still playing, so AI cannot replace
        // that action. UpdateLogicState runs on every call either way.
        bool isActing = actionObject != null && (state == LogicState.ATTACK || state == LogicState.SKILL) == true &&
            actionObject.IsActionFinished() == false;

        if (isActing == false) UpdateAI();
        UpdateLogicState();
    }
    public virtual void UpdateAI() {
        UpdateAIStateGroup();
        // After the state group is refreshed, APPEARANCE starts the appearance action and any
        // state CheckStateToDead accepts starts the DEAD action. Other states set no action here.
        if (state == LogicState.APPEARANCE) {
            if (actionObject != null) {
                actionObject.SetAction(
                    ActionIndex.APPEARANCE, 
                    true, 
                    true, 
                    0.0f
                    );
            }
        }
        else if (CheckStateToDead(state) == true) {
            if (actionObject != null) {
                actionObject.SetAction(
                    ActionIndex.DEAD, 
                    false, 
                    false, 
                    0.0f
                    );
            }

        }
    }
    public float GetObjectHeight() {
        // When movableObject is set it decides the height; otherwise the
        // collider fallbacks below apply.
        if (movableObject != null) return movableObject.GetObjectHeight();

        // The fallbacks are checked in this order: capsule height, then character controller
        // height, then generic collider bounds height. With none of these, 1.5 is used.
        float height = 1.5f;
        CapsuleCollider capsuleCollider = GetComponent<CapsuleCollider>();
        if (capsuleCollider != null) {
            height = capsuleCollider.height;
        } else {
            CharacterController characterCollider = GetComponent<CharacterController>();
            if (characterCollider != null) {
                height = characterCollider.height;
            } else if (gameObject.collider != null) {
                height = gameObject.collider.bounds.size.y;
            }
        }
        return height;
    }
    public float GetObjectRadius() {
        if (movableObject != null) return movableObject.GetObjectRadius();

        // Unlike the height lookup, there is no generic collider fallback here. Without a capsule
        // or character controller, the radius stays 1.0.
        float radius = 1.0f;
        CapsuleCollider capsuleCollider = GetComponent<CapsuleCollider>();
        if (capsuleCollider != null) {
            radius = capsuleCollider.radius;
        } else {
            CharacterController characterCollider = GetComponent<CharacterController>();
            if (characterCollider != null) {
                radius = characterCollider.radius;
            }
        }
        return radius;
    }
    protected GameObject AttachHPBarToBone(GameObject resource) {
        // In editor mode, or without in-game UI control, no bar is made. If a bar already exists
        // it is returned, so at most one is created.
        if (inGameUIControl == null || AbstractSingleton<MainManager>.Instance.editor == true) {
            return null;
        }

        if (hpBar != null) {
            return hpBar.gameObject;
        }

        float height = GetObjectHeight();
        Vector3 pivotPosition = GetPivotBone().position;
        // For a pivot at y=0 and a height of 2, the bar is spawned at y=2.1.
        pivotPosition.y += height + 0.1f;

        GameObject go;
        go = Instantiate(resource, pivotPosition, Quaternion.identity) as GameObject;
        Transform tr = go.transform;
        tr.parent = stageObject.GetTopEffectPanel();
        tr.localScale = Vector3.one * 1.5f;

        Transform trHPOther = tr.FindChild(TARGET_HPBAR_OTHER);
        Transform trHPPlayer = tr.FindChild(TARGET_HPBAR_PLAYER);
        Transform trHPSelectedBack = tr.FindChild(TARGET_HPBAR_SELECTED_BACK);

        // If both sprites are found, the other-HP sprite gets the minimum depth and the player-HP
        // sprite gets one more. With a minimum of 10, that gives 10 and 11, and the selected-back
        // sprite also gets 11. If either sprite is missing, the selected-back sprite gets 10.
        int drawOrder = inGameUIControl.GetMinInGameUIDrawOrder();
        if (null != trHPOther) {
            if (null != trHPPlayer) {
                trHPOther.GetComponent<UISprite>().depth = drawOrder++;
                trHPPlayer.GetComponent<UISprite>().depth = drawOrder;
            }
        }

        if (null != trHPSelectedBack) {
            trHPSelectedBack.GetComponent<UISprite>().depth = drawOrder;
        }

        EffectMove effectMove = go.AddComponent<EffectMove>();
        effectMove.SetTarget(transform, true, false);
        hpBar = go.GetComponent<InGameHPBar>();
        // The bar type comes from the appearance object's type, or OBJECT_TYPE.NULL without one.
        // RefreshHPBar then fills the bar with the current ratio.
        hpBar.SetHP(InGameHPBar.GetHPBarType(GetObjectType()));
        RefreshHPBar();

        if (cachedSkinnedMesh == null) {
            cachedSkinnedMesh = this.GetComponentInChildren<SkinnedMeshRenderer>();
		}

        return go;
    }
    protected int GetObjectType() {
        if (appearanceObject != null) {
            return appearanceObject.GetObjectType();
        }
        return OBJECT_TYPE.NULL;
    }
    protected GameObject AttachSpeechBubble() {
        // An existing bubble is reused instead of creating a second one. It is moved away through
        // its EffectMove, or deactivated if it has none, before the caller shows new text.
        if (lastSpeechBubble != null) {
            EffectMove effectMove = lastSpeechBubble.GetComponent<EffectMove>();
            if (effectMove != null) {
                effectMove.MoveFarAway(false);
            }
            else {
                lastSpeechBubble.SetActive(false);
            }
            return lastSpeechBubble;
        }

        float height = GetObjectHeight();
        Vector3 pivotPosition = GetPivotBone().position;
        pivotPosition.y += height + 0.1f;

        GameObject resource;
        SceneResources sceneResouce = AbstractSingleton<MainManager>.Instance.sceneResources;
        if (sceneResouce != null) {
            // The first scene resource is used as the bubble prefab when scene resources exist.
            // Otherwise the prefab is loaded through ResourceManager.
            resource = sceneResouce.resources[0];
        }
        else {
            resource = AbstractSingleton<ResourceManager>.Instance.
                Load(CONSTANTS.PREFAB_SPEECH_BUBBLE, typeof(GameObject), false) as GameObject;
        }

        GameObject go = Instantiate(resource, pivotPosition, Quaternion.identity) as GameObject;

        if (stageObject != null) {
            go.transform.parent = stageObject.GetTopEffectPanel();
        }
        else {
            // Without a stage object, the bubble gets its own UIPanel with clipping turned off
            // instead of joining the top effect panel.
            UIPanel panel = go.GetComponent<UIPanel>();
            if (null == panel) {
                panel = go.AddComponent<UIPanel>();
            }

            panel.clipping = UIDrawCall.Clipping.None;
        }

        go.transform.localScale = Vector3.one;

        EffectMove bubbleMove = go.AddComponent<EffectMove>();
        bubbleMove.SetTarget(transform, true, false);
        lastSpeechBubble = go;
        return go;
    }
    public GameObject ShowSpeechBubble(
        string text, 
        bool showAlways = true, 
        bool alwaysFaceToCamera = true
        ) {
        GameObject speechBubble = AttachSpeechBubble();
        if (speechBubble) {
            speechBubble.GetComponent<InGameUISpeechBubble>().
                ShowText(text, showAlways, alwaysFaceToCamera);
        }

        if(alwaysFaceToCamera == false) {
            // A bubble that does not face the camera is shrunk to 0.6 of its normal scale.
            speechBubble.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }

        return speechBubble;
    }
    public void HideLastSpeechBubble() {
        if (lastSpeechBubble != null) {
            EffectMove effectMove = lastSpeechBubble.GetComponent<EffectMove>();
            if (effectMove != null) {
                effectMove.MoveFarAway(true);
            }
            else {
                lastSpeechBubble.SetActive(false);
            }
        }
    }
    public void SetHPChangedHandler(CallbackHandler handler) {
        hpChangedHandler = handler;
    }
    public virtual void RefreshHPBar() {
        if (parameter != null) {
            if (hpBar != null) {
                hpBar.SetValue(parameter.GetHPRatio());
            }
        }

        // The handler is called even when there is no parameter or no HP bar.
        if (hpChangedHandler != null) hpChangedHandler.Callback(gameObject);
    }
    private void AddSkillEffectObject(int flag, GameObject obj, bool isPoolObject = false) {
        if (skillEffectObjects == null) {
            skillEffectObjects = new Dictionary<int,SkillEffectObject>();
        }

        // Assigning by flag replaces any earlier entry for the same flag.
        skillEffectObjects[flag] = new SkillEffectObject(obj, isPoolObject);
    }
    private void DeleteSkillEffectObject(int flag) {
        if (skillEffectObjects != null) {
            SkillEffectObject skillEffectObject;
            if (true == skillEffectObjects.TryGetValue(flag, out skillEffectObject)) {
                // Non-pooled effects are destroyed, and pooled ones are only deactivated. A flag
                // that is not registered changes nothing.
                if(false == skillEffectObject.isPoolObject) {
                    Destroy(skillEffectObject.effect);
                }
                else {
                    skillEffectObject.effect.SetActive(false);
                }

                skillEffectObjects.Remove(flag);
            }
        }
    }
}
