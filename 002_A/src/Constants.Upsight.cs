/// <summary>
/// Named values of the analytics reports (UpsightControl).
/// </summary>
public static partial class Constants
{
	/// <summary>
	/// Cents in a dollar: Kontagent takes revenue as a whole number of cents.
	/// </summary>
	public const double CENT_TO_DOLLAR = 100.0;

	/// <summary>
	/// Stats are reported in steps of a thousand.
	/// </summary>
	public const int THOUSAND = 1000;
}
