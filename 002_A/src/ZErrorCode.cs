/// <summary>
/// Reply codes under the arena's names.
/// </summary>
public enum ZErrorCode
{
	Common_CashNotEnough = NetworkResult.NEED_GEM,
}
