/// <summary>
/// Where an action object's action stands: Ready is set up and not yet playing.
/// </summary>
public enum ActionState
{
	None,
	Ready,
	Playing,
	Finished,
}
