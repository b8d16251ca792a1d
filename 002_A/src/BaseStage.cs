/// <summary>
/// The stages the lab's intros follow: RAB is the stage after which the player first comes to
/// the lab (the intro lab plays after the same last stage, IntroLabObject).
/// </summary>
public enum BaseStage
{
	RAB = 10,
}
