/// <summary>
/// Keys of the variables the characters share (AbstractLogic.SetStateVariable).
/// </summary>
public static class KeyNames
{
	public const string tmpWindowTarget = "tmpWindowTarget";
	public const string tmpWindowCA = "tmpWindowCA";
	public const string partnerAttackVolumn = "partnerAttackVolumn";
}
