using System;

namespace Siemens.Common.Trace
{
    /// <summary>
    /// Simple trace/log utility.
    /// This class provides some of the functionality of "LoggerImpl" in certain cases (=Log, LogError, 
    /// LogErrorUnhandledException and LogFn). In cases like audit logging it may not bee appropriate 
    /// (because this class uses a different logging format etc.), therefor those should use the 
    /// TraceConcept directly.
    /// </summary>
    public static class Logger
    {
        #region Public Write-Methods providing trace-concept support

        /// <summary>
        /// Record a general information for main logging level
        /// using trace concept.
        /// </summary>
        /// <param name="text">text</param>
        /// <param name="args">OPT: parameters
        /// NOTE: args is only added in case we are dealing with a simple string to preserve the performance
        /// of the simple case</param>
        public static void Log(string text, params object[] args)
        {
            LoggerImpl.LOG(null, text, args);
        }

        /// <summary>
        /// Record an error for informal error logging level
        /// using trace concept.
        /// Allows to write an error message to the logfile/trace in
        /// case trace is switched ON. In case trace is OFF, the data is
        /// lost.
        /// </summary>
        /// <param name="text">error message</param>
        /// <param name="args">OPT: parameters
        /// NOTE: args is only added in case we are dealing with a simple string to preserve the performance
        /// of the simple case</param>
        public static void LogError(string text, params object[] args)
        {
            LoggerImpl.LOGError(null, text, args);
        }

        /// <summary>
        /// Record an Exception during Exception Handling
        /// for informal error logging level using trace concept.
        /// 
        /// Allows to write an error related to unhandled exceptions message to the logfile/trace in
        /// case trace is switched ON. In case trace is OFF, the data is lost.
        /// </summary>
        /// <param name="text">error message</param>
        /// <param name="args">OPT: parameters
        /// NOTE: args is only added in case we are dealing with a simple string to preserve the performance
        /// of the simple case</param>
        public static void LogErrorUnhandledException(string text, params object[] args)
        {
            LoggerImpl.LOGErrorUnhandledException(null, text, args);
        }

        /// <summary>
        /// Record a function call using trace concept.
        /// This is a general entry used by ALL subsequent modules.
        /// </summary>
        /// <param name="text">text</param>
        /// <param name="args">OPT: parameters
        /// NOTE: args is only added in case we are dealing with a simple string to preserve the performance
        /// of the simple case</param>
        public static void LogFn(string text, params object[] args)
        {
            LoggerImpl.LOGFn(null, text, args);
        }

        #endregion

        #region Item, category and level names of the LOG-style calls

        public enum I
        {
            I_General      = LoggerImpl.I.D,
            I_EpaApiPlugIn = LoggerImpl.I.I4
        }

        public enum C
        {
            c_e_Error = LoggerImpl.C.Comset
        }

        public enum L
        {
            L_Raw         = LoggerImpl.L.d,
            L_Info        = LoggerImpl.L.B,
            L_usermessage = LoggerImpl.L.D,
            L_Error       = LoggerImpl.L.E,
            L_Logsystem   = LoggerImpl.L.ME
        }

        public static void LOG2(I additionalIdentation, C category, L level, string text, params object[] args)
        {
            LoggerImpl.LOG2((LoggerImpl.I)additionalIdentation, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LOG3(I additionalIdentation, C category, L level, string text, params object[] args)
        {
            LoggerImpl.LOG3((LoggerImpl.I)additionalIdentation, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LOG3Fb(I additionalIdentation, C category, L level, string text, params object[] args)
        {
            LoggerImpl.LOG3Fb((LoggerImpl.I)additionalIdentation, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LOG3Fe(I additionalIdentation, C category, L level, string text, params object[] args)
        {
            LoggerImpl.LOG3Fe((LoggerImpl.I)additionalIdentation, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LOG3Fx(I additionalIdentation, C category, L level, string text, params object[] args)
        {
            LoggerImpl.LOG3Fx((LoggerImpl.I)additionalIdentation, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void Log(LogLevels level, LogCategories category, LogItems item, string text, params object[] args)
        {
            LoggerImpl.LOG((LoggerImpl.I)item, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LogFb(LogLevels level, LogCategories category, LogItems item, string text, params object[] args)
        {
            LoggerImpl.LOGFb((LoggerImpl.I)item, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        public static void LogFe(LogLevels level, LogCategories category, LogItems item, string text, params object[] args)
        {
            LoggerImpl.LOGFe((LoggerImpl.I)item, (LoggerImpl.C)category, (LoggerImpl.L)level, text, args);
        }

        #endregion
    }
}
