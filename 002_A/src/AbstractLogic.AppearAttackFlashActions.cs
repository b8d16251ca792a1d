/*
 * Three coroutines that stage a card's presentation on this partial MonoBehaviour: an entrance, a
 * side-to-side shake, and a pulsing flash colour on hit. The shake and the flash advance by
 * elapsed time from MainManager.GetTime rather than by frame count. The entrance uses the shared
 * actionObject, the flash writes to every material of targetRenderers, and the shake sets
 * _updatedAttackAction once it has finished. Each method must be started as a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class AbstractLogic : MonoBehaviour
{
    # region # Action Control Methods

    /// <summary>
    /// 카드가 등장할 때 처리될 연출
    /// </summary>
    public IEnumerator DoAppearAction(float delay, ApperaType type, ActionIndex actionIndex)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        if (_BaseScript != null)
        {
            if (_BaseScript.GetResourceBody() != null)
            {
                _BaseScript.GetResourceBody().SetActive(true);
                _BaseScript.ShowAppearEffect();
            }
        }

        // A normal entrance waits for the full length of the chosen action. Any other type plays
        // ACTION_INDEX_1 and then counts down a one-second bonus wait, with NESCallbackAction
        // switched on and then off around that countdown.
        if (type == ApperaType.IS_NORMAL)
        {
            ActionObject.SetActionResult actionResult =
                actionObject.DoAction(actionIndex, type == ApperaType.IS_BACKUP, true);

            yield return
                new WaitForSeconds(actionObject.GetCurrentActionTotalTime());
        }
        else
        {
            ActionObject.SetActionResult actionResult =
                actionObject.DoAction(ActionIndex.ACTION_INDEX_1,
                    type == ApperaType.IS_BACKUP ? true : false);

            NESCallbackAction(true);

            float waitBonusTime = 1.0f;

            // The countdown goes from 1.0 in 0.02 steps, about 50 passes of 0.02 s each. Mathf.Max
            // clamps the value to exactly 0, so the equality check still ends the loop despite
            // float rounding.
            while (true)
            {
                waitBonusTime = Mathf.Max(0, waitBonusTime - 0.02f);
                SetAppearWaitTime(waitBonusTime);

                if (waitBonusTime == 0)
                    break;

                yield return new WaitForSeconds(0.02f);
            }

            NESCallbackAction(false);
        }

        DisappearActors();
    }

    /// <summary>
    /// 전투 행동으로 진입 시 처리되는 연출 액션 구현
    /// - 설정 값에 따른 연출 처리 (handle distance, duration etc ...)
    /// </summary>
    public IEnumerator DoAttackAction(ShakeActionParam thisParams)
    {
        float duration = thisParams.duration;
        float distance = thisParams.distance;

        int repeatCount = thisParams.repeatCount;

        GameObject target = thisParams.target;
        bool isWorld = thisParams.isWorld;

        if (target == null)
            target = gameObject;

        // If the target has an AppearanceObject with a resource body, that body is shaken instead,
        // always in world space.
        AppearanceObject appearanceObject = target.GetComponent<AppearanceObject>();
        if (appearanceObject != null)
        {
            if (appearanceObject.GetResourceBody() != null)
            {
                target = appearanceObject.GetResourceBody();
                isWorld = true;
            }
        }

        Transform tr = target.transform;
        Vector3 defPos = isWorld ? tr.position : tr.localPosition;

        bool isForward = true;
        // The speed is set so that repeatCount swings fit the duration. Each swing travels 4 ×
        // distance. Example: distance 0.1, repeatCount 3 and duration 6 give 3 units/s, so each
        // 0.4-unit swing takes about 0.13 s.
        float moveDrag = (distance * 60 * repeatCount) / duration;
        Vector3 moveVector = new Vector3();
        float moveValue = -distance;

        float time = AbstractSingleton<MainManager>.Instance.GetTime();
        Vector3 direction = isWorld
            ? Camera.main.transform.right
            : tr.InverseTransformDirection(Camera.main.transform.right);

        while (repeatCount > 0)
        {
            yield return null;

            float now = AbstractSingleton<MainManager>.Instance.GetTime();
            float dt = now - time;
            time = now;

            float inc = isForward ? moveDrag * dt : -moveDrag * dt;

            moveValue += inc;

            // The offset bounces between ±distance. A repeat is counted only when the offset
            // returns to -distance, which completes one full swing.
            if (moveValue > distance)
            {
                moveValue = distance;
                isForward = false;
            }
            else if (moveValue < -distance)
            {
                moveValue = -distance;
                isForward = true;
                --repeatCount;
            }

            moveVector = defPos + (direction * moveValue);

            // The loop stops if the target object has been destroyed during the shake.
            if (target == null)
                break;

            if (isWorld)
                tr.position = moveVector;
            else tr.localPosition = moveVector;
        }

        _updatedAttackAction = true;

        // The target is put back at its starting position so that repeated shakes do not drift.
        if (target != null)
        {
            if (isWorld)
                tr.position = defPos;
            else tr.localPosition = defPos;
        }
    }


    /// <summary>
    /// 타격 받은 경우 처리되는 연출 액션 구현
    /// - 플래시 색상의 알파값을 주기에 맞춰 반복적으로 줄이고 늘리는 연출 효과이다.
    /// </summary>
    public IEnumerator DoFlashAction(FlashActionParam flashActionParam)
    {
        Color color = flashActionParam.color;

        float period = flashActionParam.period;

        Renderer[] renderers = targetRenderers;

        bool isOn = true;
        float prev = color.a;
        // The rate is one full alpha range per period. Example: with period 0.5 the rate is 2/s,
        // so fading from alpha 1 to 0 takes 0.5 s. The first phase fades down from color.a.
        float distance = 1.0f / period;
        float time = AbstractSingleton<MainManager>.Instance.GetTime();

        // There is no exit from this loop, so the caller must stop the coroutine to end the flash.
        while (true)
        {
            float now = AbstractSingleton<MainManager>.Instance.GetTime();
            float inc = now - time;
            time = now;

            bool isEnd = false;

            if (isOn)
            {
                prev = Mathf.Max(0, prev - (distance * inc));
                isEnd = prev == 0;
            }
            else
            {
                prev = Mathf.Min(1, prev + (distance * inc));
                isEnd = prev == 1;
            }

            if (isEnd)
                isOn = !isOn;

            Color setColor = color;
            setColor.a = prev;

            for (int i = 0; i < renderers.Length; ++i)
            {
                Renderer r = renderers[i];
                if (r == null)
                    continue;

                Material[] materials = r.materials;

                for (int j = 0; j < materials.Length; j += 1)
                {
                    Material m = materials[j];
                    m.SetColor(ShaderPropertyInfo._FlashColor, setColor);
                }
            }

            // Alpha is advanced by the measured time since the last pass, so the 0.02 s wait only
            // sets how often the colour is updated, not the speed of the pulse.
            yield return new WaitForSeconds(0.02f);
        }
    }
    # endregion
}
