/*
 * Wraps a KLPClient and, when constructed, registers a Unity console logger and a Unity file
 * logger with it; the finalizer unregisters them. InitOptUnity is the entry point: under a static
 * lock it builds an instance, stores it in the shared static field and returns it. Logger setup
 * reports failure as false instead of throwing.
 */
using System;

using UnityEngine;

namespace KLP
{
    //Implement Singleton
    // use IOptUnity optUnity = OptUnity.InitOptUnity(klp);
    public class OptUnity : IOptUnity
    {
        private static object OptLock = new object();
        private static volatile OptUnity sInstance;
        private KLPClient client;

        private UnityConsoleLogger consoleLogger = null;
        private UnityFileLogger fileLogger = null;

        private OptUnity(IKLPClient klpClient)
        {
            // Null, or any IKLPClient that is not a KLPClient, makes the cast yield null and
            // raises ArgumentException.
            KLPClient klpClientInstance = klpClient as KLPClient;
            if(klpClientInstance == null)
            {
                throw new ArgumentException("not valid KLPClient", "klpClient");   
            }
            this.client = klpClientInstance;
            InitLibrary();
        }

        // Destructor
        ~OptUnity()
        {
            DeInitLibrary();
        }

        public static IOptUnity InitOptUnity(IKLPClient klpClient)
        {
            lock(OptLock)
            {
                // Each call constructs and stores a new instance, replacing any earlier one held
                // in sInstance.
                sInstance = new OptUnity(klpClient);
            }
            return sInstance;
        }

        /// <summary>
        /// Initialize the Library
        /// </summary>
        public bool InitLibrary()
        {
            // Initialize logger
            if(!InitLogger())
            {
                return false;
            }

            return true;
        }

        private bool DeInitLibrary()
        {
            // Deinitialize logger
            if (!DeInitLogger())
            {
                return false;
            }

            return true;
        }
        /// Initialize logger 
        private bool InitLogger()
        {
            try
            {
                // check client
                if (client == null)
                {
                    // Returning here means no logger has been created yet.
                    return false;
                }

                // Init ConsoleLogger
                consoleLogger = new UnityConsoleLogger();
                // Register the logger to klpClient as AppLogLevel
                if (!client.RegisterLogger(consoleLogger))
                {
                    // If the console logger fails to register, the file logger is never created or
                    // registered.
                    return false;
                }

                // Init FileLogger
                fileLogger = new UnityFileLogger();
                // Register the logger to klpClient as AppLogLevel
                if (!client.RegisterLogger(fileLogger))
                {
                    return false;
                }
                

                return true;
            }
            catch(Exception)
            {
                // Exceptions, such as the file logger's constructor failing to prepare its
                // directory, become false, and a console logger registered earlier stays
                // registered.
                return false;
            }
        }

        private bool DeInitLogger()
        {
            if (client == null)
            {
                return false;
            }
            // Because && short-circuits, if unregistering the console logger fails, the file
            // logger is not unregistered.
            return client.UnRegisterLogger(consoleLogger) && client.UnRegisterLogger(fileLogger);
        }

        
    }
}
