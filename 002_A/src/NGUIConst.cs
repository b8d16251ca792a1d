/// <summary>
/// Named values of the recycling item scroll view (ItemScrollManager): cell counts and indices,
/// the screen size the UI was laid out for, and the scales and positions of pooled cells.
/// </summary>
public static class NGUIConst
{
	public const int INIT_NUM = 0;
	public const int ANOTHER_NUM = 1;
	/// <summary>
	/// One extra cell for each edge, where cells are partly visible during a scroll.
	/// </summary>
	public const int PADDING_ITEM_NUM = 2;
	public const int NULL_ITEM = 0;
	public const int INDEX_PLUS = 1;
	public const int INDEX_MINUS = 1;
	/// <summary>
	/// The last index is the count less one.
	/// </summary>
	public const int UPPER_STANDARD_NUM = 1;
	public const int INIT_NPC_CNT = 1;

	public const float ORIGIN_SCREEN_WIDTH = 1280f;
	public const float ORIGIN_SCREEN_HEIGHT = 720f;
	public const float STANDARD_AREA_RATIO = ORIGIN_SCREEN_WIDTH / ORIGIN_SCREEN_HEIGHT;
	/// <summary>
	/// Indices of the width and height ratios.
	/// </summary>
	public const int WIDTH = 0;
	public const int HEIGHT = 1;

	public const bool COMPONENT_ON = true;
	public const bool COMPONENT_OFF = false;

	/// <summary>
	/// Drag scale per axis: a horizontal list drags along x only, a vertical one along y only.
	/// </summary>
	public const float SCROLL_AXIS_NONE = 0f;
	public const float SCROLL_AXIS_ONLY_X = 1f;
	public const float SCROLL_AXIS_ONLY_Y = 1f;

	/// <summary>
	/// A pooled cell waits at scale zero; a shown one has its own scale.
	/// </summary>
	public const float INIT_SCALE_NUM = 0f;
	public const float ORIGIN_SCALE_NUM = 1f;
	public const float INIT_POSITION = 0f;
}
