/*
 * Keeps the list of skill effects on a battle character, and the target selection it shows. Adding
 * or removing effects recalculates parameters, then calls ApplyDisplaySkillEffect with the hp read
 * before the recalculation. Every removal path, including the per-frame sweep of finished effects
 * in Update, goes through RemoveSkillEffectBody. Update also refreshes the action and HP bar UI
 * under state rules, and watches mesh visibility to toggle the HP bar and a position-sync
 * coroutine. Target selection keeps attackTarget and the target's record of who targets it in
 * step, and a click can select a target and attack it if it is in range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class AbstractLogic : MonoBehaviour
{
    /// <summary>
    /// Subclasses can override this to refuse new effects; when it returns false, AddSkillEffect
    /// skips everything, the barrier included.
    /// </summary>
    protected virtual bool CanAddSkillEffect()
    {
        return true;
    }

    public void AddSkillEffect(ref GameDB.Skills skillData, GameDB.Skills.FlagTarget targetMode, int tempImmuneFlag = 0)
    {
        if (!CanAddSkillEffect())
            return;

        // An effect is stored when the skill targets this mode or when any check bit is set, so a
        // nonzero check alone is enough.
        int check = skillData.GetEffectCheckFlagBits(targetMode);
        if( skillData.IsTarget(targetMode) || check != 0 )
        {
            // The list is created lazily; RemoveSkillEffectBody treats null as empty.
            if( skillEffects == null )
            {
                skillEffects = new List<AbstractLogic.SkillEffect>();
            }
            SkillEffect effect = new SkillEffect(ref skillData, targetMode, tempImmuneFlag);
            skillEffects.Add(effect);

            // Only keep-flagged effects start talk, and only the first matching type of the three
            // is used, so a skill with several types starts one talk.
            if( (check & GameDB.Skills.EFFECT_CHECK_BIT_KEEP) != 0 )
            {
                if( skillData.HasEffectType(GameDB.Skills.EFFECT_DOG) )
                {
                    List<string> tags = new List<string>();
                    tags.Add(CommandsController.TAG_DOG);
                    tags.Add(CommandsController.TAG_DOG_DEATH);
                    // Tags are reset first so talk enabled by an earlier effect does not stay
                    // active alongside the new set.
                    commandsController.ResetTalkTags();
                    commandsController.EnableTalkByTags(CommandsController.SAY_BATTLE_SKILLEFFECT_START_DOG,
                        GameDB.Skills.EFFECT_DOG, GameDB.Skills.EFFECT_NULL != 2, CommandsController.EFFECT_HIT, tags);
                }
                else if( skillData.HasEffectType(GameDB.Skills.EFFECT_CAT) )
                {
                    List<string> tags = new List<string>();
                    tags.Add(CommandsController.TAG_DOG);
                    tags.Add(CommandsController.TAG_DOG_DEATH);
                    commandsController.ResetTalkTags();
                    commandsController.EnableTalkByTags(CommandsController.SAY_BATTLE_SKILLEFFECT_START_CAT,
                        GameDB.Skills.EFFECT_CAT, GameDB.Skills.EFFECT_NULL != 2, CommandsController.EFFECT_HIT, tags);
                }
                else if( skillData.HasEffectType(GameDB.Skills.EFFECT_COW) )
                {
                    List<string> tags = new List<string>();
                    tags.Add(CommandsController.TAG_DOG);
                    tags.Add(CommandsController.TAG_DOG_DEATH);
                    commandsController.ResetTalkTags();
                    commandsController.EnableTalkByTags(CommandsController.SAY_BATTLE_SKILLEFFECT_START_COW,
                        GameDB.Skills.EFFECT_COW, GameDB.Skills.EFFECT_NULL != 2, CommandsController.EFFECT_HIT, tags);
                }
            }

            // hp is sampled before recalculation so the display can show the change this effect
            // caused.
            int beforeValue = hp;
            // Effects that target this mode recalculate all effect parameters with true;
            // check-bit-only effects use the single recalculation call with false.
            if (skillData.IsTarget(targetMode))
            {
                RecalcAllSkillEffectParameter(true);
            }
            else
            {
                RecalcSkillEffectParameter(false);
            }

            if(Logger.ENABLE_LOG)
            {
                Logger.Instance.DE_LOG("Add SkillEffect " + skillEffects.Count + " -> " + skillData.ID + " -> " + skillData.Duration);
            }

            // The skill's Duration is the display time here, while removals always pass 1.0f.
            ApplyDisplaySkillEffect(beforeValue, skillData.Duration);
        }

        // The barrier is applied whether or not an effect was stored, but only for self-targeting
        // with positive barrierHP.
        if (targetMode == GameDB.Skills.FlagTarget.Target_Self && skillData.barrierHP > 0)
        {
            UpdateBarrier(skillData.barrierHP);
        }
    }

    public void RemoveAllEffects()
    {
        // Unity's string-based StopCoroutine only stops coroutines started with the same name on
        // this behaviour.
        StopCoroutine("StopEffect");

        if( globalEffects != null )
        {
            // A copy is iterated so the loop stays valid if RemoveGlobalEffect removes entries
            // from globalEffects.
            Dictionary<GlobalEffect, GlobalEffectData> checkData = new Dictionary<GlobalEffect, GlobalEffectData>(globalEffects);
            foreach (KeyValuePair<GlobalEffect, GlobalEffectData> pair in checkData)
            {
                RemoveGlobalEffect(pair.Key);
            }
        }

        RemoveSkillEffectBody((AbstractLogic.SkillEffect match) =>
        {
            return true;
        });

        // The display is refreshed here even when nothing was removed, unlike
        // RemoveSkillEffectBody.
        UpdateDisplaySkillEffect();
    }

    /// <summary>
    /// Every stored effect with this skill ID is removed, so duplicate copies of one skill go
    /// together.
    /// </summary>
    public void RemoveSkillEffect(int skillID)
    {
        RemoveSkillEffectBody((AbstractLogic.SkillEffect match)=>
        {
            if (match.data.ID == skillID)
                return true;
            return false;
        });
    }

    /// <summary>
    /// Matches any effect whose data includes this type, even if it carries other types too.
    /// </summary>
    public void RemoveSkillEffectByEffectType(int effectType)
    {
        RemoveSkillEffectBody((AbstractLogic.SkillEffect match) =>
        {
            if (match.data.HasEffectType(effectType))
                return true;

            return false;
        });
    }

    /// <summary>
    /// Removes all matches in one RemoveAll pass, and only when at least one was removed does it
    /// log, recalculate once and refresh the display. Example: three effects stored, two of skill
    /// 5, so RemoveSkillEffect(5) removes 2 and recalculates once.
    /// </summary>
    private void RemoveSkillEffectBody(System.Predicate<AbstractLogic.SkillEffect> match)
    {
        if (skillEffects != null && skillEffects.Count > 0 )
        {
            int removeNum = skillEffects.RemoveAll(match);
            if (removeNum > 0)
            {
                if(Logger.ENABLE_LOG)
                {
                    Logger.Instance.DE_LOG("Remove SkillEffect " + removeNum);
                }
                int beforeValue = hp;
                RecalcAllSkillEffectParameter(true);
                ApplyDisplaySkillEffect(beforeValue, 1.0f);
            }
        }
    }

    public void SetHideUI(bool hide)
    {
        hideUI = hide;
    }

    public void SetForceShowUI(bool force)
    {
        forceShowUI = force;
    }

    protected virtual bool IsEnableInGameUI()
    {
        return true;
    }

    protected void UpdateActionUI()
    {
        if (actionUIControl == null)
            return;
        if (stageObject == null)
            return;

        // && binds tighter than ||, so forceShowUI alone passes; otherwise ownership or session
        // mode must hold, with no auto aim, no move or attack state, state not 0, no cut scene, an
        // unfinished stage and hideUI off.
        if (forceShowUI ||
            (MainManager.Instance.clientOnly ||
            Network.Instance.isHost ||
            MainManager.Instance.stageType == 0 ||
            networkObject.IsMyCharacter()) &&
            !EnableAutoAim() &&
            state != STATE_MOVE_ACTION &&
            state != STATE_MELEE_ATTACK &&
            state != STATE_RANGED_ATTACK &&
            state != STATE_RANGED_ATTACK_CONCENTRATE &&
            state != 0 &&
            !stageObject.IsNowCutScene() &&
            !stageObject.isFinished &&
            !hideUI)
        {
            // Even when all conditions pass, a subclass can block the refresh here.
            if (IsEnableInGameUI() == true)
            {
                actionUIControl.Refresh();
            }
        }
    }

    protected void UpdateHPBarUI()
    {
        if (hpBarUIControl == null)
            return;
        if (stageObject == null)
            return;

        // Same rule as UpdateActionUI except the attack states do not block it, so the HP bar
        // keeps refreshing during attacks.
        if (forceShowUI ||
            (MainManager.Instance.clientOnly ||
            Network.Instance.isHost ||
            MainManager.Instance.stageType == 0 ||
            networkObject.IsMyCharacter()) &&
            !EnableAutoAim() &&
            state != STATE_MOVE_ACTION &&
            state != 0 &&
            !stageObject.IsNowCutScene() &&
            !stageObject.isFinished &&
            !hideUI)
        {
            if (IsEnableInGameUI() == true)
            {
                hpBarUIControl.Refresh();
            }
        }
    }

    protected virtual void Update()
    {
        // Logic state updates before the finished-effect sweep, so effects ending this frame are
        // removed before the UI refresh.
        UpdateActingAndLogicState();

        RemoveSkillEffectBody((AbstractLogic.SkillEffect match) =>
        {
            return match.IsFinished();
        });

        UpdateActionUI();
        UpdateHPBarUI();

        if (hpbarEffect != null)
        {
            if (cachedSkinnedMesh)
            {
                // Entering STATE_EXIT counts as becoming invisible; the handlers fire only when
                // this differs from isVisibleActive.
                bool isVisible = cachedSkinnedMesh.isVisible && (state != STATE_EXIT);
                if (isVisibleActive != isVisible)
                {
                    if (isVisible)
                        OnBecameVisible();
                    else
                        OnBecameInvisible();
                }
            }
        }
    }

    public void ShowHPBar(bool on)
    {
        // Acts only on a change, so repeated calls with the same value leave the effect alone.
        if (isShowHpBar != on)
        {
            isShowHpBar = on;
            ShowHPBarBody(on);
        }
    }

    private void ShowHPBarBody(bool on)
    {
        // Hiding moves the bar far away rather than deactivating it.
        if (hpbarEffect != null)
            hpbarEffect.GetComponent<EffectMove>().MoveFarAway(on == false);
    }

    public bool IsActiveVisible()
    {
        return isVisibleActive;
    }

    public void OnBecameVisible()
    {
        isVisibleActive = true;
        if (music3DTarget != null)
        {
            // Stopping first keeps a second sync coroutine from running beside the one started
            // before.
            StopCoroutine("CallSyncTargetPosition");
            Coroutine coroutine = StartCoroutine("CallSyncTargetPosition", music3DTarget);
        }
    }

    public void OnBecameInvisible()
    {
        isVisibleActive = false;
        // Becoming invisible hides the HP bar, but becoming visible does not show it again.
        ShowHPBar(false);

        if (music3DTarget != null)
        {
            StopCoroutine("CallSyncTargetPosition");
        }
    }

    protected virtual void OnDestroy()
    {
        if (hpbarEffect != null)
        {
            Destroy(hpbarEffect.gameObject);
        }
    }

    /// <summary>
    /// Only ever shows the gauge, for an attacker whose classType is 0 and whose
    /// IsShowMagicalGauge(true) holds; it never hides it.
    /// </summary>
    protected void ShowMagicalGageBoss(AbstractLogic attacker)
    {
        if (inGameUIControl == null)
            return;

        bool show = false;

        if (attacker != null)
        {
            if (attacker.GetNetworkObject().classType == 0)
            {
                MonsterLogic monsterLogic = (MonsterLogic)attacker;
                if (monsterLogic != null)
                {
                    if (monsterLogic.IsShowMagicalGauge(true) == true)
                    {
                        show = true;
                    }
                }
            }
        }

        if (show == true)
        {
            inGameUIControl.ShowMagicalGauge(true, attacker);
        }
    }
    
    /// <summary>
    /// A null target logs an error, selecting itself is ignored, and reselecting the current target
    /// does nothing, so no var string or effect is applied again.
    /// </summary>
    public void SelectTargetObject(AbstractLogic obj, bool applyVar = true)
    {
        if (obj == null)
        {
            Logger.Instance.LOG_ERROR("AbstractLogic.SetAttackTarget:アタックターゲットが存在しません");
            return;
        }

        if (obj == this)
        {
            //自分自身
            return;
        }

        if (attackTarget != obj)
        {
            // The old target forgets this character before the new one records it, keeping both
            // sides' bookkeeping consistent.
            if (attackTarget)
            {
                attackTarget.RemoveAttackTargetingFrom(this);
            }
            attackTarget = obj;
            if (attackTarget)
            {
                attackTarget.AddAttackTargetedFrom(this);
            }

            if (Logger.ENABLE_LOG)
            {
                Logger.Instance.DE_LOG("SelectTarget " + name + " -> " + attackTarget.name);
            }
            // With applyVar false the target changes without updating CHAR_VAR_STRING_TARGET.
            if( applyVar )
            {
                ApplyVarString(CHAR_VAR_STRING_TARGET, obj);
            }

            // The select effect and boss gauge appear only for the locally owned character.
            if (networkObject.IsMyCharacter())
            {
                CreateSelectEffect(obj);
                UpdateSelectEffect();
                ShowMagicalGageBoss(obj);
            }
        }
    }

    public void SelectTargetObjectRelease(bool removeVar = true)
    {
        // Does nothing without a current target; the target's record is cleared before the
        // reference is dropped.
        if (attackTarget != null)
        {
            attackTarget.RemoveAttackTargetingFrom(this);
            attackTarget = null;

            if (removeVar)
            {
                RemoveApplyVarString(CHAR_VAR_STRING_TARGET);
            }

            if (networkObject.IsMyCharacter())
            {
                RemoveSelect();
            }
        }
    }

    public void AddAttackTargetedFrom(AbstractLogic source)
    {
        // While auto aim is on, no targeted-from record is kept, and RemoveAttackTargetingFrom
        // skips under the same check.
        if (EnableAutoAim()) return;

        if (addedAttackTargetedFromObjectist == null)
        {
            addedAttackTargetedFromObjectist = new Dictionary<AbstractLogic, bool>();
        }
        // The dictionary works as a set, so adding one source twice leaves one entry.
        addedAttackTargetedFromObjectist[source] = true;
    }

    public void RemoveAttackTargetingFrom(AbstractLogic source)
    {
        if (EnableAutoAim()) return;

        if (addedAttackTargetedFromObjectist != null)
        {
            bool ret = addedAttackTargetedFromObjectist.Remove(source);
        }
    }

    public void SelectPreTarget(AbstractLogic obj)
    {
        if (obj == null)
        {
            Logger.Instance.LOG_WARNING("AbstractLogic.SetAttackTarget:PreAtkターゲットが存在しません");
            return;
        }

        // The pre-target is separate from attackTarget and never touches the targeted-from record.
        if (preTarget != obj)
        {
            preTarget = obj;

            if (networkObject.IsMyCharacter())
            {
                CreateSelectEffect(obj);
                UpdateSelectEffect();
            }
        }
    }

    public void DeselectPreTarget()
    {
        if (preTarget != null)
        {
            preTarget = null;
            if (networkObject.IsMyCharacter())
            {
                RemoveSelect();
            }
        }
    }

    public AbstractLogic GetPreTarget()
    {
        return preTarget;
    }

    public void UpdateSelectEffect()
    {
        if (clickTargetEffect != null)
        {
            // The effect is parked far below the scene instead of being hidden, and still marked
            // active.
            clickTargetEffect.transform.position = new Vector3(0.0f, -10000.0f, 0.0f);
            isClickTargetEffectActive = true;
        }
    }

    public void CreateClickEffect(Vector3 pos, Vector3 normal, bool checkTarget)
    {
        // The effect sits 0.2 above the hit point, so a click at y 1.0 places it at 1.2; target
        // lookup uses this raised position.
        float offset = 0.2f;
        pos.y += offset;

        if (clickTargetEffect != null)
        {
            clickTargetEffect.transform.position = pos;
        }
        else
        {
            SceneResources s = MainManager.Instance.sceneResources;
            if (s != null)
            {
                // Created once from scene resources, then reused by repositioning on later clicks.
                clickTargetEffect = Instantiate(s.effectClick, pos, Quaternion.identity) as GameObject;
            }
        }

        // Aligns the effect's up axis with the clicked surface's normal.
        clickTargetEffect.transform.up = normal;
        
        // SelectTargetFromClickPosition also reads this flag, so checkTarget decides whether the
        // click can pick a target.
        isClickTargetEffectActive = checkTarget;

        if (checkTarget)
        {
            SelectTargetFromClickPosition();
        }
    }

    /// <summary>
    /// クリック座標が照準可能な位置であれば、対象を選択する
    /// </summary>
    private void SelectTargetFromClickPosition()
    {
        if (clickTargetEffect != null)
        {
            if (isClickTargetEffectActive)
            {
                // Finds an attackable object within effectThreshold of the click for this
                // character's network object.
                NetworkObject netObj = Network.Instance.GetAttackableByPlayer(clickTargetEffect.transform.position, effectThreshold, networkObject, 0);
                if (netObj)
                {
                    bool ret = TrySetTargetObject(netObj.GetLogic());
                }
            }
        }
    }

    /// <summary>
    /// A non-null target is always selected; the attack command is issued and true returned only
    /// when it is already in range, otherwise it stays selected and false is returned.
    /// </summary>
    protected bool TrySetTargetObject(AbstractLogic target)
    {
        if (target != null)
        {
            SelectTargetObject(target, true);
            if (IsInRangeTarget(target))
            {
                OnAttackCommand();
                return true;
            }
        }
        return false;
    }

    protected bool IsInRangeTarget(AbstractLogic target)
    {
        float effectRadius = GetEffectRadius();
        // Squared distances between collision transforms avoid a square root: radius 3 compares
        // against 9, so a target 2.5 away (6.25) is in range.
        return (target.GetCollisionTransform().position - GetCollisionTransform().position).sqrMagnitude <= effectRadius * effectRadius;
    }
}
