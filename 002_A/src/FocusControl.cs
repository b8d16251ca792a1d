/// <summary>
/// The guide's progress steps that a finished guide battle reports to MainManager.SetGuideProgress.
/// </summary>
public static class FocusControl
{
	public enum ProgressType
	{
		None = 0,
		Battle_Complete,
		MasteryBattle_Complete,
		PromoteBattle_Complete,
		AutoBattle_Complete,
	}
}
