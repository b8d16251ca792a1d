// Stand-ins for the crash and test reporting services the game calls (AlvaTix and NCrazer reporters): nothing is
// sent; each report is written to the log with the object it came from.
using UnityEngine;

public static class AlvaTixReporter
{
    static void Log(string kind, string message, Object context)
    {
        Debug.LogWarning("[AlvaTix stand-in] " + kind + ": " + message + (context != null ? " (" + context.name + ")" : ""));
    }

    public static void Report(string message, Object context) { Log("Report", message, context); }

    public static void ReportException(string message, Object context) { Log("Exception", message, context); }

    public static void AddExceptionNewToOld(string message, Object context) { Log("Exception", message, context); }
}

public static class NCrazerReporter
{
    public static void Report(string message, Object context) { Debug.LogWarning("[NCrazer stand-in] Report: " + message); }

    public static void CrazeTest(string message, Object context) { Debug.LogWarning("[NCrazer stand-in] CrazeTest: " + message); }
}
