/// <summary>
/// Keys of the AI's shared variables that hold a unit's backed-up attack and skill targets.
/// </summary>
public static class AIDictionaryKey
{
	public const string BACKUP_ATTACK_TARGET = "BackupAttackTarget";
	public const string BACKUP_SKILL_TARGET = "BackupSkillTarget";
}
