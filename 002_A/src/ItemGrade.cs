/// <summary>
/// Item grades (GameDB.Items.I_Grade) as SERVERCONSTANTS numbers them: rare 2, and the unique grade above it.
/// </summary>
public enum ItemGrade
{
	NONE = 0,
	NORMAL = 1,
	RARE = 2,
	EXCEPT = 3,
}
