/*
 * Sizes the attached sprite to cover the whole screen in scaled units and can add a collider to
 * block input; Start takes the size from GetCurrentFullScreenSize, which divides the pixel size by
 * a scale measured against 2048x1536.
 */
using UnityEngine;

public class UI_SpriteFillFullScreen : MonoBehaviour
{
	public bool blockInput = true;
	void Start()
	{
		UISprite	sprite = base.gameObject.GetComponent<UISprite>();
		float		w, h;
		GetCurrentFullScreenSize( out w, out h );
		if ( null != sprite )
		{
			sprite.width = Mathf.CeilToInt ( w );
			sprite.height = Mathf.CeilToInt( h );
		}
		if ( blockInput )
		{
			NGUITools.AddWidgetCollider(base.gameObject);
		}
	}
	
	public static void GetCurrentFullScreenSize( out float w, out float h )
	{
		float		width = Screen.width;
		float		height = Screen.height;
		float[]		maxScale = new float[]
		{
			width / 2048.0f,
			height / 1536.0f,
		};
		float		scale = 1.0f;
		// At aspect ratios up to 1.5 the smaller scale is used, so the result is at least
		// 2048x1536; wider screens use the larger one, e.g. 1920x1080 gives scale 0.9375 and
		// 2048x1152.
		if ( width / height <= 1.5f )
		{
			scale = Mathf.Min( maxScale[0], maxScale[1] );
		}
		else
		{
			scale = Mathf.Max( maxScale[0], maxScale[1] );
		}
		w = Mathf.CeilToInt( Screen.width / scale );
		h = Mathf.CeilToInt( Screen.height / scale );
	}
}
