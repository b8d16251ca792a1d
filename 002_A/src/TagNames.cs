/// <summary>
/// The enemy search settings an attack-target command hands to AIStateFindEnemyForPlayer.GetTarget:
/// the side searched (an enemy), height checked (non-zero), the last target not kept (zero), as
/// that search's own defaults are.
/// </summary>
public static class TagNames
{
	public const int ENEMY_SEARCH_LAYERMASK = CommonDefine.TargetEffectTypeCode.ENEMY;
	public const int ENEMY_SEARCH_OBJECTIVE_IGNORE_LAYERMASK = 1;
	public const int ENEMY_SEARCH_ONLY_TARGETS_ENEMY = 0;
}
