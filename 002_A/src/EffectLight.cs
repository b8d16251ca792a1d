/*
 * Blinks every Light found under this object once a timed start has been triggered. Start caches
 * the child lights and keeps a copy of waittime. LightOn restores waittime from that copy and
 * starts the _Light coroutine, which marks blinking as started and then turns all lights on after
 * ftime seconds. From then on, Update flips all lights between on and off each time more than
 * waittime seconds have passed since the last flip.
 */
using UnityEngine;
using System.Collections;

public class EffectLight : MonoBehaviour
{
    private Light[] _allLights;
    private bool lighton = false;
    private float _LastLightChageTime;
    public float waittime = 1;
    //等待时长
    public float ftime = 0.1f;
    //循环间隔,
    private float _waitTime;
    private bool _started = false;
    void Start()
    {
        _LastLightChageTime = Time.time;
        // Keeps the configured interval so LightOn can put waittime back, which means LightOn
        // relies on Start having run first.
        _waitTime = waittime;
        _allLights = GetComponentsInChildren<Light>();
    }

    void Update()
    {
        if (_started == true)
        {
            // Before the first flip the elapsed time is measured from Start, so if LightOn is
            // called long after Start the first flip can happen on the very next frame.
            if ((Time.time - _LastLightChageTime) > waittime)
            {
                if (lighton == true)
                {

                    lighton = false;
                    foreach (Light mylight in _allLights)
                    {
                        mylight.enabled = false;
                    }
                }
                else
                {
                    lighton = true;
                    foreach (Light mylight in _allLights)
                    {
                        mylight.enabled = true;
                    }
                }
                _LastLightChageTime = Time.time;
            }
        }
    }

    public void LightOn()
    {
        waittime = _waitTime;
        StartCoroutine(_Light(ftime));
    }

    public void PlayLight(float time)
    {
    }

    IEnumerator _Light(float ftime)
    {
        _started = true;
        float duration = ftime;
        // _started is already true during this wait, so Update may flip the lights before this
        // delayed switch-on forces them all back on.
        yield return new WaitForSeconds(duration);
        {
            lighton = true;
            Light[] lightsArray = _allLights;
            for (int i = 0; i < lightsArray.Length; i += 1)
            {
                Light t_light = lightsArray[i];
                t_light.enabled = true;
            }
        }
        yield return null;
    }
}
