using UnityEngine;

/// <summary>
/// The UI's controller: one for the game (getController), holding the camera that draws the UI's
/// background (BgCamera, the main camera unless one was set).
/// </summary>
public class UIController
{
	private static UIController _controller;
	private Camera _bgCamera;

	public static UIController getController()
	{
		if (_controller == null)
		{
			_controller = new UIController();
		}
		return _controller;
	}

	public Camera BgCamera
	{
		get { return _bgCamera != null ? _bgCamera : Camera.main; }
		set { _bgCamera = value; }
	}
}
