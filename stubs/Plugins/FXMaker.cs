// Stand-in for FXMaker (the Unity particle-effect plug-in): the base of its effect scripts, with the shared root
// under which effect copies are kept, and its particle system script. Nothing is drawn.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    static GameObject rootInstance;

    /// <summary>The object that effect copies are placed under; made on first use.</summary>
    public static GameObject GetRootInstanceEffect()
    {
        if (rootInstance == null) rootInstance = new GameObject("_InstanceObject");
        return rootInstance;
    }

    /// <summary>Whether effects may be made now; the player here never shuts down under them, so always.</summary>
    public static bool IsSafe() { return true; }

    public static float GetEngineDeltaTime() { return Time.deltaTime; }

    /// <summary>Speeds the effect up or down by a rate; each effect script scales its own speeds.</summary>
    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }
}

/// <summary>FXMaker's own particle emitter; `m_bBurst` makes it emit all at once.</summary>
public class NcParticleSystem : NcEffectBehaviour
{
    public bool m_bBurst;
}

/// <summary>
/// FXMaker's effect kit maker: places an effect object on a target (under it, or at its place in the
/// world) and hands it back. Nothing is drawn.
/// </summary>
public class FxKitCreator : MonoBehaviour
{
    public GameObject _ShowEffect(bool inWorld, Transform target, bool loop = false)
    {
        GameObject effect = new GameObject("FxKit");
        effect.transform.parent = inWorld ? NcEffectBehaviour.GetRootInstanceEffect().transform : target;
        effect.transform.position = target.position;
        return effect;
    }
}
