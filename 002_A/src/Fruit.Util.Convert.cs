using System.Globalization;

namespace Fruit.Util
{
	/// <summary>
	/// Table cell conversions used by the skill table loader.
	/// </summary>
	public static class Convert
	{
		/// <summary>
		/// An empty or non-numeric cell gives 0; a decimal cell is truncated.
		/// </summary>
		public static int toInt(string cell)
		{
			float value;
			if (float.TryParse(cell == null ? null : cell.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				return (int)value;
			return 0;
		}

		public static string ToString(string cell)
		{
			return cell == null ? string.Empty : cell.Trim();
		}
	}
}
