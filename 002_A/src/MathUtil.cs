using UnityEngine;

/// <summary>
/// Float helpers of the logics.
/// </summary>
public static class MathUtil
{
	public static bool FloatEquals(float a, float b)
	{
		return Mathf.Approximately(a, b);
	}
}
