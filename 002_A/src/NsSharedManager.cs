/*
 * Lazily creates one manager on the root instance effect object, which holds two kinds of shared
 * resources. Each particle original is cloned once under that root with automatic emission
 * switched off, then moved and emitted on demand. Sounds are grouped by clip, and a source whose
 * volume, pitch, loop and priority all match is reused; otherwise a new AudioSource is added. When
 * IsSafe reports false, nothing new is created and null is returned.
 */
using System.Collections.Generic;
using UnityEngine;

// shared instantiated audioSources are always alive until game ends.
public class NsSharedManager : MonoBehaviour
{
	protected static NsSharedManager inst_;
	/// <summary>
	/// These are parallel lists: instances_[i] is the clone of originals_[i], so the two are only
	/// appended together.
	/// </summary>
	protected List<GameObject> originals_ = new List<GameObject>();
	protected List<GameObject> instances_ = new List<GameObject>();
	/// <summary>
	/// Also parallel: audioSources_[i] holds every AudioSource created for audioClips_[i].
	/// </summary>
	protected List<AudioClip> audioClips_ = new List<AudioClip>();
	protected List<List<AudioSource>> audioSources_ = new List<List<AudioSource>>();
	
	public static NsSharedManager inst
	{
		get
		{
			if(inst_ == null)
			{
				inst_ = NcEffectBehaviour.GetRootInstanceEffect().AddComponent<NsSharedManager>();
			}
			
			return inst_;
		}
	}
	
	public GameObject GetSharedInstance(GameObject original)
	{
		int index = originals_.IndexOf(original);
		
		if(index >= 0)
		{
			// A destroyed clone compares equal to null in Unity, so it is re-created in the same
			// slot and the index pairing stays intact.
			if(instances_[index] == null)
			{
				if(NcEffectBehaviour.IsSafe() == false)
				{
					return null;
				}
				
				GameObject instance = (GameObject)GameObject.Instantiate(original);

				instance.transform.parent = NcEffectBehaviour.GetRootInstanceEffect().transform;
				
				instances_[index] = instance;
				
				NcParticleSystem nps = instance.GetComponent<NcParticleSystem>();
				if(nps != null)
				{
					// Automatic emission is turned off on each particle component found, so
					// particles appear only when EmitSharedInstance calls Emit. Autodestruct is
					// cleared so the clone survives having no live particles.
					nps.enabled = false;
				}
	
				if(instance.particleEmitter != null)
				{
					instance.particleEmitter.emit         = false;
					instance.particleEmitter.useWorldSpace = false;
					
					ParticleAnimator pa = instance.GetComponent<ParticleAnimator>();
					if(pa != null)
					{
						pa.autodestruct = false;
					}
				}
	
				// Clears the burst flag on the same NcParticleSystem component that was disabled
				// above.
				NcParticleSystem npsMesh = instance.GetComponent<NcParticleSystem>();
				if(npsMesh != null)
				{
					npsMesh.m_bBurst = false;
				}
				
				ParticleSystem psMesh = instance.GetComponent<ParticleSystem>();
				if(psMesh != null)
				{
					psMesh.enableEmission = false;
				}
            }
			
			
			return instances_[index];
		}
		else
		{
			if(NcEffectBehaviour.IsSafe() == false)
			{
				return null;
			}
			
			GameObject instance = (GameObject)GameObject.Instantiate(original);

			instance.transform.parent = NcEffectBehaviour.GetRootInstanceEffect().transform;
			
			originals_.Add(original);
			instances_.Add(instance);
			
			NcParticleSystem nps = instance.GetComponent<NcParticleSystem>();
			if(nps != null)
			{
				nps.enabled = false;
			}

			if(instance.particleEmitter != null)
			{
				instance.particleEmitter.emit         = false;
				instance.particleEmitter.useWorldSpace = false;
				
				ParticleAnimator pa = instance.GetComponent<ParticleAnimator>();
				if(pa != null)
				{
					pa.autodestruct = false;
				}
			}

			NcParticleSystem npsMesh = instance.GetComponent<NcParticleSystem>();
			if(npsMesh != null)
			{
				npsMesh.m_bBurst = false;
			}
				
			ParticleSystem psMesh = instance.GetComponent<ParticleSystem>();
			if(psMesh != null)
			{
				psMesh.enableEmission = false;
			}
			
			return instance;
		}
	}

    public void EmitSharedInstance(GameObject original, int emitCount, Vector3 position)
    {
        GameObject instance = GetSharedInstance(original);

        if (instance == null)
        {
            return;
        }

        // The clone is moved to the requested point before emitting. A legacy emitter takes
        // precedence, and the ParticleSystem is used only when there is none.
        instance.transform.position = position;

        if (instance.particleEmitter != null)
        {
            instance.particleEmitter.Emit(emitCount);
        }
        else
        {
            ParticleSystem ps = instance.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ps.Emit(emitCount);
            }
        }
    }
	
	public AudioSource GetSharedAudioSource(AudioClip audioClip, int priority, bool loop, float volume, float pitch)
	{
		int index = audioClips_.IndexOf(audioClip);
		
		if(index < 0)
		{
			if(NcEffectBehaviour.IsSafe() == false)
			{
				return null;
			}
			
			// Create new AudioSource and its container.
			List<AudioSource> audioSources = new List<AudioSource>();
			
			audioClips_.Add(audioClip);
			audioSources_.Add(audioSources);
			
			return CreateAudioSource(audioSources, audioClip, priority, loop, volume, pitch);
		}
		else
		{
			// Find the same AudioSource.
			foreach(AudioSource audioS in audioSources_[index])
			{
				if(audioS.volume != volume)
				{
					continue;
				}
				
				if(audioS.pitch != pitch)
				{
					continue;
				}
				
				if(audioS.loop != loop)
				{
					continue;
				}
				
				if(audioS.priority != priority)
				{
					continue;
				}

				return audioS;
			}
			
			// No hit
			return CreateAudioSource(audioSources_[index], audioClip, priority, loop, volume, pitch);
		}
	}
	
	private AudioSource CreateAudioSource(List<AudioSource> audioSources, AudioClip audioClip, int priority, bool loop, float volume, float pitch)
	{
		// Each new source lives on the manager's own object and nothing here removes it, so every
		// distinct combination of settings per clip adds one component.
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		
		audioSources.Add(audioSource);
		
		audioSource.clip     = audioClip;
		audioSource.priority = priority;
		audioSource.loop     = loop;
		audioSource.volume   = volume;
		audioSource.pitch    = pitch;
		audioSource.playOnAwake = false;
		
		return audioSource;
	}
	
	public void PlaySharedAudioSource(bool bUniquePlay, AudioClip audioClip, int nPriority, bool bLoop, float fVolume, float fPitch)
	{
	    AudioSource audio = GetSharedAudioSource(audioClip, nPriority, bLoop, fVolume, fPitch);
	    if (audio == null )
		{
			return;
		}

		if(audio.isPlaying)
		{
		    // With bUniquePlay, a sound that is already playing is left alone; otherwise it is
		    // stopped and restarted from the beginning.
		    if (bUniquePlay) return;
		    audio.Stop();
		}
		
		audio.Play();
	}
	
}
