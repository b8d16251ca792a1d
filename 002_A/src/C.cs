/// <summary>
/// Item and object numbers of the weapon production screen: the weapon item kind
/// (GameDB.Items.I_Type1) and the layer its 3D models are drawn on.
/// </summary>
public static class C
{
	public const int ITEM_TYPE1_WEAPON = 0;

	public enum OBJ_LAYERS
	{
		DEFAULT = 0,
		MINIMAP_ONLY = 31,
	}
}
