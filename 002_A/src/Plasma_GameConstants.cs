// Hidden-value table (the plasma lab's own hidden constants): not decoded; every value is the type's default.
public class Plasma_GameConstants
{
	public int A_ITEM_AUTO_STAR_4_TEXT;

	public static Plasma_GameConstants GetData()
	{
		return new Plasma_GameConstants();
	}
}
