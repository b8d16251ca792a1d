using System.Collections;
using System.Text;

/// <summary>
/// Formats what the SDK sample screens show in their result area: a result's fields, one callback value per
/// line, and a divider between entries.
/// </summary>
public static class RENRELIAExampleUtil
{
	/// <summary>Whether the game-core sample screen starts enabled.</summary>
	public static bool GameCoreExampleEnabled = true;

	/// <summary>The manual-login flag of the re-login made on resume (false: log in again by itself).</summary>
	public static bool GameCoreExampleAutoLoginForResume = false;

	public static string GetDisplayRENRELIAResult(RENRELIAResult result)
	{
		if (result == null)
		{
			return "RENRELIAResult : null\n";
		}
		StringBuilder text = new StringBuilder();
		text.Append("IsSuccess : ").Append(result.IsSuccess()).Append('\n');
		text.Append("Code : ").Append(result.GetCode()).Append('\n');
		text.Append("DetailCode : ").Append(result.GetDetailCode()).Append('\n');
		text.Append("Domain : ").Append(result.GetDomain()).Append('\n');
		text.Append("Detail : ").Append(result.GetDetail()).Append('\n');
		return text.ToString();
	}

	/// <summary>One "title : value" line (a list shows its items), with a divider after it when asked.</summary>
	public static string GetDisplayCallbackResult(string title, object value, bool withDivider = false)
	{
		string text = title + " : " + Show(value) + "\n";
		return withDivider ? text + GetDisplayDivider() : text;
	}

	static string Show(object value)
	{
		if (value == null)
		{
			return "null";
		}
		if (value is string || !(value is IEnumerable))
		{
			return value.ToString();
		}
		StringBuilder text = new StringBuilder("[");
		foreach (object item in (IEnumerable)value)
		{
			if (text.Length > 1)
			{
				text.Append(", ");
			}
			text.Append(Show(item));
		}
		return text.Append(']').ToString();
	}

	public static string GetDisplayDivider()
	{
		return "--------------------\n";
	}
}
