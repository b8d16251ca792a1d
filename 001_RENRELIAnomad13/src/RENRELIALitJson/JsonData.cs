namespace RENRELIALitJson
{
	/// <summary>
	/// The JSON value type of the SDK's LitJson copy: LitJson's own, from the LitJson package.
	/// </summary>
	public class JsonData : LitJson.JsonData
	{
	}
}
