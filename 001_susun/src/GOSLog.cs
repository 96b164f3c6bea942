using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's logger. It writes to the Unity console, keeps the errors for the on-screen log
/// console while that is enabled, and gathers a QA log that SaveLogFile appends to
/// persistentDataPath/QaLog.log.
/// </summary>
public static class GOSLog
{
    public static bool EnableLogConsol = false;

    static StringBuilder errLog_ = new StringBuilder();
    static StringBuilder qaLog_ = new StringBuilder();

    public static void InitLogConsol()
    {
        errLog_.Length = 0;
    }

    public static string GetErrLogString()
    {
        return errLog_.ToString();
    }

    public static void Log(string _log)
    {
        Debug.Log(_log);
    }

    public static void LogWarning(string _log)
    {
        Debug.LogWarning(_log);
    }

    public static void LogError(string _log)
    {
        Debug.LogError(_log);
        AddErrLog(_log);
    }

    /// <summary>
    /// For exceptions the engine already reported: kept in the error and QA logs only.
    /// </summary>
    public static void LogException(string _condition, string _stackTrace)
    {
        AddErrLog(string.Format("{0}\n{1}", _condition, _stackTrace));
        QAtoFileLog(string.Format("Exception : {0}\n{1}", _condition, _stackTrace));
    }

    public static void QAtoFileLog(string _log)
    {
        qaLog_.AppendFormat("[{0:yyyy-MM-dd HH:mm:ss}] {1}\n", DateTime.Now, _log);
    }

    public static void SaveLogFile()
    {
        if (qaLog_.Length == 0)
            return;

        File.AppendAllText(Path.Combine(Application.persistentDataPath, "QaLog.log"), qaLog_.ToString());
        qaLog_.Length = 0;
    }

    static void AddErrLog(string _log)
    {
        if (EnableLogConsol)
            errLog_.AppendLine(_log);
    }
}
