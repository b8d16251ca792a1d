/// <summary>
/// The game's named values that the stage's selection markers use: the rings' play speed and
/// life (twice their birth time), and where a target arrow sits over a mob (its height in mob
/// half-heights, so it stands above the head).
/// </summary>
public static partial class GameConstants
{
	public const float SELECTION_GREEN_PARTICLE_DURATION = 1f;
	public const float SELECTION_GREEN_PARTICLE_BIRTH = 0.5f;
	public const float SELECTION_RED_PARTICLE_DURATION = 1f;
	public const float SELECTION_RED_PARTICLE_BIRTH = 0.5f;
	public const float TARGET_EFFECT_OFFSET_X = 0f;
	public const float TARGET_EFFECT_OFFSET_Y = 2.5f;
	public const float TARGET_EFFECT_OFFSET_Z = 0f;
}
