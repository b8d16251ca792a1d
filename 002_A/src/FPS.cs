/*
 * Draws a fixed text label in a 100 by 50 box, 100 pixels in from the bottom-right screen corner.
 * Its text is chosen in Start: "CPT :" for non-market builds when a platform is set, otherwise
 * "FPS :".
 */
using UnityEngine;

public class FPS : MonoBehaviour 
{
	UILabel fpsLabel;
	
	float cur_fps = 0; 
	float 	frames  = 0;
	string  fpsString;
	
	int     frameCount = 0;
	
	float updateTime = 0.3f;
	string fpsInfoString = "FPS :";
	
	void Start()
	{
		cur_fps = updateTime;
		if (AbstractSingleton<MainManager>.Instance.platform != null)
		{
			if (Definitions.IsMarketVersion())
			{
				fpsInfoString = "FPS :";
			}
			else
			{
				fpsInfoString = "CPT :";
			}
		}
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect (Screen.width - 100, Screen.height -100, 100, 50), fpsInfoString);
	}
}
