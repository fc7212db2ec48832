// Stand-in for the trace concept library that 037 Trace's LoggerImpl writes through.
// Registration always succeeds, the startup trace level stays the actual level, and each entry
// is appended as a line to TraceFile (<module name>.trace.log in the temp folder).
using System;
using System.IO;

namespace Siemens.Common.Trace
{
    public class TraceConcept
    {
        public struct TC_ModuleInfo
        {
            public string moduleName;
            public string modulePath;
            public string moduleVerboseName;
            public string moduleServiceName;
            public uint moduleType;
            public uint securitySettings;
        }

        public struct TC_TraceLevel
        {
            public uint traceLevel;
            public string traceLevelName;
            public string traceLevelDescription;
        }

        public struct TC_StartupTraceLevel
        {
            public uint traceLevel;
            public uint traceToFile;
            public uint traceToRingFile;
        }

        public static string TraceFile;

        private uint actualTraceLevel;

        public bool InitTraceConcept(TC_ModuleInfo moduleInfo, TC_TraceLevel[] traceLevels, TC_StartupTraceLevel startupTraceLevel)
        {
            TraceFile = Path.Combine(Path.GetTempPath(), moduleInfo.moduleName + ".trace.log");
            actualTraceLevel = startupTraceLevel.traceLevel;
            return true;
        }

        public uint GetActualTraceLevel(out bool isValid)
        {
            isValid = true;
            return actualTraceLevel;
        }

        public void GetNotifedOfTraceOnOff(Delegate notifier)
        {
        }

        public void Trace(uint level, string text, params object[] args)
        {
            if ((args != null) && (args.Length > 0))
                text = String.Format(text, args);
            File.AppendAllText(TraceFile, DateTime.Now.ToString("[HH:mm:ss:fff] ") + text + Environment.NewLine);
        }

        public void ReleaseTraceConcept()
        {
        }
    }
}
