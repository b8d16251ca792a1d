// Hidden values: Int and Float are the code's own constant table (AbstractLogic), not decoded; each returns the type's default.
/// <summary>
/// The PROP values are the shake a hit prop gives (duration in seconds, distance, repeats), the
/// defaults of AbstractLogic.SwingEffect.
/// </summary>
public static partial class Constants
{
	public static int Int(int id) { return 0; }

	public static float Float(int id) { return 0f; }

	public const float PROP_BLURRING_ADDITION = 0.1f;
	public const float PROP_BLUR_SIZE = 0.1f;
	public const int PROP_BLUR_ITERATIONS = 1;
}
