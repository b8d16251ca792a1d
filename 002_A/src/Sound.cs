/*
 * Plays background music and effect sounds from one singleton component. Music alternates between
 * two AudioSources. Each new track goes to the idle player, and ChangeBGM fades the old player
 * down and the new one up in steps that reschedule themselves with Invoke every bgmDeltaTime
 * seconds. Effect clips are loaded once per path and cached, then played as one-shots on a
 * target's AudioSource or a shared source, as loops on the target, or after a coroutine delay. The
 * on/off preferences are read in Awake and again by the Refresh methods, and every play checks
 * them. Awake must run before any music call, since those calls index the two players it adds.
 */
#pragma warning disable 618
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning restore 618

public class Sound : AbstractSingleton<Sound>
{
  /// <summary>
  /// Two players that take turns: currentBGMNo indexes the one holding the newest track, and
  /// oldBGMNo the one fading out.
  /// </summary>
  private System.Collections.Generic.List<UnityEngine.AudioSource> nowOrNextBGMs = new System.Collections.Generic.List<UnityEngine.AudioSource>();
  
  private int currentBGMNo;


  private int oldBGMNo;


  private UnityEngine.AudioSource currentEffectAudio;


  /// <summary>
  /// Last clip handed to PlayBGM. The clip overload ignores a repeat of it, and its length times
  /// the delayed restart.
  /// </summary>
  private UnityEngine.AudioClip beforBgm;


  /// <summary>
  /// Path of the current track. The clip overload sets it to null, so a later path call for the
  /// same track still loads.
  /// </summary>
  private string beforBgmPath = string.Empty;


  private bool isActiveBGM = true;


  private bool isActiveEffectSound = true;


  private System.Collections.Generic.Dictionary<string, UnityEngine.AudioClip> cachedEffectSoundClips = new System.Collections.Generic.Dictionary<string, UnityEngine.AudioClip>();


  /// <summary>
  /// Clips loaded by path, keyed by clip name. FadeOutBGM unloads only clips found here, so clips
  /// passed in directly are never unloaded by it.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, UnityEngine.AudioClip> currentBGMMap = new System.Collections.Generic.Dictionary<string, UnityEngine.AudioClip>();


  /// <summary>
  /// Paths listed here play once and restart after a pause instead of looping.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, Sound.BgmConfig> bgmConfig = new System.Collections.Generic.Dictionary<string, Sound.BgmConfig>();


  private Sound.BgmConfig currentBgmConfig;


  /// <summary>
  /// Volume the fade-in climbs to, taken from the volume argument of PlayBGM.
  /// </summary>
  private float bgmMaxVolume = 1f;


  // A fade-in's seconds; bgmDelta is a fade-out's, and bgmDeltaTime the seconds between their steps.
  private float bgmFadeTime = 1f;


  /// <summary>
  /// Volume added per fade-in step. With the defaults, 1 / 1 * 0.05 gives 0.05, so 20 steps reach
  /// full volume in about one second.
  /// </summary>
  private float bgmFadeInVolume = 0.1f;


  /// <summary>
  /// Volume taken off the old player per fade-out step, scaled from its volume when the change
  /// began.
  /// </summary>
  private float bgmFadeoutVolume = 0.1f;


  private float bgmDelta = 1f;


  private float bgmDeltaTime = 0.05f;


  /// <summary>
  /// Read only when a fade-out ends, so the flag from the latest PlayBGM call applies to whichever
  /// player finishes then.
  /// </summary>
  private bool isUnloadBGM = true;



    public Sound() : base()
  {
  }

  private void Awake()
  {
    // Two music players, so one can fade out while the other fades in.
    nowOrNextBGMs.Add(base.gameObject.AddComponent<AudioSource>());
    nowOrNextBGMs.Add(base.gameObject.AddComponent<AudioSource>());
    currentEffectAudio = base.gameObject.AddComponent<AudioSource>();
    currentEffectAudio.minDistance = 50f;
    // Preferences are read before any sound can play, so every on/off check starts with the saved
    // setting.
    RefreshSoundBody();
    // The main track plays once, then PlayBGMForStartDelay starts it again 10 seconds after it
    // ends.
    bgmConfig.Add(CONSTANTS.SOUND_BGM, new Sound.BgmConfig(CONSTANTS.SOUND_BGM, 10f));
  }


  public UnityEngine.AudioClip GetEffectSoundClip(string path)
  {
    UnityEngine.AudioClip audioClip;
    bool flag = cachedEffectSoundClips.TryGetValue(path, out audioClip);
    // A stored null counts as a miss and triggers another load. That covers a failed load, or a
    // destroyed clip, which Unity's == treats as null. A failing path is therefore retried on each
    // call.
    bool flag2 = !flag || audioClip == null;
    if (flag2)
    {
      audioClip = AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(UnityEngine.AudioClip), false) as UnityEngine.AudioClip;
      cachedEffectSoundClips[path] = audioClip;
    }
    return audioClip;
  }


  public void PlayEffectSound(UnityEngine.GameObject target, string path, float volume = 1f, float delayTime = 0f)
  {
    UnityEngine.AudioClip effectSoundClip = GetEffectSoundClip(path);
    bool flag = delayTime > 0f;
    if (flag)
    {
      // The clip is loaded now, but the on/off check happens in PlayEffectSoundBody when the delay
      // ends.
      base.StartCoroutine(PlayEffectSoundWithDelay(target, effectSoundClip, volume, delayTime));
    }
    else
    {
      PlayEffectSoundBody(target, effectSoundClip, volume);
    }
  }


  public static UnityEngine.AudioSource CreateAudioSourceIfNotExists(UnityEngine.GameObject target)
  {
    UnityEngine.AudioSource component = target.GetComponent<UnityEngine.AudioSource>();
    bool flag = component == null;
    if (flag)
    {
      component = target.AddComponent<UnityEngine.AudioSource>();
      // Only sources added here get minDistance 50; an existing source keeps its own settings.
      component.minDistance = 50f;
    }
    return component;
  }


  private void PlayEffectSoundBody(UnityEngine.GameObject target, UnityEngine.AudioClip clip, float volume)
  {
    if (!this.isActiveEffectSound)
    {
      return;
    }
    bool flag = (null != target);
    if (flag)
    {
      UnityEngine.AudioSource audioSource = CreateAudioSourceIfNotExists(target);
      // PlayOneShot mixes over whatever the source is playing and leaves its clip and loop
      // untouched, so a looping sound on the same object keeps going.
      audioSource.PlayOneShot(clip, volume);
    }
    else
    {
      // With no target, the sound comes from the shared source added in Awake.
      this.currentEffectAudio.PlayOneShot(clip, volume);
    }
  }

  private IEnumerator PlayEffectSoundWithDelay (GameObject target, AudioClip clip, float volume, float delayTime)
  {
    yield return new WaitForSeconds(delayTime);
    PlayEffectSoundBody(target, clip, volume);
  }

  public void PlayEffectSoundLoop(UnityEngine.GameObject target, string path, float volume = 1f, float delayTime = 0f, float minDistance = 0f)
  {
    UnityEngine.AudioClip effectSoundClip = GetEffectSoundClip(path);
    bool flag = delayTime > 0f;
    if (flag)
    {
      base.StartCoroutine(PlayEffectSoundLoopWithDelay(target, effectSoundClip, volume, delayTime));
    }
    else
    {
      PlayEffectSoundLoopBody(target, effectSoundClip, volume);
    }
  }


  public void StopEffectSoundLoop(UnityEngine.GameObject target, string path)
  {
    UnityEngine.AudioSource[] components = target.GetComponents<UnityEngine.AudioSource>();
    bool flag = components != null;
    if (!flag)
    {
      return;
    }
    // The object's sources are searched even when it has only the one PlayEffectSoundLoop added.
    bool flag2 = components.Length > 0;
    if (!flag2)
    {
      return;
    }
    // For "se/loop/fire", the last segment "fire" is compared with each source's clip name, and
    // only the first match is stopped.
    string[] clipNameSpan = path.Split(new char[]{ '/' });
    AudioSource[] array = components;
    for (int i = 0; i < array.Length; i++)
    {
      AudioSource audioSource = array[i];
      bool flag3 = audioSource.clip != null;
      if (flag3)
      {
        string name = audioSource.clip.name;
        string expected = clipNameSpan[clipNameSpan.Length - 1];
        bool flag4 = string.Equals(name, expected);
        if (flag4)
        {
          audioSource.Stop();
          break;
        }
      }
    }
  }


  private void PlayEffectSoundLoopBody(UnityEngine.GameObject target, UnityEngine.AudioClip clip, float volume)
  {
    // Unlike the one-shot path, a null target plays nothing here.
    bool flag = !this.isActiveEffectSound || (null == target);
    if (flag)
    {
      return;
    }
    // Reuses the object's first AudioSource and replaces its clip, so one object holds one loop at
    // a time. A source added here keeps the default minDistance.
    UnityEngine.AudioSource audioSource = target.GetComponent<AudioSource>();
    bool flag2 = null == audioSource;
    if (flag2)
    {
      audioSource = target.AddComponent<AudioSource>();
    }
    audioSource.loop = true;
    audioSource.clip = clip;
    audioSource.volume = volume;
    audioSource.Play();
  }

  private IEnumerator PlayEffectSoundLoopWithDelay(GameObject target, AudioClip clip, float volume, float delayTime)
  {
    yield return new WaitForSeconds(delayTime);
    PlayEffectSoundLoopBody(target, clip, volume);
  }
  public void PlayBGM(UnityEngine.AudioClip clip, float volume = 1f, bool isFadeChange = true)
  {
    bool flag = clip == null;
    if (flag)
    {
      return;
    }

    // Asking again for the same clip changes nothing, not even the volume.
    bool flag2 = this.beforBgm == clip;
    if (flag2)
    {
      return;
    }
    // Cancels the timed restart of a previous one-shot track so it cannot start over the new one.
    base.CancelInvoke("PlayBGMForStartDelay");
    this.bgmMaxVolume = volume;
	this.oldBGMNo = this.currentBGMNo;
    // Toggles between the players: 0 becomes 1, and 1 becomes 2, which wraps to 0.
    this.currentBGMNo++;
    bool flag3 = this.currentBGMNo >= this.nowOrNextBGMs.Count;
    if (flag3)
    {
      this.currentBGMNo = 0;
    }

    this.beforBgm = clip;
    this.beforBgmPath = null;
    this.nowOrNextBGMs[this.currentBGMNo].clip = this.beforBgm;
    this.nowOrNextBGMs[this.currentBGMNo].loop = true;
    // The new player starts silent; ChangeBGM raises it.
    this.nowOrNextBGMs[this.currentBGMNo].volume = 0f;
    bool flag4 = isFadeChange;
    if (flag4)
    {
      float num2;
      bool flag5 = this.nowOrNextBGMs[this.oldBGMNo].volume > 0f;
      if (flag5)
      {
        // Example: an old volume of 0.8 gives 0.8 / 1 * 0.05 = 0.04 per step, so 20 steps over
        // about one second.
        num2 = this.nowOrNextBGMs[this.oldBGMNo].volume / this.bgmDelta * this.bgmDeltaTime;
      }
      else
      {
        // A silent old player needs no step, and FadeOutBGM then stops it on its first call.
        num2 = 0f;
      }
      this.bgmFadeoutVolume = num2;
      this.bgmFadeInVolume = this.bgmMaxVolume / this.bgmFadeTime * this.bgmDeltaTime;
    }
    else
    {
      float num3;
      bool flag6 = this.nowOrNextBGMs[this.oldBGMNo].volume > 0f;
      if (flag6)
      {
        // Without a fade, each step equals the full volume, so one call of each fade method
        // finishes the change.
        num3 = this.nowOrNextBGMs[this.oldBGMNo].volume;
      }
      else
      {
        num3 = 0f;
      }
      this.bgmFadeoutVolume = num3;
      this.bgmFadeInVolume = this.bgmMaxVolume;
    }
    this.ChangeBGM();
    bool flag7 = !this.isActiveBGM;
    if (flag7)
    {
      // With music off, the new track is set up and then paused, so RefreshBGM can start it later.
      this.nowOrNextBGMs[this.currentBGMNo].Pause();
    }
  }


  public void PlayBGM(string path, float volume = 1f, bool isFadeChange = true, bool loop = true, bool unloadOldBGM = true)
  {
    bool flag = this.beforBgmPath == path;
    if (flag)
    {
      // For the same path nothing reloads; a stopped player is only started again when music is
      // on.
      bool flag9 = this.isActiveBGM;
      if (flag9)
      {
        bool flag10 = !this.nowOrNextBGMs[this.currentBGMNo].isPlaying;
        if (flag10)
        {
          this.nowOrNextBGMs[this.currentBGMNo].Play();
        }
      }
      return;
    }

    // Loaded first, so a track that fails to load leaves the music, its players and its replay timer as they were.
    UnityEngine.AudioClip clip = AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(UnityEngine.AudioClip), false) as UnityEngine.AudioClip;
    bool flag3 = clip != null;
    if (!flag3)
    {
      AbstractSingleton<Logger>.Instance.LOG_ERROR("PlayBGM is fail => " + path);
      return;
    }

    this.oldBGMNo = this.currentBGMNo;
    this.currentBGMNo++;
    bool flag2 = this.currentBGMNo >= this.nowOrNextBGMs.Count;
    if (flag2)
    {
      this.currentBGMNo = 0;
    }

    base.CancelInvoke("PlayBGMForStartDelay");
    this.bgmMaxVolume = volume;
    this.beforBgm = clip;

    // Recorded so FadeOutBGM can unload this clip once it is replaced.
    this.currentBGMMap[this.beforBgm.name] = this.beforBgm;
    this.beforBgmPath = path;
    this.nowOrNextBGMs[this.currentBGMNo].clip = this.beforBgm;
    this.nowOrNextBGMs[this.currentBGMNo].volume = 0f;
    bool flag4 = isFadeChange;
    if (flag4)
    {
      float num2;
      bool flag5 = this.nowOrNextBGMs[this.oldBGMNo].volume > 0f;
      if (flag5)
      {
        num2 = this.nowOrNextBGMs[this.oldBGMNo].volume / this.bgmDelta * this.bgmDeltaTime;
      }
      else
      {
        num2 = 0f;
      }
      this.bgmFadeoutVolume = num2;
      this.bgmFadeInVolume = this.bgmMaxVolume / this.bgmFadeTime * this.bgmDeltaTime;
    }
    else
    {
      float num3;
      bool flag6 = this.nowOrNextBGMs[this.oldBGMNo].volume > 0f;
      if (flag6)
      {
        num3 = this.nowOrNextBGMs[this.oldBGMNo].volume;
      }
      else
      {
        num3 = 0f;
      }
      this.bgmFadeoutVolume = num3;
      this.bgmFadeInVolume = this.bgmMaxVolume;
    }
    Sound.BgmConfig bgmConfig;
    bool flag7 = this.bgmConfig.TryGetValue(path, out bgmConfig);
    if (flag7)
    {
      // A configured track does not loop. PlayBGMForStartDelay plays it now and schedules each
      // restart itself.
      this.nowOrNextBGMs[this.currentBGMNo].loop = false;
      this.currentBgmConfig = bgmConfig;
      this.PlayBGMForStartDelay();
    }
    else
    {
      this.nowOrNextBGMs[this.currentBGMNo].loop = loop;
    }
    this.isUnloadBGM = unloadOldBGM;
    this.ChangeBGM();
    bool flag8 = !this.isActiveBGM;
    if (flag8)
    {
      this.nowOrNextBGMs[this.currentBGMNo].Pause();
    }
  }


  public void ChangeBGM()
  {
    // The first step of each fade runs now, and later steps follow through Invoke.
    bool flag = this.nowOrNextBGMs[this.oldBGMNo].clip != null;
    if (flag)
    {
      this.FadeOutBGM();
    }
    bool flag2 = this.nowOrNextBGMs[this.currentBGMNo].clip != null;
    if (!flag2)
    {
      return;
    }
    this.FadeInBGM();
    this.nowOrNextBGMs[this.currentBGMNo].Play();
  }


  public void FadeOutBGM()
  {
    UnityEngine.AudioSource audioSource = this.nowOrNextBGMs[this.oldBGMNo];
    // Clamped at 0, so a fade-out step larger than the remaining volume ends the fade.
    audioSource.volume = Mathf.Max(audioSource.volume - this.bgmFadeoutVolume, 0f);
    bool flag = audioSource.volume > 0f;
    if (flag)
    {
      base.Invoke("FadeOutBGM", this.bgmDeltaTime);
      return;
    }
    audioSource.Stop();
    bool flag2 = this.isUnloadBGM;
    if (flag2)
    {
      bool flag3 = audioSource.clip != null;
      if (flag3)
      {
        bool flag4 = currentBGMMap.ContainsKey(audioSource.clip.name);
        if (flag4)
        {
          bool flag5 = Logger.ENABLE_LOG;
          if (flag5)
          {
            AbstractSingleton<Logger>.Instance.DE_LOG("unload bgm: " + audioSource.clip.name);
          }
          bool flag6 = currentBGMMap.Remove(audioSource.clip.name);
          // With patching in use, the clip is only dropped from the map and the player, not
          // unloaded.
          bool flag7 = !AbstractSingleton<MainManager>.Instance.usePatch;
          if (flag7)
          {
            UnityEngine.Resources.UnloadAsset(audioSource.clip);
          }
          audioSource.clip = null;
        }
      }
    }
  }


  public void FadeInBGM()
  {
    UnityEngine.AudioSource audioSource = this.nowOrNextBGMs[this.currentBGMNo];
    // Clamped at bgmMaxVolume, so the chain ends exactly at the target. With a target of 0 it ends
    // on the first call.
    audioSource.volume = Mathf.Min(audioSource.volume + this.bgmFadeInVolume, this.bgmMaxVolume);
    bool flag = audioSource.volume < this.bgmMaxVolume;
    if (flag)
    {
      base.Invoke("FadeInBGM", this.bgmDeltaTime);
    }
  }


  private void PlayBGMForStartDelay()
  {
    // Bounds check before indexing the player list. With the music off nothing plays, but the next start is
    // still scheduled, so the track repeats once the music is on again.
    bool flag = this.isActiveBGM && (0 <= this.currentBGMNo);
    if (flag)
    {
      bool flag2;
      if (this.currentBGMNo < this.nowOrNextBGMs.Count)
      {
        flag2 = (null != this.nowOrNextBGMs[this.currentBGMNo]);
        if (flag2)
        {
          this.nowOrNextBGMs[this.currentBGMNo].Play();
        }
      }
    }
    bool flag3 = this.beforBgm != null;
    if (!flag3)
    {
      return;
    }
    // Example: a 60-second clip with loopDelay 10 starts again 70 seconds after this call. The
    // chain ends when a PlayBGM call cancels it.
    base.Invoke("PlayBGMForStartDelay", this.beforBgm.length + this.currentBgmConfig.loopDelay);
  }


  public void StopBGM()
  {
    // Only the current player is stopped; an old player still fading out continues until its fade
    // ends.
    bool flag = this.nowOrNextBGMs[this.currentBGMNo].isPlaying;
    if (flag)
    {
      this.nowOrNextBGMs[this.currentBGMNo].Stop();
    }
  }


  public void SuspendBGM(bool isSuspend)
  {
    // With music off the player stays paused, so nothing is resumed here against the setting.
    if (!this.isActiveBGM)
    {
      return;
    }
    if (isSuspend)
    {
      this.nowOrNextBGMs[this.currentBGMNo].Pause();
    }
    else
    {
      this.nowOrNextBGMs[this.currentBGMNo].Play();
    }
  }


  public void PlayTouchSound()
  {
    this.PlayEffectSound(null, CONSTANTS.SOUND_CLICK, 1f, 0f);
  }


  public bool IsActiveBGM()
  {
    return this.isActiveBGM;
  }


  private void RefreshSoundBody()
  {
    this.isActiveBGM = AbstractSingleton<Preference>.Instance.IsBGMOn;
    this.isActiveEffectSound = AbstractSingleton<Preference>.Instance.IsEffectSoundOn;
  }


  public void RefreshBGM()
  {
    this.RefreshSoundBody();
    bool flag = !this.isActiveBGM;
    if (flag)
    {
      // Pausing rather than stopping keeps the track's position.
      bool flag2 = this.nowOrNextBGMs[this.currentBGMNo].isPlaying;
      if (flag2)
      {
        this.nowOrNextBGMs[this.currentBGMNo].Pause();
      }
    }
    else if (!this.nowOrNextBGMs[this.currentBGMNo].isPlaying)
    {
      this.nowOrNextBGMs[this.currentBGMNo].Play();
    }
  }


  public void RefreshEffectSound()
  {
    this.RefreshSoundBody();
  }


  public void AddAudioAndPlayLoop(UnityEngine.GameObject target, ref UnityEngine.AudioSource currentAudio, string sound)
  {
    bool flag = currentAudio == null;
    if (flag)
    {
      // The new source is handed back through ref, so the caller keeps it for later calls, even
      // when music is off and nothing plays.
      currentAudio = target.AddComponent<UnityEngine.AudioSource>();
      currentAudio.minDistance = 50f;
    }

    // This check uses the music setting, not the effect setting.
    bool flag2 = this.IsActiveBGM();
    if (!flag2)
    {
      return;
    }
    currentAudio.clip = this.GetEffectSoundClip(sound);
    currentAudio.loop = true;
    currentAudio.Play();
  }


  public struct BgmConfig
  {


				public string path;


				/// <summary>
				/// Seconds of silence between the end of one play and the next start.
				/// </summary>
				public float loopDelay;


				public BgmConfig(string path, float loopDelay)
			{
				this.path = path;
				this.loopDelay = loopDelay;
			}
  }

  /// <summary>An effect played at once, not after a cross-fade or a playing sound's turn (the delay of PlayEffectSound).</summary>
  public const float CROSS_FADE_TIME_FOR_EFFECT = 0f;
  public const float NOT_USE_PLAYING_PRIORITY = 0f;

  /// <summary>The path of the main music now playing.</summary>
  public string GetCurrentMainMusicNameID()
  {
    return this.beforBgmPath;
  }

  public bool IsSoundOn()
  {
    // True when either music or effects are enabled.
    return this.isActiveBGM || this.isActiveEffectSound;
  }

  /// <summary>An effect sound that loops on its target when loop is set.</summary>
  public void PlayEffectSound(UnityEngine.GameObject target, string path, bool loop, float volume = 1f)
  {
    // The loop branch uses no delay and the default minDistance.
    if (loop)
      PlayEffectSoundLoop(target, path, volume);
    else
      PlayEffectSound(target, path, volume);
  }

  /// <summary>
  /// Plays at full volume.
  /// </summary>
  public void PlayBGM(UnityEngine.AudioClip clip, bool isFadeChange)
  {
    PlayBGM(clip, 1f, isFadeChange);
  }
}
