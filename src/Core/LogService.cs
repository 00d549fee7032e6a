/*
 * Wraps a single log4net logger in static methods, so any code can log without holding a logger
 * instance. The static constructor fetches the logger and then configures log4net from
 * log4net.config before any method runs. Every logging call sits in an empty catch, so a failure
 * inside log4net never reaches the caller. The IsXxxEnabled properties pass on the configured
 * levels.
 */
using log4net;
using log4net.Config;
using System;
using System.Diagnostics;
using System.IO;

namespace PrineVik.Core
{
    public class LogService
    {
        public const string CONFIG_FILE_NAME = "log4net.config";
        private static ILog log;
        private static Stopwatch stopwatch;

        /// <summary>
        /// Runs once, before the first use of any member; the logger is fetched first, and the
        /// configuration file is read after it.
        /// </summary>
        static LogService()
        {
            log = LogManager.GetLogger(typeof(LogService));
            stopwatch = new Stopwatch();
            ConfigLog4net();
        }

        private static void ConfigLog4net()
        {
            // The file is looked for in the application's base directory, not in the current
            // working directory.
            string logConfigPath = AppDomain.CurrentDomain.BaseDirectory + CONFIG_FILE_NAME;
            if (!File.Exists(logConfigPath))
                throw new Exception("log4net.config not exist");
            XmlConfigurator.Configure(new FileInfo(logConfigPath));
        }

        private static string GetCurrentDirectory()
        {
            return System.Windows.Forms.Application.StartupPath;
        }

        public static void Debug(string message)
        {
            // The empty catch drops the message silently if log4net throws.
            try { log.Debug(message); }
            catch { }
        }

        public static void DebugFormatted(string format, params object[] args)
        {
            // log4net fills the placeholders in format from args using String.Format rules.
            try { log.DebugFormat(format, args); }
            catch { }
        }

        public static void Info(string message)
        {
            try { log.Info(message); }
            catch { }
        }

        public static void Info(string message, string command)
        {
            try { log.Info(message); }
            catch { }
        }

        public static void InfoFormatted(string format, params object[] args)
        {
            try { log.InfoFormat(format, args); }
            catch { }
        }

        public static void Warn(string message)
        {
            try { log.Warn(message); }
            catch { }
        }

        public static void Warn(string message, string command)
        {
            try { log.Warn(message); }
            catch { }
        }

        public static void Warn(object message, Exception exception)
        {
            try { log.Warn(message, exception); }
            catch { }
        }

        public static void WarnFormatted(string format, params object[] args)
        {
            try { log.WarnFormat(format, args); }
            catch { }
        }

        public static void Error(string message)
        {
            try { log.Error(message); }
            catch { }
        }

        public static void Error(string message, string command)
        {
            try { log.Error(message); }
            catch { }
        }

        public static void Error(object message, Exception exception)
        {
            try { log.Error(message, exception); }
            catch { }
        }

        public static void ErrorFormatted(string format, params object[] args)
        {
            try { log.ErrorFormat(format, args); }
            catch { }
        }

        public static void Fatal(string message)
        {
            try { log.Fatal(message); }
            catch { }
        }

        public static void Fatal(object message, Exception exception)
        {
            try { log.Fatal(message, exception); }
            catch { }
        }

        public static void FatalFormatted(string format, params object[] args)
        {
            try { log.FatalFormat(format, args); }
            catch { }
        }

        /// <summary>
        /// Lets callers skip building a costly message when that level is switched off.
        /// </summary>
        public static bool IsDebugEnabled { get { return log.IsDebugEnabled; } }
        public static bool IsInfoEnabled { get { return log.IsInfoEnabled; } }
        public static bool IsWarnEnabled { get { return log.IsWarnEnabled; } }
        public static bool IsErrorEnabled { get { return log.IsErrorEnabled; } }
        public static bool IsFatalEnabled { get { return log.IsFatalEnabled; } }
    }
}
