/// <summary>
/// Timer values of a partner icon's remaining-time display; TIMER_DISABLE is no timer.
/// </summary>
public enum MST_TIMER : long
{
	TIMER_DISABLE = -1,
}
