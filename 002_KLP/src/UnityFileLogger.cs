using System;
using System.IO;
using UnityEngine;

namespace KLP
{
    /// <summary>
    /// Appends log lines to one file per instance, named by the time the instance was created.
    /// </summary>
    public class UnityFileLogger : Logger
    {
        private string path;
        private string fileName;
        
        private StreamWriter writer;
        private object writerLock = new object();
        public UnityFileLogger()
        {
            path = Application.persistentDataPath + "/KLPClient";
            if (!MakeDirs(path))
            {
                // path 작업 실패
                throw new DirectoryNotFoundException("Unity's Path getting fail:" + path);
            }

            // Hour uses "H" without padding, so 9:05:07 gives "_90507" and 19:05:07 gives
            // "_190507"; names can differ in length.
            fileName = "KLPClient_" + DateTime.Now.ToString("yyMMdd_Hmmss") + ".log";
        }

        /// <summary>
        /// Path의 폴더를 생성한다. 폴더가 존재하지 않으면 생성하고 true를 반환한다.
        /// path가 null이면 false를 반환한다.
        /// </summary>
        /// <param name="path">폴더 경로+폴더이름</param>
        /// <returns>폴더가 준비되었으면 true, path가 null이면 false</returns>
        private bool MakeDirs(string path)
        {
            if (path == null)
                return false;

            // CreateDirectory does nothing if the folder already exists, so repeated construction
            // succeeds.
            Directory.CreateDirectory(path);
            return true;
        }


        public override void PrintLog(LogLevel level, string log)
        {
            // file에 로그 출력
            GetWriter().WriteLine(log);
        }

        /// <summary>
        /// StreamWriter 사용하기 위한 Getter
        /// </summary>
        /// <returns></returns>
        private StreamWriter GetWriter()
        {
            // The writer is opened lazily on the first log line, so a logger that never logs
            // creates no file.
            if (writer == null)
            {
                lock (writerLock)
                {
                    // Checked again inside the lock so two threads racing past the outer check
                    // open only one writer.
                    if (writer == null)
                    {
                        writer = new StreamWriter(path + "/" + fileName, true);
                        // Flushing every line keeps the file complete up to the last message even
                        // though the writer is never closed here.
                        writer.AutoFlush = true;
                    }
                }
            }
            return this.writer;
        }
    }
}
