/// <summary>
/// A sound effect an action plays; NULL is none.
/// </summary>
public enum SE
{
	NULL,
}
