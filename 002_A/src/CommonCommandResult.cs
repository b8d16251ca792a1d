/// <summary>
/// A command reply's result code; 0 is success, as every reply the commands decode reads it.
/// </summary>
public enum CommonCommandResult
{
	RESULT_OK = 0,
}
