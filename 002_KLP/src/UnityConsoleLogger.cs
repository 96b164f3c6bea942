/*
 * Writes each log message to the Unity console via Debug.Log, ignoring the level argument; its own
 * level starts at Debug.
 */
using UnityEngine;

namespace KLP
{
    public class UnityConsoleLogger : Logger
    {
        public UnityConsoleLogger()
        {
            this.LogLevel = LogLevel.Debug;
        }

        public override void PrintLog(LogLevel level, string log)
        {
            // Unity 콘솔로 로그 출력
            UnityEngine.Debug.Log(log);
        }
    }
}
