/// <summary>
/// Priority of a requested action: a higher one replaces a lower one that plays.
/// </summary>
public enum ActionPriority
{
	low,
	normal,
	high,
}
