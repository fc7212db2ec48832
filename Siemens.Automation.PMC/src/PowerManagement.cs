/*
 * Gathers application-wide helpers: a unit attribute, conversions between DisplayFormatType values
 * and integer resolutions, process-wide display settings, version and path queries, and one shared
 * set of default kernel settings. The static constructor of PowerManagement registers one handler
 * for the phase-label macro keys. That handler reads the PhaseIdentifierType property on each
 * call, so changing the property changes the labels produced from then on without registering
 * again. Version numbers come either from the assembly holding this code or from a named dll
 * loaded from that assembly's directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;
using ProfiBusMaster;
using Siemens.Automation.PMC.Business;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC
{
    /// <summary>
    /// Carries a unit string for whatever it marks; with no AttributeUsage declared, the defaults
    /// apply: any target, one per element, inherited.
    /// </summary>
    public class UnitAttribute : Attribute
    {
        public readonly string Unit;

        public UnitAttribute(string unit)
        {
            Unit = unit;
        }
    }

    public static class DisplayFormatTypeExtensions
    {
        /// <summary>
        /// Maps each plain scale format to its _Timestamp twin, so ScaleMinToX_XX becomes
        /// ScaleMinToX_XX_Timestamp. Any other input, including a type that already has a
        /// timestamp, throws an Exception naming the value.
        /// </summary>
        public static DisplayFormatType WithTimestamp(this DisplayFormatType formatType)
        {
            switch (formatType)
            {
                case DisplayFormatType.Scale:
                    return DisplayFormatType.Scale_Timestamp;
                case DisplayFormatType.ScaleMinToX:
                    return DisplayFormatType.ScaleMinToX_Timestamp;
                case DisplayFormatType.ScaleMinToX_X:
                    return DisplayFormatType.ScaleMinToX_X_Timestamp;
                case DisplayFormatType.ScaleMinToX_XX:
                    return DisplayFormatType.ScaleMinToX_XX_Timestamp;
                case DisplayFormatType.ScaleMinToX_XXX:
                    return DisplayFormatType.ScaleMinToX_XXX_Timestamp;
                default:
                    throw new Exception("not supported format type with timestamp: " + formatType);
            }
        }

        /// <summary>
        /// Covers only -1 to 3: -1 gives Scale, and n from 0 to 3 gives ScaleMinToX with n X's
        /// appended. Any other number throws ArgumentOutOfRangeException carrying the value.
        /// </summary>
        public static DisplayFormatType FromResolution(int resolution)
        {
            switch (resolution)
            {
                case -1:
                    return DisplayFormatType.Scale;
                case 0:
                    return DisplayFormatType.ScaleMinToX;
                case 1:
                    return DisplayFormatType.ScaleMinToX_X;
                case 2:
                    return DisplayFormatType.ScaleMinToX_XX;
                case 3:
                    return DisplayFormatType.ScaleMinToX_XXX;
                default: 
                    throw new ArgumentOutOfRangeException("resolution", resolution, "Cannot map resolution to DisplayFormat");
            }
        }

        /// <summary>
        /// Timestamp variants report the same number as their plain form, and every unlisted type,
        /// Scale_Timestamp included, falls to -1. A round trip therefore drops the timestamp:
        /// ScaleMinToX_XX_Timestamp gives 2, and FromResolution(2) gives ScaleMinToX_XX.
        /// </summary>
        public static int ToResolution(this DisplayFormatType displayFormatType)
        {
            switch (displayFormatType)
            {
                case DisplayFormatType.Scale:
                    return -1;
                case DisplayFormatType.ScaleMinToX:
                case DisplayFormatType.ScaleMinToX_Timestamp:
                    return 0;
                case DisplayFormatType.ScaleMinToX_X:
                case DisplayFormatType.ScaleMinToX_X_Timestamp:
                    return 1;
                case DisplayFormatType.ScaleMinToX_XX:
                case DisplayFormatType.ScaleMinToX_XX_Timestamp:
                    return 2;
                case DisplayFormatType.ScaleMinToX_XXX:
                case DisplayFormatType.ScaleMinToX_XXX_Timestamp:
                    return 3;
                default:
                    return -1;
            }
        }
    }

    /// <summary>
    /// All members are static, so these settings and registrations are shared by the whole process.
    /// </summary>
    public static class PowerManagement
    {
        /// <summary>
        /// Read on every call of ProcessPhaseIdentifier; ANSI selects the letter labels, and every
        /// other value selects the L-style labels.
        /// </summary>
        public static PhaseIdentifierType PhaseIdentifierType { get; set; }
        public static TemperatureUnitType TemperatureUnitType { get; set; }
        public static bool AdvancedLogging { get; set; }

        /// <summary>
        /// Runs once, before the first access to any static member of this class, so these macro
        /// keys are added only after PowerManagement has been touched.
        /// </summary>
        static PowerManagement()
        {
            PopulateMacros();
        }

        public static void PopulateMacros()
        {
            // One delegate serves every key; ProcessPhaseIdentifier receives the key itself and
            // switches on it.
            var handler = new MacroHandler(ProcessPhaseIdentifier);
            Macro.Add("L", handler);
            Macro.Add("ph", handler);
            Macro.Add("L1", handler);
            Macro.Add("L2", handler);
            Macro.Add("L3", handler);
            Macro.Add("L123", handler);
            Macro.Add("LN", handler);
            Macro.Add("N", handler);
            Macro.Add("G", handler);
            Macro.Add("L1-N", handler);
            Macro.Add("a-n", handler);
            Macro.Add("a-N", handler);
            Macro.Add("L2-N", handler);
            Macro.Add("b-n", handler);
            Macro.Add("b-N", handler);
            Macro.Add("L3-N", handler);
            Macro.Add("c-n", handler);
            Macro.Add("c-N", handler);
            Macro.Add("L1-L1", handler);
            Macro.Add("L1-L2", handler);
            Macro.Add("L2-L3", handler);
            Macro.Add("L3-L1", handler);
            Macro.Add("L1-L3", handler);
            Macro.Add("a", handler);
            Macro.Add("b", handler);
            Macro.Add("c", handler);
            Macro.Add("abc", handler);
            Macro.Add("n", handler);
            Macro.Add("g", handler);
            Macro.Add("a-b", handler);
            Macro.Add("b-c", handler);
            Macro.Add("c-a", handler);
            Macro.Add("a-c", handler);
            Macro.Add("L-N", handler);
            Macro.Add("ph-n", handler);
            Macro.Add("ph-N", handler);
            Macro.Add("L-L", handler);
            Macro.Add("ph-ph", handler);
            Macro.Add("L-G", handler);
            Macro.Add("ph-g", handler);
            // Keys such as "Ln", "a-a", "ph-G", "Ø" and "tr_sub" are handled in
            // ProcessPhaseIdentifier but are not registered here.
            Macro.Add("tld", handler);
            // Both "tld" and "tr" produce the same subscripted label within each convention.
            Macro.Add("tr", handler);
        }
        /// <summary>
        /// Builds a short display string from the executing assembly's version: major and minor are
        /// always shown, and later parts only when they are not "0".
        /// </summary>
        public static string GetCurrentDisplayVersion(bool forSplashScreen = false)
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            var versionSplit = version.Split('.');
            var tempVersion = "";

            // A version string with no dot is returned as it is.
            if (versionSplit.Length > 1)
            {
                for (int i = versionSplit.Length - 1; i > 1; i--)
                {
                    if (tempVersion.IsNotNullOrEmpty() && !versionSplit[i].Equals("0"))
                    {
                        tempVersion = string.Format(".{0}", versionSplit[i]) + tempVersion;
                    }
                    else if (!versionSplit[i].Equals("0"))
                    {
                        tempVersion = string.Format(".{0}", versionSplit[i]) + tempVersion;
                    }
                }

                // The splash screen form reads "Version 3.1.2" instead of "V3.1.2".
                var vPrefix = forSplashScreen ? "Version " : "V";
                return string.Format("{0}{1}.{2}{3}", vPrefix, versionSplit[0], versionSplit[1], tempVersion);
            }
            else
            {
                return version;
            }
        }

        public static Version GetCurrentVersion() 
        {
            // Reads the version from the dll that GetPmcAssembly loads, which is looked up by file
            // name rather than taken from the executing assembly used by GetCurrentDisplayVersion.
            return GetPmcAssembly().GetName().Version;
        }

        public static string GetCurrentFileVersion() 
        {
            // FileVersion comes from the file's version resource, so it can differ from the
            // assembly version, and it is null when the file carries no version resource.
            return FileVersionInfo.GetVersionInfo(GetPmcAssembly().Location).FileVersion;
        }

        private static Assembly GetPmcAssembly()
        {
            // Loads the dll by path from this code's directory on each call; the file name is
            // fixed.
            return Assembly.LoadFrom(Path.Combine(GetCurrentDirectory(), "Siemens.Automation.PMC.dll"));
        }

        public static string GetCurrentDirectory()
        {
            // CodeBase is a URI, so LocalPath turns it into a file path first; a null directory,
            // as for a root path, becomes an empty string.
            return Path.GetDirectoryName(new Uri(typeof (PowerManagement).Assembly.CodeBase).LocalPath) ?? "";
        }

        public static string GetLocalUserAppDataPath()
        {
            // Returns the folder of the per-user local configuration file that
            // ConfigurationManager would use; nothing here creates that folder.
            return Path.GetDirectoryName(System.Configuration.ConfigurationManager
                .OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
        }

        /// <summary>
        /// Translates a phase macro key into a label in the active convention. Keys of both styles
        /// are accepted: with ANSI, "L1-N" yields "a-n", and otherwise "a-N" yields "L1-N". Unknown
        /// keys yield an empty string.
        /// </summary>
        private static string ProcessPhaseIdentifier(string macro)
        {
            if (PhaseIdentifierType == PhaseIdentifierType.ANSI)
            {
                switch (macro)
                {
                    case "L": 
                    case "ph": return "ph";

                    case "L1": 
                    case "a": return "a";
                    case "L2": 
                    case "b": return "b";
                    case "L3": 
                    case "c": return "c";
                    case "L123": 
                    case "abc": return "abc";
                    case "LN": 
                    // Under ANSI both "LN" and "Ln" yield "Ln", while the other table yields "LN"
                    // for both.
                    case "Ln": return "Ln";

                    case "N": 
                    case "n": return "n";
                    case "G": 
                    case "g": return "g";

                    case "L1-N": 
                    case "a-n": 
                    case "a-N": return "a-n";
                    case "L2-N": 
                    case "b-n": 
                    case "b-N": return "b-n";
                    case "L3-N": 
                    case "c-n": 
                    case "c-N": return "c-n";

                    case "L1-L1": 
                    case "a-a": return "a-a";
                    case "L1-L3": 
                    case "a-c": return "a-c";
                    case "L1-L2": 
                    case "a-b": return "a-b";
                    case "L2-L3": 
                    case "b-c": return "b-c";
                    case "L3-L1": 
                    case "c-a": return "c-a";

                    case "L-N": 
                    case "ph-n": 
                    case "ph-N": return "ph-n";
                    case "L-L": 
                    case "ph-ph": return "ph-ph";

                    // The Ø keys map to a Ø-prefixed label, for example "Ø-LL" gives "Ø ph-ph"
                    // here and "Ø L-L" in the other table.
                    case "Ø": return "Ø";
                    case "Ø-LL": return "Ø ph-ph";
                    case "Ø-LN": return "Ø ph-n";

                    case "L-G": 
                    case "ph-g": 
                    case "ph-G": return "ph-ground";
                    case "tld": 
                    // The returned strings carry <sub> markup as plain text, while "tr_sub"
                    // returns only the subscript part.
                    case "tr": return "t<sub>ld</sub>";
                    case "tr_sub": return "ld";
                    default: return "";
                }
            }

            // Reached for every PhaseIdentifierType other than ANSI.
            switch (macro)
            {
                case "L": 
                case "ph": return "L";
                case "L1": 
                case "a": return "L1";
                case "L2": 
                case "b": return "L2";
                case "L3": 
                case "c": return "L3";
                case "L123": 
                case "abc": return "L123";
                case "LN": 
                case "Ln": return "LN";
                case "N": 
                case "n": return "N";
                case "G": 
                case "g": return "G";
                case "L1-N": 
                case "a-n": 
                case "a-N": return "L1-N";
                case "L2-N": 
                case "b-n": 
                case "b-N": return "L2-N";
                case "L3-N": 
                case "c-n": 
                case "c-N": return "L3-N";
                case "L1-L1": 
                case "a-a": return "L1-L1";
                case "L1-L3": 
                case "a-c": return "L1-L3";
                case "L1-L2": 
                case "a-b": return "L1-L2";
                case "L2-L3": 
                case "b-c": return "L2-L3";
                case "L3-L1": 
                case "c-a": return "L3-L1";
                case "L-N": 
                case "ph-n": 
                case "ph-N": return "L-N";
                case "L-L": 
                case "ph-ph": return "L-L";
                case "L-G": 
                // The IEC ground label is the literal "L-Erde" in every case.
                case "ph-g": 
                case "ph-G": return "L-Erde";
                case "Ø": return "Ø";
                case "Ø-LL": return "Ø L-L";
                case "Ø-LN": return "Ø L-N";
                case "tld": 
                case "tr": return "t<sub>r</sub>";
                case "tr_sub": return "r";
                default: return "";
            }
        }
    }

    /// <summary>
    /// Only one instance exists: the constructor is private, and Default returns the instance
    /// created at type initialization. Its setters therefore change the settings for every reader.
    /// </summary>
    public class KernelSettings
    {
        private static readonly KernelSettings s_Default = new KernelSettings();
        public static KernelSettings Default
        {
            get
            {
                return s_Default;
            }
        }

        #region Props

        public int CommunicationDelayForBreaker { get; set; }

        public int CommunicationDelayForFlexibleAccess { get; set; }

        public Siemens.Automation.PMC.Controls.DialogIdSettings DialogsToIgnore { get; set; }

        public string LastProject { get; set; }

        public int MaxNavigationStackSize { get; set; }

        public int MaxNumberOfLoadedBodies { get; set; }

        public int MaxNumberOfRecentMenuEntries { get; set; }

        public int MaxUndoStackSize { get; set; }

        public string TestDeviceComPortName { get; set; }

        public string TestDevice400ComPortName { get; set; }

        public int TimeoutForModbusRtu { get; set; }

        public int TimeoutForModbusTcp { get; set; }

        public int TimeoutForIPLess { get; set; }

        public int TimeoutForStep7Response { get; set; }

        public int TimeoutForS7Dos { get; set; }

        public int TimeoutForTFTPCom { get; set; }

        public int TimeoutForBLE { get; set; }

        public int TimoutForSngFirmwareCommands { get; set; }

        public string DownloadLocation { get; set; }

        public string UpdateXmlLocation { get; set; }

        public string DcpInterface { get; set; }

        public string DownloadInternalLocation { get; set; }

        public string UpdateXmlLocationInternal { get; set; }

        public bool DeviceFwCheck { get; set; }

        public bool PcfgVersionCheck { get; set; }

        #endregion Props

        /// <summary>
        /// determines if configurations shall be compared before updating them.
        /// if so, the behavior of the comparison is determined
        /// </summary>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionNone"/>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionConsoleLog"/>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionDialogLog"/>
        public IMassOperationConsistencyCheckOption MassOperationOptionCompareConfigurationBeforeUpdate { get; set; }
        /// <summary>
        /// determines if configurations shall be compared after updating them.
        /// if so, the behavior of the comparison is determined
        /// </summary>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionNone"/>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionConsoleLog"/>
        /// <see cref="Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOptionDialogLog"/>
        public IMassOperationConsistencyCheckOption MassOperationOptionCompareConfigurationAfterUpdate { get; set; }

        /// <summary>
        /// Properties not set here, such as LastProject, DownloadLocation, TimeoutForBLE,
        /// DeviceFwCheck and PcfgVersionCheck, keep their CLR defaults: null, 0 or false.
        /// </summary>
        private KernelSettings()
        {
            CommunicationDelayForBreaker = 0;
            CommunicationDelayForFlexibleAccess = 0;
            DialogsToIgnore = new Siemens.Automation.PMC.Controls.DialogIdSettings();
            MaxNavigationStackSize = 10000;
            MaxNumberOfLoadedBodies = 101;
            MaxNumberOfRecentMenuEntries = 10;
            MaxUndoStackSize = 100;
            TestDeviceComPortName = "Siemens TD500";
            TestDevice400ComPortName = "TD400 Communication Port";
            TimeoutForModbusRtu = 0;
            TimeoutForStep7Response = 0;
            TimeoutForS7Dos = 0;
            TimeoutForModbusTcp = 0;
            TimeoutForIPLess = 0;
            TimeoutForTFTPCom = 30000;
            TimoutForSngFirmwareCommands = 180000;
            DcpInterface = "";
            // Both update options refer to the same None instance until one of them is replaced.
            var noneOption = new MassOperationConsistencyCheckOptionNone();
            MassOperationOptionCompareConfigurationBeforeUpdate = noneOption;
            MassOperationOptionCompareConfigurationAfterUpdate = noneOption;
        }

    }
}
