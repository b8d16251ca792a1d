/// <summary>
/// Achievement missions that the lab screens advance.
/// </summary>
public static class AchievementMission
{
	public enum Definition
	{
		Plasma_Doctor_Promotion = 1,
	}
}
