/// <summary>
/// Plain numbers of the item scroll view (ItemScrollManager): loop steps, the screen size the
/// views were laid out for (1280x720), the axes a drag may move and a slot's shown scale.
/// </summary>
public static class NGUIConst
{
	public const int INIT_NUM = 0;
	public const int NULL_ITEM = 0;
	public const int ANOTHER_NUM = 1;
	public const int INDEX_MINUS = 1;
	public const int INDEX_PLUS = 1;
	public const int UPPER_STANDARD_NUM = 1;
	public const int INIT_NPC_CNT = 1;
	public const int PADDING_ITEM_NUM = 2;

	public const int WIDTH = 0;
	public const int HEIGHT = 1;
	public const float ORIGIN_SCREEN_WIDTH = 1280f;
	public const float ORIGIN_SCREEN_HEIGHT = 720f;
	public const float STANDARD_AREA_RATIO = ORIGIN_SCREEN_WIDTH / ORIGIN_SCREEN_HEIGHT;

	public const float SCROLL_AXIS_NONE = 0f;
	public const float SCROLL_AXIS_ONLY_X = 1f;
	public const float SCROLL_AXIS_ONLY_Y = 1f;

	public const float INIT_POSITION = 0f;
	public const float INIT_SCALE_NUM = 1f;
	public const float ORIGIN_SCALE_NUM = 1f;

	public const bool COMPONENT_ON = true;
	public const bool COMPONENT_OFF = false;
}
