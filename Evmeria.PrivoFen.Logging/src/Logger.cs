/*
 * Writes log messages, gated by a configured verbosity level, to the Windows event log, to a daily
 * text file beside the assembly, or to both. LogLevel reads the "LogLevel" app setting once and
 * caches it in a static string. It then parses that string into LogLevels on every read. Each Log
 * method compares the level with its own threshold or a force flag, then checks the
 * "LogToEventViewer" and "LogToFile" settings independently. File output goes through
 * WriteToLogFile, and the returned bool reflects only the event-log write.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Reflection;
using System.IO;

namespace Evmeria.PrivoFen.Logging
{
    /// <summary>
    /// This is Logging class for recording the different logs stuffs.
    /// </summary>
    public static class Logger
    { 
        /// <summary>
        /// Cached upper-cased setting text; stays null until LogLevel is first read, then is never
        /// re-read from configuration.
        /// </summary>
        private static string mLogLevel;
        /// <summary>
        ///  it gives the state of Log level as 'mLogLevel'
        /// </summary>
        public static LogLevels LogLevel
        {
            get
            {
                if (mLogLevel == null)
                {
                    try
                    {
                        // A missing key makes AppSettings return null, so ToUpper throws and the
                        // catch falls back to INFO.
                        mLogLevel = ConfigurationManager.AppSettings["LogLevel"].ToUpper();
                    }
                    catch
                    {
                        mLogLevel = "INFO";
                    }
                }
                // Enum.Parse matches names case-sensitively, which is why the value was
                // upper-cased: "warning" becomes WARNING, and a numeric string such as "2" also
                // yields WARNING.
                return (LogLevels)Enum.Parse(typeof(LogLevels), mLogLevel);
            }
            
        }
        /// <summary>
        /// This is warning marker for logging purpose
        /// </summary>
        public static bool LogWarning(string source, string message, bool force = false)
        {
            bool success = true;
            // Higher enum values mean more verbose output: with LogLevel INFO (3), 3 >= 2 lets
            // warnings through; with ERROR (1) they are skipped unless force is true.
            if (LogLevel >= LogLevels.WARNING || force)
            {
                // Event-log output is chosen per call from configuration, so the setting can be
                // changed without touching callers.
                if ((ConfigurationManager.AppSettings["LogToEventViewer"].ToUpper()) == "TRUE")
                {
                    try
                    {
                        // An event source must be registered before WriteEntry can use it; here it
                        // is bound to the "Application" log on first use.
                        if (!EventLog.SourceExists(source))
                        {
                            EventLog.CreateEventSource(source, "Application");
                        }

                        EventLog.WriteEntry(source, message, EventLogEntryType.Warning);
                    }
                    catch
                    {
                        // Failure only clears the return value; the file branch below still runs.
                        success = false;
                    }
                }
            }
            // File output is decided separately from the event-log branch, so a file line is
            // written even when the event-log write failed.
            if (LogLevel >= LogLevels.WARNING || force)
            {
                if ((ConfigurationManager.AppSettings["LogToFile"].ToUpper()) == "TRUE")
                {
                    WriteToLogFile("WARNING", source, message);
                }
            }
            // True also when nothing was written because the level filtered the message out.
            return success;
        }
        /// <summary>
        /// This is info marker for logging purpose
        /// </summary>
        public static bool LogInfo(string source, string message, bool force = false)
        {
            bool success = true;
            // INFO (3) passes only when the configured level is INFO or QA, or when forced.
            if (LogLevel >= LogLevels.INFO || force)
            {
                if ((ConfigurationManager.AppSettings["LogToEventViewer"].ToUpper()) == "TRUE")
                {
                    try
                    {
                        if (!EventLog.SourceExists(source))
                        {
                            EventLog.CreateEventSource(source, "Application");
                        }

                        EventLog.WriteEntry(source, message, EventLogEntryType.Information);
                    }
                    catch
                    {
                        success = false;
                    }
                }
            }
            if (LogLevel >= LogLevels.INFO || force)
            {
                if ((ConfigurationManager.AppSettings["LogToFile"].ToUpper()) == "TRUE")
                {
                    WriteToLogFile("INFO", source, message);
                }
            }
            return success;
        }
        /// <summary>
        /// This is Error marker for logging purpose
        /// </summary>
        public static bool LogError(string source, string message, bool force = false)
        {
            bool success = true;
            // ERROR (1) passes for every level except OFF (0), unless forced.
            if (LogLevel >= LogLevels.ERROR || force)
            {
                
                if ((ConfigurationManager.AppSettings["LogToEventViewer"].ToUpper()) == "TRUE")
                {
                    try
                    {
                        if (!EventLog.SourceExists(source))
                        {
                            EventLog.CreateEventSource(source, "Application");
                        }

                        EventLog.WriteEntry(source, message, EventLogEntryType.Error);
                    }
                    catch
                    {
                        success = false;
                    }
                }
            }
            if (LogLevel >= LogLevels.ERROR || force)
            {
                if ((ConfigurationManager.AppSettings["LogToFile"].ToUpper()) == "TRUE")
                {
                    WriteToLogFile("Error", source, message);
                }
            }
            return success;
        }
        /// <summary>
        /// This is QA level of loggging can be called in seperate occasion.
        /// </summary>
        public static bool LogQA(string source, string message, bool force = false)
        {
            bool success = true;
            // QA (4) is the highest value, so only a QA setting or force lets these messages
            // through.
            if (LogLevel >= LogLevels.QA || force)
            {

                if ((ConfigurationManager.AppSettings["LogToEventViewer"].ToUpper()) == "TRUE")
                {
                    try
                    {
                        if (!EventLog.SourceExists(source))
                        {
                            EventLog.CreateEventSource(source, "Application");
                        }

                        EventLog.WriteEntry(source, message, EventLogEntryType.Error);
                    }
                    catch
                    {
                        success = false;
                    }
                }
            }
            if (LogLevel >= LogLevels.QA || force)
            {
                if ((ConfigurationManager.AppSettings["LogToFile"].ToUpper()) == "TRUE")
                {
                    WriteToLogFile("QA", source, message);
                }
            }
            return success;
        }
        /// <summary>
        /// This is a local method for appending log entries to a daily log file.
        /// </summary>
        public static void WriteToLogFile(string loglevel, string source, string message)
        {
            // CodeBase is a file URI to the assembly; GetDirectoryName drops the file name, and
            // UriBuilder exposes the path part of the remaining URI.
            UriBuilder uri = new UriBuilder(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase));
            // Turns escapes such as %20 back into spaces so the path can be used on disk.
            var path = Uri.UnescapeDataString(uri.Path);

            // One file per local calendar day, named by the "yyyyMMdd" pattern followed by the
            // fixed suffix, so calls after midnight start a new file.
            var filename = string.Concat(DateTime.Now.ToString("yyyyMMdd"), "_Leto_Log_File.txt");
            // Logs go into a LOGS subfolder, created on demand below.
            string strFileDir = Path.Combine(path, "LOGS");
            if (!Directory.Exists(strFileDir))
            {
                Directory.CreateDirectory(strFileDir);
            }
            strFileDir = Path.Combine(strFileDir, filename);

            // Each call appends one CRLF-terminated line: a timestamp in the current culture's
            // default format, then level, source and message separated by dashes. AppendAllText
            // creates the file if it does not exist.
            File.AppendAllText(strFileDir, DateTime.Now + " - " + loglevel + " - " + source.ToString() + " \t - " + message.ToString() + " \r\n");
        }
    }
   
    /// <summary>
    /// This is different types of log levels defined in enum. Usage can be restricted through configuration file.
    /// </summary>
    public enum LogLevels
    {         
        /// <summary>
        /// The numeric values set the order that every Log method relies on with &gt;=, so
        /// reordering or renumbering members changes which messages pass.
        /// </summary>
        [System.ComponentModel.Description("38cca6bea010af8adaf4be7d270456fa9adef8c0252db91f2767c607d077319b")]
        OFF = 0,

        [System.ComponentModel.Description("d98ee0e5f9399db9381014c9f890f896d3fcb272c2a7a521d0a13aa23085a284")]
        ERROR = 1,

        [System.ComponentModel.Description("86f56fe8221f029db2c9755cc998669a7d873c32bfa83bc9431bafe0bb814400")]
        WARNING = 2,

        [System.ComponentModel.Description("cda14d0b2d954643c80cf0a1ee7ea1896bbe27cffc52c0c554eadc5432984d8b")]
        INFO = 3,

        [System.ComponentModel.Description("c75cb66ae28d8ebc6eded002c28a8ba0d06d3a78c6b5cbf9b2ade051f0775ac4")]
        QA = 4
    };
}
