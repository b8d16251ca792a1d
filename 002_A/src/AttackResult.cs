/// <summary>
/// How an attack action ended.
/// </summary>
public enum AttackResult
{
	SUCCESS,
	FAIL,
}
