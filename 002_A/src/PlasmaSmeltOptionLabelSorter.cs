/// <summary>
/// Rows of the smelt screen's part options, in the order they are shown (one per option, three
/// in all); SHOW_NORMAL is the step from one row to the next.
/// </summary>
public static class PlasmaSmeltOptionLabelSorter
{
	public enum PLASMA_OPTION_SHOW_ID
	{
		SHOW_80 = 0,
		SHOW_95 = 1,
		SHOW_REINFORCE = 2,
		MAX = 3,
		SHOW_NORMAL = 1,
	}
}
