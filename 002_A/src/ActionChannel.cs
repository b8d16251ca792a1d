/// <summary>
/// The channel an action plays on: ANIMATION plays the clip alone.
/// </summary>
public enum ActionChannel
{
	ANIMATION,
	EFFECT,
	ALL,
}
