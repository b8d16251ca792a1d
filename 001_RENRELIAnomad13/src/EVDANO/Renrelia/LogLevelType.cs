namespace EVDANO.Renrelia {
	/// <summary>
	/// The level below which RENRELIALog drops a message.
	/// </summary>
	public enum LogLevelType {
		DEBUG,
		INFO,
		WARN,
		ERROR
	}
}
