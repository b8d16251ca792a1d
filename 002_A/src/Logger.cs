/*
 * Wraps Unity's console logging in a singleton and puts the current local time before debug and
 * warning messages. Debug output prints only while the static ENABLE_LOG flag is set; warnings and
 * errors always print.
 */
using UnityEngine;
using System;

public class Logger : AbstractSingleton<Logger>
{
    /// <summary>
    /// Static, so one switch covers every caller; it starts false, so debug logging stays silent
    /// until something sets it.
    /// </summary>
    public static bool ENABLE_LOG = false;

    public void DE_LOG(string msg)
    {
        if (ENABLE_LOG)
        {
            // The timestamp format depends on the current culture; slashes become dashes.
            String date = DateTime.Now.ToString().Replace("/", "-");
            string result = date + "-" + msg;

            Debug.Log(result);
        }
    }

    public void LOG_WARNING(string msg)
    {
        String date = DateTime.Now.ToString().Replace("/", "-");
        string result = date + "-" + msg;

        Debug.LogWarning(result);
    }

    public void LOG_ERROR(string msg)
    {
        // Errors get no timestamp prefix.
        Debug.LogError(msg);
    }

    public void DE_LOG(string pattern, params object[] param)
    {
        if (ENABLE_LOG)
        {
            // A placeholder index beyond param's length throws FormatException; this overload also
            // keeps slashes in its timestamp.
            string msg = System.String.Format(pattern, param);
            string result = System.DateTime.Now.ToString() + "-" + msg;

            Debug.Log(result);
        }
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Rich-text colour tags that callers put before a message.
    public const string RED = "<color=red>";
    public const string GOLD = "<color=#ffd700>";

    /// <summary>Why a screen stopped, logged by name.</summary>
    public enum ERROR_TYPE
    {
        Attendance_closed
    }

    public void DE_LOG_TARGET(string msg)
    {
        // Forwards to the single-argument overload, so ENABLE_LOG gates it too.
        DE_LOG(msg);
    }
}
