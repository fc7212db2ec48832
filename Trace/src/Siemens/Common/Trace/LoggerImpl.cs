using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;


namespace Siemens.Common.Trace
{
    public static class LoggerImpl
    {
        #region Thread local implementation

        /// <summary>
        /// when set: 10MB
        /// </summary>
        private const int _maxFileSize = 10 * 1024 * 1024; // 10 MB

        /// <summary>
        /// timer cycle in ms: 5s
        /// </summary>
        private const int timerCycleTimeMs = 5000;

        #endregion


        #region Trace Concept
        #region Depth & Identation enums

        private const string IDENT1 = "    ";
        private const string IDENT2 = "        ";
        private const string IDENT3 = "            ";

        private const string IDENT1Fb = "";
        private const string IDENT1Fe = "";
        private const string IDENT1Fx = "";
        private const string IDENT2Fb = "    ";
        private const string IDENT2Fe = "    ";
        private const string IDENT2Fx = "    ";
        private const string IDENT3Fb = "        ";
        private const string IDENT3Fe = "        ";
        private const string IDENT3Fx = "        ";

        private const string IDENTFbSign  = ">>> ";
        private const string IDENTFeSign  = "<<< ";
        private const string IDENTFxSign  = "< > ";
        private const string IDENT2FbSign = ">>  ";
        private const string IDENT2FeSign = "<<  ";
        private const string IDENT2FxSign = "<>  ";
        private const string IDENT3FbSign = ">   ";
        private const string IDENT3FeSign = "<   ";
        private const string IDENT3FxSign = "<>  ";


        private const string AddIdent1  = " ";
        private const string AddIdent2  = "  ";
        private const string AddIdent3  = "   ";
        private const string AddIdent4  = "    ";
        private const string AddIdent5  = "     ";
        private const string AddIdent6  = "      ";
        private const string AddIdent7  = "       ";
        private const string AddIdent8  = "        ";
        private const string AddIdent9  = "         ";
        private const string AddIdent10 = "          ";

        // trace level bits
        private const uint LEV_MAIN        = 1u;
        private const uint LEV_BASE        = 2u;
        private const uint LEV_DETAIL      = 4u;
        private const uint LEV_ERROR       = 8u;
        private const uint LEV_BASE_DATA   = 16u;
        private const uint LEV_DETAIL_DATA = 32u;


        /// <summary>
        /// Identation is the amount of the additional identation requested for
        /// this trace log entry, which is very valueable for structured logging.
        /// Usage-Rule: define identation so that the next trace line contains this predefined
        /// identation.
        /// </summary>
        public enum I
        {
            D       = 0,
            I1      = 1,
            I2      = 2,
            I3      = 3,
            I4      = 4,
            I5      = 5,
            I6      = 6,
            I7      = 7,
            I8      = 8,
            I9      = 9,
            I10     = 10 
            ,
            Error        = D,
            FctEnterExit = D,
            FctParameter = D,
            FctVerbose   = D,
            LD           = D,
            PgApiTrace   = D,
            _MESSAGE     = D,
            _VERBOSE     = D,
            All          = D
        };

        /// <summary>
        /// identifies the different categories. To be used with LOG(Category, TraceLevel,...) style calls
        /// </summary>
        public enum C
        {
            Comset      = 0,       //< Comset
            Plugin      = 1,       //< Core::Plugin
            Cfgman      = 2,       //< Core::CfgMan
            Prpman      = 3,       //< Core::PrpMan
            Regman      = 4,       //< Core::RegMan
            Statman     = 5,       //< Core::Statman
            Bobj        = 6,       //< BO Handling
            BoLcc       = 7,       //< BO Lcc Handling
            LccS7       = 8,       //< Lcc S7
            LccS7Opt    = 9,       //< LccS7Opt
            CpInf       = 10,      //< CPInfo
            PlgIn       = 11,      //< PlugInMatrix
            D           = 0
            ,
            Client      = 0,
            context     = 0,
            TRACE       = 0,
            _PUBLIC     = 0,
            Other       = 0
        };

        /// <summary>
        /// identifies the different trace levels to be used with the LOG(, TraceLevel,...) style calls
        /// </summary>
        public enum L
        {
            /// <summary>
            /// main
            /// </summary>
            M = (int)LEV_MAIN,

            /// <summary>
            /// base
            /// </summary>
            B = (int)LEV_BASE,

            D   = (int)LEV_DETAIL,
            E   = (int)LEV_ERROR,
            b   = (int)LEV_BASE_DATA,
            d   = (int)LEV_DETAIL_DATA,

            MB  = (int)(LEV_MAIN | LEV_BASE),
            ME  = (int)(LEV_MAIN | LEV_ERROR),
            EX  = (int)(LEV_DETAIL | LEV_ERROR),
            H4  = (int)LEV_DETAIL,

            MBD  = (int)(LEV_MAIN | LEV_BASE | LEV_DETAIL),
            MBE  = (int)(LEV_MAIN | LEV_BASE | LEV_ERROR),
            MBDE = (int)(LEV_MAIN | LEV_BASE | LEV_DETAIL | LEV_ERROR),
            MD = (int)(LEV_MAIN | LEV_DETAIL),
            MDE = (int)(LEV_MAIN | LEV_DETAIL | LEV_ERROR),
            BD  = (int)(LEV_BASE | LEV_DETAIL),
            BE  = (int)(LEV_BASE | LEV_ERROR),
            BDE = (int)(LEV_BASE | LEV_DETAIL | LEV_ERROR),
            DE  = (int)(LEV_DETAIL | LEV_ERROR),

            Mb   = (int)(LEV_MAIN | LEV_BASE_DATA),
            Mbd  = (int)(LEV_MAIN | LEV_BASE_DATA | LEV_DETAIL_DATA),
            Mbde = (int)(LEV_MAIN | LEV_BASE_DATA | LEV_DETAIL_DATA | LEV_ERROR),
            Md   = (int)(LEV_MAIN | LEV_DETAIL_DATA),
            MdE  = (int)(LEV_MAIN | LEV_DETAIL_DATA | LEV_ERROR),
            bd   = (int)(LEV_BASE_DATA | LEV_DETAIL_DATA),
            bE   = (int)(LEV_BASE_DATA | LEV_ERROR),
            bdE  = (int)(LEV_BASE_DATA | LEV_DETAIL_DATA | LEV_ERROR),
            dE   = (int)(LEV_DETAIL_DATA | LEV_ERROR)       
            ,

            important          = M,
            Lib1               = M,
            LibFlw7            = B,
            debug              = D,
            LEVEL_4            = D,
            _IF_INPUT          = b,
            _IF_OUTPUT         = d,
            ERROR              = E,
            _ERROR             = E,
            _WARNING           = E,
            criticalError      = ME,
            criticalErrorDebug = MDE
        };

        #endregion
        

        #region Static Fields

        // dictionary with components and their corresponding depth
        private static Dictionary<string, TraceDepth> _traceDepthMap = new Dictionary<string, TraceDepth>();

        // log file name
        private static string _logFile;

        // log file stream writer
        private static StreamWriter _streamWriter;

        // log file stream
        private static FileStream _fileStream;

        /// <summary>
        /// decides, if new Trace Concept shall be used.
        /// </summary>
        public static bool bUseTraceConcept = true;

        /// <summary>
        /// Thread synching object for new trace concept
        /// </summary>
        private static readonly object _newTrc = new object();

        /// <summary>
        /// Thread synching object for file trace
        /// </summary>
        private static readonly object _logSync = new object();


        //
        // used for trace concept trace level control
        private static uint currentTraceLevelofTC = 0;

        /// <summary>
        /// Trace Concept handle
        /// </summary>
        static TraceConcept traceConcept = null;

        static DelegateTraceOnOffNotifier traceOnOffNotifier = new DelegateTraceOnOffNotifier(TraceOnOffNotifierCbf);
        
        #endregion


        #region Static Constructor

        static LoggerImpl()
        {
            LogFile = string.Empty;

            Directory.GetCurrentDirectory();

            #region check for new Trace Concept

            if (bUseTraceConcept)
            {
                // get handle
                if (InitTraceConcept() == false)
                {
                    bUseTraceConcept = false;
                    LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*TraceConcept could not be initialized");
                }
                else
                {
                    // get intital trace level; regular check is done in timer
                    bool isValid = true;
                    currentTraceLevelofTC = traceConcept.GetActualTraceLevel(out isValid);
                    if (isValid == false)
                    {
                        currentTraceLevelofTC = 0;
                    }

                    LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "--- TraceConcept: current Trace Level (startup) = {0}", currentTraceLevelofTC);
                    

                    // register for notifications on trace on/off event
                    traceConcept.GetNotifedOfTraceOnOff(traceOnOffNotifier);
                }
            }                

            #endregion
        }

        #endregion


        #region Public API

        /// <summary>
        /// Set/Get trace log filename
        /// </summary>
        public static string LogFile
        {
            get
            {
                return _logFile;
            }
            set
            {
                lock (_logSync)
                if (_logFile != value)
                {
                    _logFile = value;
                    if (_streamWriter != null)
                    {
                        _streamWriter.Dispose();
                    }
                    if (_fileStream != null)
                    {
                        _fileStream.Dispose();
                    }
                    _streamWriter = null;
                    _fileStream = null;
                    if (string.IsNullOrEmpty(_logFile)) return;

                    try
                    {
                        string dir = Path.GetDirectoryName(_logFile);
                        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                            Directory.CreateDirectory(dir);

                        if (File.Exists(_logFile)) {
                            if (new FileInfo(_logFile).Length > _maxFileSize)
                                File.Delete(_logFile);
                        }
                        _fileStream = File.Open(_logFile, FileMode.Append, FileAccess.Write, FileShare.Read);
                        _streamWriter = new StreamWriter(_fileStream);
                        _streamWriter.AutoFlush = true;
                    }
                    catch (Exception)
                    {
                        // ignore
                    }
                }
            }
        }

        #endregion
        
        
        #region Private methods

        /// <summary>
        /// write a trace message to file if available
        /// </summary>
        /// <param name="text">message</param>
        /// <param name="args">OPT: format specifiers</param>
        private static void Trace(string text, params object[] args)
        {
            if (_streamWriter != null)
            {
                if (_streamWriter.BaseStream != null && _streamWriter.BaseStream.Length > _maxFileSize)
                {
                    string f = _logFile;
                    LogFile = null;
                    LogFile = f;
                    if (_streamWriter == null)
                        return;
                }
                if ((args != null) && (args.Length > 0))
                    text = String.Format(text, args);
                _streamWriter.WriteLine(DateTime.Now.ToString("[HH:mm:ss:fff] ") + text);               // \n

                // flush buffer every call
                _streamWriter.Flush();
            }
        }


        /// <summary>
        /// retrieve information about the calling functions, eg.:
        /// Namespace.Class.Method[threadID]
        /// </summary>
        /// <returns>calling function name</returns>
        private static string GetLogFunctionName()
        {
            try
            {
                StackTrace stackTrace = new StackTrace();
                if (stackTrace.FrameCount < 3)
                    return string.Empty;
                StackFrame frame = stackTrace.GetFrame(2);
                return String.Format("{0}:{1}[{2}]", frame.GetMethod().DeclaringType.FullName,
                                                       frame.GetMethod().Name,
                                                       System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
            catch
            {
                return String.Empty;
            }
        }
        #endregion


        #region Public Write-Methods for file trace

        /// <summary>
        /// Record a general information for the given component
        /// </summary>
        /// <param name="component">component; null means default component</param>
        /// <param name="text">text</param>
        /// <param name="args">OPT: format specifiers</param>
        public static void Log(string component, string text, params object[] args)
        {
            if (ThisShouldNotBeLogged(component, TraceDepth.Information))
                return;

            if (component != null)
                text = "INF:[" + component + "] " + text;
            else
                text = "INF: " + text;
            LogInternal(text, args);
        }

        /// <summary>
        /// Record an error for the given component
        /// </summary>
        /// <param name="component">component; null means default component</param>
        /// <param name="text">error message</param>
        /// <param name="args">OPT: format specifiers</param>
        public static void LogError(string component, string text, params object[] args)
        {
            if (ThisShouldNotBeLogged(component, TraceDepth.Error))
                return;

            if (component != null)
                text = "ERR:[" + component + "] " + text;
            else
                text = "ERR: " + text;
            LogInternal(text, args);
        }

        /// <summary>
        /// Record an error related to an unhandled exception; always written
        /// </summary>
        /// <param name="component">component; null means default component</param>
        /// <param name="text">error message</param>
        /// <param name="args">OPT: format specifiers</param>
        public static void LogErrorUnhandledException(string component, string text, params object[] args)
        {
            if (component != null)
                text = "ERR:[" + component + "] " + text;
            else
                text = "ERR: " + text;
            LogInternal(text, args);
        }

        /// <summary>
        /// Record a function call including the name of the calling function
        /// </summary>
        /// <param name="component">component; null means default component</param>
        /// <param name="text">text</param>
        /// <param name="args">OPT: format specifiers</param>
        public static void LogFn(string component, string text, params object[] args)
        {
            if (ThisShouldNotBeLogged(component, TraceDepth.Information))
                return;

            lock (_logSync)
            {
                if (component != null)
                    text = "[" + component + "] " + text;
                LogInternal(GetLogFunctionName() + " " + text, args);
            }
        }

        /// <summary>
        /// writes to the debug trace and either to trace concept or to the log file
        /// </summary>
        /// <param name="text">message</param>
        /// <param name="args">OPT: format specifiers</param>
        private static void LogInternal(string text, params object[] args)
        {
            lock (_logSync)
            {
                System.Diagnostics.Trace.WriteLine((args != null && args.Length > 0) ? String.Format(text, args) : text);
                if (bUseTraceConcept)
                    LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.MBDE, text, args);
                else
                    Trace(text, args);
            }
        }

        #endregion


        #region Public Methods & LogFilter

        /// <summary>
        /// maps components to stream depth
        /// </summary>
        public static Dictionary<string, TraceDepth> TraceDepthMap { get { return _traceDepthMap; } }

        /// <summary>
        /// checks tracing dictionary and skip, it it is zero
        /// </summary>
        /// <param name="component"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        private static bool ThisShouldNotBeLogged(string component, TraceDepth depth)
        {
            if (_streamWriter == null)
                return true;
            if (component == null)
                component = "comset";

            TraceDepth foundDepth;
            if (TraceDepthMap.TryGetValue(component, out foundDepth) && foundDepth >= depth)
                return false;
            else
                return true;
        }
        #endregion






        #region Emulation of 1) ComsetTrace::CTL and 2) new LOG-style trace calls


        /// <summary>
        /// emulates old LOG-style trace calls
        /// </summary>
        /// <param name="component"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        public static void LOG(string component, string text, params object [] args)
        {
            if (text.StartsWith("ENTER:") == true)
            {
                string TextOrg = text.Remove(0, 6);
                LOGFb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, TextOrg, args);
            }
            else if (text.StartsWith("EXIT:") == true)
            {
                string TextOrg = text.Remove(0, 5);
                LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, TextOrg, args);
            }
            else
            {
                LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, text, args);
            }
        }


        /// <summary>
        /// emulates old LogError calls
        /// </summary>
        /// <param name="component"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        public static void LOGError(string component, string text, params object[] args)
        {
            //// write into new, hopefully already started trace_concept output file
            LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, text, args);
        }

        /// <summary>
        /// emulates old LogError calls
        /// </summary>
        /// <param name="component"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        public static void LOGErrorUnhandledException(string component, string text, params object[] args)
        {
            //// write into new, hopefully already started trace_concept output file
            LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, text, args);
        }

        /// <summary>
        /// Record a function call for main logging level using trace concept.
        /// </summary>
        /// <param name="component">description</param>
        /// <param name="text">text</param>
        /// <param name="args">OPT format specifiers</param>
        public static void LOGFn(string component, string text, params object[] args)
        {
            if (text.StartsWith("ENTER:") == true)
            {
                string TextOrg = text.Remove(0, 6);
                LOGFb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, TextOrg, args);
            }
            else if (text.StartsWith("EXIT:") == true)
            {
                string TextOrg = text.Remove(0, 5);
                LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, TextOrg, args);
            }
            else
            {
                LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, text, args);
            }
        }

        #endregion








        #region Public Methods with specific trace-concept support

        /// <summary>
        /// Record a template using trace concept.
        ///
        /// All following LOG? functions are used in the same manner;
        /// their descriptions are kept short and only contain the important
        /// usage hints/restrictions.
        ///
        /// NOTE: please follow the necessary updates for the Static members
        /// 
        /// Checkout "Comset-Logging V1.xls" for the specification/usage.
        /// </summary>
        /// <param name="additionalIdentation">identation enum I (unusual modifications to default identation)</param>
        /// <param name="text">text</param>
        /// <param name="args">OPT format specifiers</param>
        public static void LOG(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT1 + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }

        /// <summary>
        /// Convenience methods (similar to above) to avoid cut&amp;paste errors.
        /// (otherwise 75 variations ...)
        /// </summary>
        public static void LOG2(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT2 + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOG3(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT3 + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOGFb(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENTFbSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOGFe(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENTFeSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
            LOGInternal(additionalIdentation, category, level, ""); // for more readability - empty line
        }
        public static void LOGFx(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENTFxSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
            LOGInternal(additionalIdentation, category, level, ""); // for more readability - empty line
        }

        public static void LOG2Fb(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT2Fb + IDENT2FbSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOG2Fe(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT2Fe + IDENT2FeSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
            LOGInternal(additionalIdentation, category, level, ""); // for more readability - empty line
        }
        public static void LOG2Fx(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT2Fx + IDENT2FxSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
            LOGInternal(additionalIdentation, category, level, ""); // for more readability - empty line
        }

        public static void LOG3Fb(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT3Fb + IDENT3FbSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOG3Fe(LoggerImpl.I additionalIdentation,LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT3Fe + IDENT3FeSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        public static void LOG3Fx(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {
            // bail out early
            if ((currentTraceLevelofTC & Convert.ToUInt32(level)) == 0)
            {
                return;
            }

            string idText = IDENT3Fx + IDENT3FxSign + GetCategory(category) + text;
            LOGInternal(additionalIdentation, category, level, idText, args);
        }
        #endregion




        /// <summary>
        /// closes trace concept - needed at ComSet end
        /// </summary>
        public static void CloseTraceConcept()
        {
            if (traceConcept != null)
            {
                traceConcept.ReleaseTraceConcept();
            }
        }



        #region Internal API

        /// <summary>
        /// delegated trace - it implements the support for additional identation
        /// </summary>
        /// <param name="additionalIdentation">identation</param>
        /// <param name="level"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        private static void LOGInternal(LoggerImpl.I additionalIdentation, LoggerImpl.C category, LoggerImpl.L level, string text, params object[] args)
        {            
            // support additional identation
            string addIdent = "";
            if (additionalIdentation != LoggerImpl.I.D) // 0
            {
                switch (additionalIdentation)
                {
                    // LEV_1
                    case LoggerImpl.I.I1:
                        addIdent = AddIdent1;
                        break;
                    // LEV_2
                    case LoggerImpl.I.I2:
                        addIdent = AddIdent2;
                        break;
                    // LEV_3
                    case LoggerImpl.I.I3:
                        addIdent = AddIdent3;
                        break;
                    case LoggerImpl.I.I4:
                        addIdent = AddIdent4;
                        break;
                    case LoggerImpl.I.I5:
                        addIdent = AddIdent5;
                        break;
                    case LoggerImpl.I.I6:
                        addIdent = AddIdent6;
                        break;
                    case LoggerImpl.I.I7:
                        addIdent = AddIdent7;
                        break;
                    case LoggerImpl.I.I8:
                        addIdent = AddIdent8;
                        break;
                    case LoggerImpl.I.I9:
                        addIdent = AddIdent9;
                        break;
                    case LoggerImpl.I.I10:
                        addIdent = AddIdent10;
                        break;
                }
            }
            text = addIdent + text;

            // trace
            lock (_newTrc)
            {                
                if (bUseTraceConcept)
                {
                    traceConcept.Trace(Convert.ToUInt32(level), text, args);
                }
                else
                {
                    Log("comset", text, args);
                }
            }
        }


        private static string GetCategory(LoggerImpl.C category)
        {
            string cat = "";

            // default to default category
            switch (category)
            {
                case LoggerImpl.C.Comset:
                    cat = "CS.";               
                    break;

                // Core
                case LoggerImpl.C.Plugin:
                    cat = "CS.Core.Plugin.";               
                    break;
                case LoggerImpl.C.Cfgman:
                    cat = "CS.Core.CfgMan.";               
                    break;
                case LoggerImpl.C.Prpman:
                    cat = "CS.Core.PropMan.";               
                    break;
                case LoggerImpl.C.Regman:
                    cat = "CS.Core.RegMan.";               
                    break;
                case LoggerImpl.C.Statman:
                    cat = "CS.Core.StatMan.";               
                    break;
                case LoggerImpl.C.PlgIn:
                    cat = "CS.Core.PlugInMatrix.";
                    break;

                // processes
                case LoggerImpl.C.Bobj:
                    cat = "CS.BO.";                   
                    break;
                case LoggerImpl.C.BoLcc:
                    cat = "CS.BOLcc.";                   
                    break;
                case LoggerImpl.C.LccS7:
                    cat = "CS.ComlS7.";                   
                    break;
                case LoggerImpl.C.LccS7Opt:
                    cat = "CS.ComlS7Opt.";                   
                    break;
                case LoggerImpl.C.CpInf:
                    cat = "CS.CPInfo.";                   
                    break;

            }

            return cat;
        }

        #endregion



        #region trace_concept handler

        private static bool InitTraceConcept()
        {
            // get handle
            traceConcept = new TraceConcept();

            // only for local shortcut
            TraceConcept.TC_ModuleInfo          moduleInfo;
            TraceConcept.TC_TraceLevel[]        traceLevelArr;
            TraceConcept.TC_StartupTraceLevel   spuTraceInfo;

            //--
            spuTraceInfo = new TraceConcept.TC_StartupTraceLevel();
            moduleInfo = new TraceConcept.TC_ModuleInfo();

            // get name for notifications, usually the module name
            string[] cmdLineArgs = Environment.GetCommandLineArgs();
            string exeName = cmdLineArgs[0];

            // set appropriate traceoptions bits
            // NOTE: check bitmask alternatively
            moduleInfo.moduleName = Path.GetFileName(exeName);
            moduleInfo.modulePath = Path.GetDirectoryName(exeName);
            
            //+c New Name
            moduleInfo.moduleVerboseName        = "Communication Settings";
            //-c

            moduleInfo.moduleServiceName        = "";
            moduleInfo.moduleType               = 0u;
            moduleInfo.securitySettings         = 6u;

            // trace levels
            traceLevelArr = new TraceConcept.TC_TraceLevel[6];

            traceLevelArr[0].traceLevel             = LEV_MAIN;
            traceLevelArr[0].traceLevelName         = "Main functions";
            traceLevelArr[0].traceLevelDescription  = "tracing main functions";

            traceLevelArr[1].traceLevel             = LEV_BASE;
            traceLevelArr[1].traceLevelName         = "Base functions";
            traceLevelArr[1].traceLevelDescription  = "tracing base functions";

            traceLevelArr[2].traceLevel             = LEV_DETAIL;
            traceLevelArr[2].traceLevelName         = "Details";
            traceLevelArr[2].traceLevelDescription  = "tracing details";

            traceLevelArr[3].traceLevel             = LEV_ERROR;
            traceLevelArr[3].traceLevelName         = "Errors";
            traceLevelArr[3].traceLevelDescription  = "tracing errors";

            traceLevelArr[4].traceLevel             = LEV_BASE_DATA;
            traceLevelArr[4].traceLevelName         = "Base functions (data)";
            traceLevelArr[4].traceLevelDescription  = "tracing base functions (data)";

            traceLevelArr[5].traceLevel             = LEV_DETAIL_DATA;
            traceLevelArr[5].traceLevelName         = "Details (data)";
            traceLevelArr[5].traceLevelDescription  = "tracing details (data)";


            // trace startup bits
            // 
            spuTraceInfo.traceLevel     = LEV_MAIN | LEV_BASE | LEV_ERROR;
            spuTraceInfo.traceToFile    = 1;
            spuTraceInfo.traceToRingFile = 1;

            
            // do it
            //
            bool bResult = traceConcept.InitTraceConcept(moduleInfo, traceLevelArr, spuTraceInfo);

            return bResult;
        }


        /// <summary>
        /// reads the current trace level from the trace concept
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private static void TraceCheck(object source, System.Timers.ElapsedEventArgs e)
        {
            if (traceConcept != null)
            {
                bool isValid = true;
                uint curLevel = traceConcept.GetActualTraceLevel(out isValid);
                if (isValid == false)
                {
                    currentTraceLevelofTC = 0;
                    return;
                }

                // readout trace concpet
                currentTraceLevelofTC = curLevel;
            }
        }

        /// <summary>
        /// notifier on/off
        /// </summary>
        /// <param name="bIsTraceOn"></param>
        private static void TraceOnOffNotifierCbf(bool bIsTraceOn)
        {
            bool isValid = true;

            // OFF - no readout needed
            if (bIsTraceOn == false)
            {
                currentTraceLevelofTC = 0;
                return;
            }

            // readout and set tracelevel
            currentTraceLevelofTC = traceConcept.GetActualTraceLevel(out isValid);
        }

        #endregion

        #endregion
    }
}
