/*
 * Provides leveled logging. The abstract Logger drops messages above its configured level,
 * prefixes each remaining message with the level, the local time and the calling method, and
 * passes the finished line to a subclass's PrintLog. ConsoleLogger writes those lines to standard
 * output. CompositeLogger forwards each line to a list of child loggers and copies level changes
 * down to them. LoggerUtil maps upper-case level names to LogLevel values.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace KLP
{
    public class CompositeLogger : Logger
    {
        /// <summary>
        /// Children receive lines that are already formatted and already filtered by this
        /// composite's level.
        /// </summary>
        private List<Logger> childLogger = new List<Logger>();
        
        /// <summary>
        /// Setting the level overwrites the level of every child present at that moment. Loggers
        /// added later keep their own level until the next set.
        /// </summary>
        public override LogLevel LogLevel { 
            set
            {
                logLevel = value;
                foreach(Logger logger in childLogger)
                {
                    logger.LogLevel = value;
                }
            }
            get 
            {
                return logLevel;
            }
        }
        
        /// <summary>
        /// The call goes straight to each child's PrintLog, which skips Log's filter, so a child's
        /// own level does not filter lines passed through here.
        /// </summary>
        public override void PrintLog(LogLevel level, string log)
        {
            foreach(Logger logger in childLogger)
            {
                logger.PrintLog(level, log);
            }
        }
        
        public void AddLogger(Logger logger)
        {
            // This message goes through the composite's own Log before the add, so the new child
            // never receives it. Under the default level None it is dropped entirely.
            Info("add " + logger + ", to composite logger");
            childLogger.Add(logger);
        }
        
        public void RemoveLogger(Logger logger)
        {
            Info("remove " + logger + ", from composite logger");
            childLogger.Remove(logger);
        }
    }
    
    public class ConsoleLogger : Logger
    {
        public ConsoleLogger()
        {
            // Overrides the base default of None, which would suppress every message.
            this.LogLevel = LogLevel.Trace;
        }
        
        public override void PrintLog(LogLevel level, string log)
        {    
            System.Console.Write(log);
        }
    }

    public abstract class Logger
    {
        /// <summary>
        /// None disables all output, so a subclass that never sets LogLevel logs nothing.
        /// </summary>
        protected LogLevel logLevel = LogLevel.None;
        
        public virtual LogLevel LogLevel { 
            set
            {
                logLevel = value;
            }
            get 
            {
                return logLevel;
            }
        }
        
        public abstract void PrintLog(LogLevel level, string log);
        
        /// <summary>
        /// A message passes when its level's enum value is at most the configured one, so the
        /// member order of LogLevel decides which levels count as more verbose.
        /// </summary>
        private void Log(LogLevel level, string log)
        {
            if(logLevel == LogLevel.None)
                return;
                
            if(level > logLevel)
                return;
                
            DateTime date = DateTime.Now;
            // Frame 0 is Log, frame 1 is the public wrapper such as Info, and frame 2 is the code
            // that called the wrapper. That is why index 2 names the caller. For example,
            // Info("x") called from Foo gives "Info\t=>\t<time>, Void Foo() : x\n".
            StackTrace t = new StackTrace(true); 
            
            string finalString = "";
            
            if(t.FrameCount > 2)
            {
                StackFrame frame = t.GetFrame(2);
                finalString = level.ToString() + "\t=>\t" + date.ToLongTimeString() + ", " + frame.GetMethod().ToString() + " : " + log +"\n";
            }
            else
            {
                // Fallback when the stack is too shallow to name a caller: the same line without
                // the method part.
                finalString = level.ToString() + "\t=>\t" + date.ToLongTimeString() + " : " + log +"\n";
            }
            
            PrintLog(level, finalString);
        }

        public void Print(string log)
        {
            Log(LogLevel.Print, log);
        }

        public void Fatal(string log)
        {
            Log(LogLevel.Fatal, log);
        }
        
        public void Error(string log)
        {
            Log(LogLevel.Error, log);
        }
        
        public void Warning(string log)
        {
            Log(LogLevel.Warning, log);
        }
        
        public void Info(string log)
        {
            Log(LogLevel.Info, log);
        }
        
        public void Debug(string log)
        {
            Log(LogLevel.Debug, log);
        }
        
        public void Trace(string log)
        {
            Log(LogLevel.Trace, log);
        }
    }
    
    public class LoggerUtil
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Lower-case names, unknown names and null all take
        /// the default branch and give None, which turns logging off.
        /// </summary>
        public static LogLevel ParseLogLevel(string logLevelString)
        {
            switch(logLevelString)
            {
                case "PRINT" : 
                    return LogLevel.Print;
                case "NONE" : 
                    return LogLevel.None;
                case "FATAL" : 
                    return LogLevel.Fatal;
                case "ERROR" : 
                    return LogLevel.Error;
                case "WARNING" : 
                    return LogLevel.Warning;
                case "INFO" : 
                    return LogLevel.Info;
                case "DEBUG" : 
                    return LogLevel.Debug;
                case "TRACE" : 
                    return LogLevel.Trace;
                default :
                    return LogLevel.None;
            }
        }
    }
}
