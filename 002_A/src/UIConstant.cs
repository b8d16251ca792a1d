using UnityEngine;

/// <summary>
/// Named values of the UI's screen space.
/// </summary>
public static class UIConstant
{
	/// <summary>
	/// The size of the UI's screen in its own units (CONSTANTS.SCREEN_WIDTH, SCREEN_HEIGHT), which a viewport position is scaled by
	/// (EffectMove).
	/// </summary>
	public static readonly Vector2 WANGGE_RELATION_REF = new Vector2(1280f, 720f);
}
