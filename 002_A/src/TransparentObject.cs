/*
 * Fades every non-particle renderer under this GameObject between opacity levels over time.
 * StartTransparent stops any running fade and starts the TransparentBody coroutine, which switches
 * materials to a transparent shader, steps the shared alpha toward the target and writes it with
 * setTransparency. SwitchTransarentMode records each material's shader, color and render queue
 * before swapping, and puts them back when switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TransparentObject : MonoBehaviour {

	/// <summary>
	/// Snapshot of one material's original settings, so RestoreMaterials can undo the transparent
	/// shader swap.
	/// </summary>
	struct OriginMaterial
	{
        public Shader shader;
		public Color color;
		public int renderQueue;

		public OriginMaterial(Shader shader, Color color, int renderQueue){
            this.shader = shader;
			this.color = color;
			this.renderQueue = renderQueue;
		}
	}

	/// <summary>
	/// Bundles the fade settings into one object, because starting a coroutine by name passes a
	/// single argument.
	/// </summary>
	private sealed class TransparentArgument
	{
		public float destAlpha;
		public float period;
		public bool destroyAfterFinished;

		public TransparentArgument(float destAlpha, float period, bool destroyAfterFinished){
			this.destAlpha = destAlpha;
			this.period = period;
			this.destroyAfterFinished = destroyAfterFinished;
		}
	}


	/// <summary>
	/// Keyed by the material instances from Renderer.materials; it is null until transparent mode
	/// is first switched on and again after a restore.
	/// </summary>
	private Dictionary<Material, OriginMaterial> originMaterialDict;

	private bool isTransparent = false;

	/// <summary>
	/// Current alpha shared by every fade; it carries over between calls, so a new fade starts from
	/// wherever the last one stopped.
	/// </summary>
	private float curTransparentValue = 1f;


	// Use this for initialization
	void Start () {
	}


	public void StartTransparent(float destAlpha, float period, bool destroyAfterFinished){

		if (Logger.ENABLE_LOG) {
			AbstractSingleton<Logger>.Instance.DE_LOG("[TransparentObject] is going to make "+name+" transparent");
		}

        // Stops a fade still running, so two coroutines never step curTransparentValue at once.
        this.StopCoroutine("TransparentBody");

		if (destAlpha == this.curTransparentValue) {
			return;
		}

		Coroutine newCoroutine = StartCoroutine("TransparentBody", new TransparentArgument(destAlpha, period, destroyAfterFinished));

    }

    private IEnumerator TransparentBody(TransparentArgument argu){

        float destAlpha = argu.destAlpha;
        float period = argu.period;
        bool destroyAfterFinished = argu.destroyAfterFinished;

        if (Logger.ENABLE_LOG) {
            AbstractSingleton<Logger>.Instance.DE_LOG("[TransparentObject] StartTransparent " + this.name + ", " + this.isTransparent + ", " + destAlpha + ", " + destroyAfterFinished);
        }


        this.SwitchTransarentMode(true);

        // With period 2 fading from 1 to 0, the step is -0.5, so each one-second pass lowers alpha
        // by 0.5: 1 → 0.5 → 0.
        float step = (1f / period);
        if (destAlpha < this.curTransparentValue) {
            step = - step;
        }

        float prevTime = AbstractSingleton<MainManager>.Instance.GetTime();

        while(true){

            float curTime = AbstractSingleton<MainManager>.Instance.GetTime();

            float addedTime = curTime - prevTime;
            prevTime = curTime;
            // Alpha stays within 0..1. With a period of 0 or less, the raw step is applied once
            // with no time scaling.
            this.curTransparentValue = Mathf.Min(1f, Mathf.Max(0f, this.curTransparentValue + (period > 0f ? step * addedTime : step)));
            // Stops an overshoot past the target, so the equality test below can end the loop.
            if (step > 0 && this.curTransparentValue > destAlpha)
            {
                this.curTransparentValue = destAlpha;
            }
            else if (step < 0 && this.curTransparentValue < destAlpha)
            {
                this.curTransparentValue = destAlpha;
            }

            this.setTransparency(this.curTransparentValue);

            if (this.curTransparentValue == destAlpha)
            {
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }

        // Original materials are restored only on a fade back to full opacity or before
        // self-destroy; a partial fade or a fade to invisible keeps the transparent shader.
        if (this.curTransparentValue == 1f || destroyAfterFinished)
        {
            this.SwitchTransarentMode(false);
        }
        if (destroyAfterFinished)
        {
            if (Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("[TransparentObject] Destroy after finished transaprenting " + this.name);
            }
            // Removes only this component, after its original materials have been put back.
            Destroy(this);
        }
    }

	private GameObject getTargetObj(){
		GameObject obj = this.gameObject;
		return obj;
	}

	private Component[] RecordMaterials(){
		GameObject obj = this.getTargetObj();
		originMaterialDict = new Dictionary<Material, OriginMaterial>();

		Component[] renderers =  obj.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer rr in renderers){

			// Particle renderers are left alone; their materials are never recorded, swapped or
			// faded.
			if (rr.GetComponent<ParticleSystem>())
			{
				continue;
			}

			foreach (Material m in rr.materials) {
                // Materials without _Color are recorded as white.
                Color color = Color.white;
                if (m.HasProperty("_Color"))
                {
                    color = m.color;
                }
                this.originMaterialDict [m] = new OriginMaterial (m.shader, color, m.renderQueue);
			}
		}

		return renderers;
	}


	private void RestoreMaterials(){

        GameObject Obj = this.getTargetObj();

        Component[] renderers = Obj.GetComponentsInChildren(typeof(Renderer ));
		foreach(Renderer rr in renderers){
			foreach (Material m in rr.materials) {
				OriginMaterial originMaterial;
				// Only materials recorded when transparency was switched on get restored; any
				// others are skipped.
				if (this.originMaterialDict.TryGetValue (m, out originMaterial)) {
                    m.shader = originMaterial.shader;
                    if (m.HasProperty("_Color"))
                    {
                        m.color = originMaterial.color;
                    }
                    m.renderQueue = originMaterial.renderQueue;
				}

			}
		}

		originMaterialDict = null;
	}

	public void SwitchTransarentMode(bool value){
		
		// Ignores repeat requests, so materials are never recorded twice. A second record would
		// store the transparent shader as the original.
		if (this.isTransparent == value) {
			return;
		}

		this.isTransparent = value;

		if(value){
			
			Shader transShader = Shader.Find (CONSTANTS.TRANSPARENT_DIFFUSE_SHADER);
			Component[] renderers = this.RecordMaterials();
			foreach(Renderer rr in renderers){
				if (rr.GetComponent<ParticleSystem>())
				{
					continue;
				}

				foreach (Material m in rr.materials) {
                    m.shader = transShader;
                    // Moves the material into Unity's transparent render queue so it is drawn
                    // after opaque geometry.
                    m.renderQueue = 3000;

				}
			}
		} else {
			this.RestoreMaterials ();
		}
			
	}

	public void setTransparency(float value){
		// Does nothing until SwitchTransarentMode(true) has swapped in the transparent shader.
		if (!this.isTransparent) {
			return;
		}

		GameObject Obj = this.getTargetObj();
		Component[] renderers =  Obj.GetComponentsInChildren(typeof(Renderer ));
		foreach(Renderer rr in renderers){
			if (rr != null)
			{
				if (rr.GetComponent<ParticleSystem>())
				{
					continue;
				}

				foreach (Material m in rr.materials)
				{
					// Changes only alpha and keeps the material's RGB tint.
					Color color = m.color;
					color.a = value;
					m.color = color;
				}
			}
		}
	}

}
