/*
 * Shows the first front-facing webcam as this object's main texture, and plays or pauses it as the
 * renderer becomes visible or invisible. Start builds the texture, waits for webcam permission,
 * registers with MainManager, then plays. Play only starts once permission is granted. A static
 * name, shared by all instances, records which object last started playing, and Stop or Pause
 * clear it only when this object holds it.
 */
using UnityEngine;
using System.Collections;

public class WebCamObject : MonoBehaviour 
{
	private WebCamTexture    _currentCam;
	private Vector3          _originalScale;

	/// <summary>
	/// Returns null when the device list is null or no device is front-facing; the first
	/// front-facing match wins.
	/// </summary>
	public static string GetFrontCameraName()
	{
		string camName = null;

		if (WebCamTexture.devices != null)
		{
			for (int i = 0; i < WebCamTexture.devices.Length; i++)
			{
				if (WebCamTexture.devices[i].isFrontFacing)
				{
					camName = WebCamTexture.devices[i].name;
					break;
				}
			}
			AbstractSingleton<Logger>.Instance.DE_LOG("WebCam List=" + camName);
		}

		return camName;
	}
	
	IEnumerator Start()
	{
		// Saved before any change so Update can reapply it.
		_originalScale = transform.localScale;
		var cam = GetFrontCameraName();

		// With no front camera no texture is made, so _currentCam stays null and every other
		// method does nothing.
		if (!string.IsNullOrEmpty(cam))
		{
			_currentCam = new WebCamTexture(cam);
			renderer.material.mainTexture = _currentCam;
			// Waits until the permission prompt is answered; if it is refused, Play starts nothing
			// because it rechecks authorization.
			yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
			AbstractSingleton<MainManager>.Instance.AddOrResetActiveObject(this);
			Play();
		}
		else
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("云台型号没有配置, 生成默认相机对象出现错误.");
		}
		yield return null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_currentCam != null)
		{
			if (_currentCam.isPlaying)
			{
				if(Screen.orientation == ScreenOrientation.Portrait)
				{
					gameObject.transform.localScale = new Vector3(_originalScale.x, _originalScale.y, _originalScale.z);
				} else if(Screen.orientation == ScreenOrientation.LandscapeLeft)
				{
					gameObject.transform.localScale = new Vector3(_originalScale.x, _originalScale.y, _originalScale.z);
				}
			
			}
		}
	}

	public void Play()
	{
		if (_currentCam != null)
		{
			// An already playing texture is left alone, and s_playingName keeps its value.
			if (!_currentCam.isPlaying)
			{
				if (Application.HasUserAuthorization(UserAuthorization.WebCam))
				{
					_currentCam.Play();
					s_playingName = name;
				}
			}
		}
	}

	public void Stop()
	{
		if (_currentCam != null)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("_currentCam.Stop()" + name);
			_currentCam.Stop();
			// Clears the shared name only when it belongs to this object, so stopping one object
			// leaves another's record intact.
			if (s_playingName == name) s_playingName = null;
		}
	}

	public void Pause()
	{
		if (_currentCam != null)
		{
			if (_currentCam.isPlaying)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("_currentCam.Pause()" + name);
				_currentCam.Pause();
				if (s_playingName == name) s_playingName = null;
			}
		}
	}

	void OnBecameVisible()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("OnBecameVisible " + name + " orientation =" + Screen.orientation + " input=" + Input.deviceOrientation); 
		// Resuming goes through Play's checks, so becoming visible cannot start a camera without
		// permission.
		Play();
	}

	void OnBecameInvisible()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("OnBecameInvisible " + name);
		Pause();
	}

	void OnDisable()
	{
		Stop();
	}

	void OnDestroy()
	{
		Stop();
		AbstractSingleton<MainManager>.Instance.RemoveActiveObject(this);
	}

	// The name of the webcam object whose texture is playing now; null when none plays.
	private static string s_playingName;

	/// <summary>
	/// Gives other code read access to the shared name without letting it be set.
	/// </summary>
	public static string WebCamTexturePlayingName()
	{
		return s_playingName;
	}
}
