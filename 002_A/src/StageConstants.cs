/// <summary>
/// Named values of the stages: the reply method that the intro fusion stage's finish calls back.
/// </summary>
public static class StageConstants
{
	public const string FINISH_TUTORIAL_COOP_IN = "FinishResult";
}
