/*
 * Static log4net front end with five named loggers: "Info", "Warning", "Debug", "Error" and
 * "RunInfo". Each logger is fetched from LogManager on first use and cached in its own static
 * field. Every logger has three overloads, taking an exception, a message, or a message plus an
 * exception. Whether anything is written, and where it goes, depends on the log4net configuration
 * for each logger name.
 */
using System;
using log4net;

namespace IXVEVAN.Helpers
{
    /// <summary>
    /// Log4Net日志帮助类
    /// </summary>
    public class Log4NetHelper
    {
        #region Info消息
        /// <summary>
        /// Info日志对象
        /// </summary>
        private static ILog _infoLog;

        /// <summary>
        /// Info消息日志记录器
        /// </summary>
        private static ILog InfoLogger
        {
            get
            {
                // The null check is not locked. Two threads on their first call may each fetch the
                // logger, and the later assignment is the one kept.
                if (_infoLog == null)
                    _infoLog = LogManager.GetLogger("Info");
                return _infoLog;
            }
        }

        /// <summary>
        /// 输出Info消息到日志系统
        /// </summary>
        public static void Info(Exception ex)
        {
            // The exception is passed as log4net's message object, not its exception argument. It
            // is therefore rendered as the message text, not in the exception slot of the layout.
            InfoLogger.Info(ex);
        }

        /// <summary>
        /// 输出Info消息到日志系统
        /// </summary>
        public static void Info(string msg)
        {
            InfoLogger.Info(msg);
        }

        /// <summary>
        /// 输出Info消息到日志系统
        /// </summary>
        public static void Info(string msg, Exception ex)
        {
            // Here the exception goes in log4net's exception argument, and msg is the message
            // text.
            InfoLogger.Info(msg, ex);
        }
        #endregion

        #region Warning消息
        /// <summary>
        /// Warning消息
        /// </summary>
        private static ILog _warningLog;

        /// <summary>
        /// Warning消息日志记录器
        /// </summary>
        private static ILog WarningLogger
        {
            get
            {
                if (_warningLog == null)
                    _warningLog = LogManager.GetLogger("Warning");
                return _warningLog;
            }
        }

        /// <summary>
        /// 输出Warning消息到日志系统
        /// </summary>
        public static void Warning(Exception ex)
        {
            // Warning maps to log4net's Warn level.
            WarningLogger.Warn(ex);
        }

        /// <summary>
        /// 输出Warning消息到日志系统
        /// </summary>
        public static void Warning(string msg)
        {
            WarningLogger.Warn(msg);
        }

        /// <summary>
        /// 输出Warning消息到日志系统
        /// </summary>
        public static void Warning(string msg, Exception ex)
        {
            WarningLogger.Warn(msg, ex);
        }
        #endregion

        #region Debug消息
        /// <summary>
        /// Debug消息
        /// </summary>
        private static ILog _debugLog;

        /// <summary>
        /// Debug消息日志记录器
        /// </summary>
        private static ILog DebugLogger
        {
            get
            {
                if (_debugLog == null)
                    _debugLog = LogManager.GetLogger("Debug");
                return _debugLog;
            }
        }

        /// <summary>
        /// 输出Debug消息到日志系统
        /// </summary>
        public static void Debug(Exception ex)
        {
            // Debug output is often filtered out by level in the configuration, so these calls may
            // write nothing.
            DebugLogger.Debug(ex);
        }

        /// <summary>
        /// 输出Debug消息到日志系统
        /// </summary>
        public static void Debug(string msg)
        {
            DebugLogger.Debug(msg);
        }

        /// <summary>
        /// 输出Debug消息到日志系统
        /// </summary>
        public static void Debug(string msg, Exception ex)
        {
            DebugLogger.Debug(msg, ex);
        }
        #endregion

        #region Error消息
        /// <summary>
        /// Error消息
        /// </summary>
        private static ILog _errorLog;

        /// <summary>
        /// Error消息日志记录器
        /// </summary>
        private static ILog ErrorLogger
        {
            get
            {
                if (_errorLog == null)
                    _errorLog = LogManager.GetLogger("Error");
                return _errorLog;
            }
        }

        /// <summary>
        /// 输出Error消息到日志系统
        /// </summary>
        public static void Error(Exception ex)
        {
            // Like the other single-exception overloads, the exception becomes the message object.
            ErrorLogger.Error(ex);
        }

        /// <summary>
        /// 输出Error消息到日志系统
        /// </summary>
        public static void Error(string msg)
        {
            ErrorLogger.Error(msg);
        }

        /// <summary>
        /// 输出Error消息到日志系统
        /// </summary>
        public static void Error(string msg, Exception ex)
        {
            ErrorLogger.Error(msg, ex);
        }
        #endregion

        #region RunInfo消息
        /// <summary>
        /// RunInfo日志对象
        /// </summary>
        private static ILog _runinfoLog;

        /// <summary>
        /// RunInfo消息日志记录器
        /// </summary>
        private static ILog RunInfoLogger
        {
            get
            {
                if (_runinfoLog == null)
                    _runinfoLog = LogManager.GetLogger("RunInfo");
                return _runinfoLog;
            }
        }

        /// <summary>
        /// 输出RunInfo消息到日志系统
        /// </summary>
        public static void RunInfo(Exception ex)
        {
            // Same log level as Info(Exception); only the logger name differs.
            RunInfoLogger.Info(ex);
        }

        /// <summary>
        /// 输出RunInfo消息到日志系统
        /// </summary>
        public static void RunInfo(string msg)
        {
            RunInfoLogger.Info(msg);
        }

        /// <summary>
        /// 输出RunInfo消息到日志系统
        /// </summary>
        public static void RunInfo(string msg, Exception ex)
        {
            RunInfoLogger.Info(msg, ex);
        }
        #endregion
    }
}
