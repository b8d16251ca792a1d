/// <summary>
/// Build switches read by the arena and retention senders of Network.
/// </summary>
namespace Common
{
	public static class _Features
	{
		public const bool KakaoPlatform = false;
		public const float ArenaReadyTimeout = 30f;
	}

	public static class _FeatureFloat
	{
		public const float StageStartWaitSeconds = 0f;
	}
}

namespace Common.Util
{
	public static class Util
	{
		public static int RandomRangeWithException(int min, int max)
		{
			return UnityEngine.Random.Range(min, max);
		}
	}
}
