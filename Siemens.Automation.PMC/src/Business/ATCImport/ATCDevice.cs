/*
 * Imports device parameters from a text export file into a project item. Open reads the file line
 * by line, checks the bracketed header against one supported revision combination, and turns each
 * "Pn.nn value" line into a NameValuePair keyed by the project-side name from NameMapping,
 * dropping codes that are unknown or absent from the device parameter set. AssignATCParameters
 * must run after Open: it writes each collected value into the item's parameter set, sends
 * parameters with an on/off companion through HandleOffableParam, and stores the revision numbers
 * taken from the header. NameValueList and the three revision fields are the state the two calls
 * share.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using log4net;
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.ATCImport
{
    /// <summary>
    /// One instance holds what Open has read; NameValueList is only ever added to, so opening a
    /// second file with the same instance appends its entries to those of the first.
    /// </summary>
    public class ATCDevice
    {
        //PCName, ATCName 
        public static List<MapPair> NameMapping
        {
            // Each get builds and returns a new list, so every lookup in Open and AddParameter
            // rebuilds all entries, and changes a caller makes to the returned list are not kept.
            // For example the file code "P2.13" maps to the project name "PreTransferTime".
            get
            {
                return new List<MapPair>
                {
                    new MapPair {ATCName = "P1.01", PCName = "NominalVoltage"},
                    new MapPair {ATCName = "P1.02", PCName = "VTRatio"},
                    new MapPair {ATCName = "P1.03", PCName = "ConnectionType"},
                    new MapPair {ATCName = "P1.04", PCName = "VoltageControlMode"},
                    new MapPair {ATCName = "P1.05", PCName = "NominalFrequency"},
                    new MapPair {ATCName = "P1.06", PCName = "NominalBatteryVoltage"},
                                   
                    new MapPair {ATCName = "P2.01", PCName = "ApplicationType"},
                    new MapPair {ATCName = "P2.02", PCName = "PhaseSequenceControl"},
                    new MapPair {ATCName = "P2.03", PCName = "PriorityLineSelection"},
                    new MapPair {ATCName = "P2.04", PCName = "Line1Line2InterlockTime"},
                    new MapPair {ATCName = "P2.05", PCName = "Line2Line1InterlockTime"},
                    new MapPair {ATCName = "P2.06", PCName = "TransferStrategy"},
                    new MapPair {ATCName = "P2.07", PCName = "SwitchCommandMode"},
                    new MapPair {ATCName = "P2.08", PCName = "SwitchOpenCloseTimeout"},
                    new MapPair {ATCName = "P2.09", PCName = "SwitchOpenPulseDuration"},
                    new MapPair {ATCName = "P2.10", PCName = "SwitchClosePulseDuration"},
                    new MapPair {ATCName = "P2.11", PCName = "LoadNotPoweredTimeout"},
                    new MapPair {ATCName = "P2.12", PCName = "InhibitAutoRetransfer"},
                    new MapPair {ATCName = "P2.13", PCName = "PreTransferTime"},
                    new MapPair {ATCName = "P2.14", PCName = "PostTransferTime"},
                    new MapPair {ATCName = "P2.15", PCName = "GeneratorStartDelay"},
                    new MapPair {ATCName = "P2.16", PCName = "GeneratorCoolingTime"},
                    new MapPair {ATCName = "P2.17", PCName = "GeneratorRotationTime"},
                    new MapPair {ATCName = "P2.18", PCName = "GeneratorRotationHour"},
                    new MapPair {ATCName = "P2.19", PCName = "GeneratorRotationMinutes"},
                    new MapPair {ATCName = "P2.20", PCName = "MinBatteryVoltageThreshold"},
                    new MapPair {ATCName = "P2.21", PCName = "MaxBatteryVoltageThreshold"},
                    new MapPair {ATCName = "P2.22", PCName = "BatteryAlarmDelay"},
                    new MapPair {ATCName = "P2.23", PCName = "SetClockAtPowerOn"},
                    new MapPair {ATCName = "P2.24", PCName = "VoltageControlInManual"},
                    new MapPair {ATCName = "P2.25", PCName = "ContinousCommandInOffResetMode"},
                    new MapPair {ATCName = "P2.26", PCName = "EJPStartDelay"},
                    
                    new MapPair {ATCName = "P3.01", PCName = "Line1_MinVoltageDropOut"},
                    new MapPair {ATCName = "P3.02", PCName = "Line1_MinVoltagePickUp"},
                    new MapPair {ATCName = "P3.03", PCName = "Line1_MinVoltageDelay"},
                    new MapPair {ATCName = "P3.04", PCName = "Line1_MaxVoltageDropOut"},
                    new MapPair {ATCName = "P3.05", PCName = "Line1_MaxVoltagePickUp"},
                    new MapPair {ATCName = "P3.06", PCName = "Line1_MaxVoltageDelay"},
                    new MapPair {ATCName = "P3.07", PCName = "Line1_PhaseLossThreshold"},
                    new MapPair {ATCName = "P3.08", PCName = "Line1_PhaseLossDelay"},
                    new MapPair {ATCName = "P3.09", PCName = "Line1_AssymmetryThreshold"},
                    new MapPair {ATCName = "P3.10", PCName = "Line1_AssymmetryDelay"},
                    new MapPair {ATCName = "P3.11", PCName = "Line1_MinFrequencyThreshold"},
                    new MapPair {ATCName = "P3.12", PCName = "Line1_MinFrequencyDelay"},
                    new MapPair {ATCName = "P3.13", PCName = "Line1_MaxFrequencyThreshold"},
                    new MapPair {ATCName = "P3.14", PCName = "Line1_MaxFrequencyDelay"},
                    new MapPair {ATCName = "P3.15", PCName = "Line1_Line1OkDelayLine2NotOk"},
                    new MapPair {ATCName = "P3.16", PCName = "Line1_Line1OkDelayLine2Ok"},

                    new MapPair {ATCName = "P4.01", PCName = "Line2_MinVoltageDropOut"},
                    new MapPair {ATCName = "P4.02", PCName = "Line2_MinVoltagePickUp"},
                    new MapPair {ATCName = "P4.03", PCName = "Line2_MinVoltageDelay"},
                    new MapPair {ATCName = "P4.04", PCName = "Line2_MaxVoltageDropOut"},
                    new MapPair {ATCName = "P4.05", PCName = "Line2_MaxVoltagePickUp"},
                    new MapPair {ATCName = "P4.06", PCName = "Line2_MaxVoltageDelay"},
                    new MapPair {ATCName = "P4.07", PCName = "Line2_PhaseLossThreshold"},
                    new MapPair {ATCName = "P4.08", PCName = "Line2_PhaseLossDelay"},
                    new MapPair {ATCName = "P4.09", PCName = "Line2_AssymmetryThreshold"},
                    new MapPair {ATCName = "P4.10", PCName = "Line2_AssymmetryDelay"},
                    new MapPair {ATCName = "P4.11", PCName = "Line2_MinFrequencyThreshold"},
                    new MapPair {ATCName = "P4.12", PCName = "Line2_MinFrequencyDelay"},
                    new MapPair {ATCName = "P4.13", PCName = "Line2_MaxFrequencyThreshold"},
                    new MapPair {ATCName = "P4.14", PCName = "Line2_MaxFrequencyDelay"},
                    new MapPair {ATCName = "P4.15", PCName = "Line2_Line1OkDelayLine1NotOk"},
                    new MapPair {ATCName = "P4.16", PCName = "Line2_Line1OkDelayLine1Ok"},

                    new MapPair {ATCName = "P5.01", PCName = "ProgrammableInput4.1"},
                    new MapPair {ATCName = "P5.02", PCName = "ProgrammableInput4.2"},
                    new MapPair {ATCName = "P5.03", PCName = "ProgrammableInput4.3"},
                    new MapPair {ATCName = "P5.04", PCName = "ProgrammableInput4.4"},
                    new MapPair {ATCName = "P5.05", PCName = "ProgrammableInput4.5"},
                    new MapPair {ATCName = "P5.06", PCName = "ProgrammableInput4.6"},
                    new MapPair {ATCName = "P5.07", PCName = "ProgrammableInput4.7"},
                    new MapPair {ATCName = "P5.08", PCName = "ProgrammableInput4.8"},
                    
                    new MapPair {ATCName = "P6.01", PCName = "ProgrammableOutput1.1"},
                    new MapPair {ATCName = "P6.02", PCName = "ProgrammableOutput1.3"},
                    new MapPair {ATCName = "P6.03", PCName = "ProgrammableOutput2.1"},
                    new MapPair {ATCName = "P6.04", PCName = "ProgrammableOutput2.3"},
                    new MapPair {ATCName = "P6.05", PCName = "ProgrammableOutput3.1"},
                    new MapPair {ATCName = "P6.06", PCName = "ProgrammableOutput3.3_3.4"},
                    new MapPair {ATCName = "P6.07", PCName = "ProgrammableOutput3.6_3.7"},

                    new MapPair {ATCName = "P7.01", PCName = "RS232_Address"},
                    new MapPair {ATCName = "P7.02", PCName = "RS232_BaudRate"},
                    new MapPair {ATCName = "P7.03", PCName = "RS232_Protocol"},
                    new MapPair {ATCName = "P7.04", PCName = "RS232_BitSettings"},
                    new MapPair {ATCName = "P7.05", PCName = "RS485_Address"},
                    new MapPair {ATCName = "P7.06", PCName = "RS485_BaudRate"},
                    new MapPair {ATCName = "P7.07", PCName = "RS485_Protocol"},
                    new MapPair {ATCName = "P7.08", PCName = "RS485_BitSettings"},
                    
                    new MapPair {ATCName = "P8.01", PCName = "AutomaticTestEnable"},
                    new MapPair {ATCName = "P8.02", PCName = "AutomaticTestInterval"},
                    new MapPair {ATCName = "P8.03", PCName = "EnableTestOnMonday"},
                    new MapPair {ATCName = "P8.04", PCName = "EnableTestOnTuesday"},
                    new MapPair {ATCName = "P8.05", PCName = "EnableTestOnWednesday"},
                    new MapPair {ATCName = "P8.06", PCName = "EnableTestOnThursday"},
                    new MapPair {ATCName = "P8.07", PCName = "EnableTestOnFriday"},
                    new MapPair {ATCName = "P8.08", PCName = "EnableTestOnSaturday"},
                    new MapPair {ATCName = "P8.09", PCName = "EnableTestOnSunday"},
                    new MapPair {ATCName = "P8.10", PCName = "AutomaticTestBeginHours"},
                    new MapPair {ATCName = "P8.11", PCName = "AutomaticTestBeginMinutes"},
                    new MapPair {ATCName = "P8.12", PCName = "AutomaticTestDuration"},
                    new MapPair {ATCName = "P8.13", PCName = "LoadChangeover"}
                };
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Value parameters that have a companion enable property; AssignATCParameters sends any
        /// name listed here to HandleOffableParam instead of writing the number directly, and
        /// HandleOffableParam takes the enable name from the first matching entry.
        /// </summary>
        private static List<EnablePair> EnableMapping = new List<EnablePair>
        {
                    new EnablePair { ValueName = "LoadNotPoweredTimeout", EnableName = "LoadNotPoweredTimeoutEnable"},
                    new EnablePair { ValueName = "PreTransferTime", EnableName = "PreTransferTimeEnable"},
                    new EnablePair { ValueName = "PostTransferTime", EnableName = "PostTransferTimeEnable"},
                    new EnablePair { ValueName = "PostTransferTime", EnableName = "PostTransferTimeEnable"},
                    new EnablePair { ValueName = "EJPStartDelay", EnableName = "EJPStartDelayEnable"},
                    new EnablePair { ValueName = "MinBatteryVoltageThreshold", EnableName = "MinBatteryVoltageEnable"},
                    new EnablePair { ValueName = "MaxBatteryVoltageThreshold", EnableName = "MaxBatteryVoltageEnable"},
                    new EnablePair { ValueName = "Line1_MaxVoltageDropOut", EnableName = "Line1_MaxVoltageDropOutEnable"},
                    new EnablePair { ValueName = "Line1_PhaseLossThreshold", EnableName = "Line1_PhaseLossEnable"},
                    new EnablePair { ValueName = "Line1_AssymmetryThreshold", EnableName = "Line1_AssymmetryEnable"},
                    new EnablePair { ValueName = "Line1_MinFrequencyThreshold", EnableName = "Line1_MinFrequencyEnable"},
                    new EnablePair { ValueName = "Line1_MaxFrequencyThreshold", EnableName = "Line1_MaxFrequencyEnable"},
                    new EnablePair { ValueName = "Line2_MaxVoltageDropOut", EnableName = "Line2_MaxVoltageDropOutEnable"},
                    new EnablePair { ValueName = "Line2_PhaseLossThreshold", EnableName = "Line2_PhaseLossEnable"},
                    new EnablePair { ValueName = "Line2_AssymmetryThreshold", EnableName = "Line2_AssymmetryEnable"},
                    new EnablePair { ValueName = "Line2_MinFrequencyThreshold", EnableName = "Line2_MinFrequencyEnable"},
                    new EnablePair { ValueName = "Line2_MaxFrequencyThreshold", EnableName = "Line2_MaxFrequencyEnable"}
        };

        /// <summary>
        /// Returns false when the file does not exist, when its first line is empty, or when a
        /// header line names an unsupported revision; the last two cases also show an error box.
        /// Otherwise it returns true, even when no parameter line matched.
        /// </summary>
        public bool Open(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            using (StreamReader reader = new StreamReader(fileName))
            {
                string buffer = reader.ReadLine();
                // An empty first line counts as a wrong file format; a non-empty first line goes
                // through the loop below like every other line.
                if (string.IsNullOrEmpty(buffer))
                {
                    FeedbackHandler.Show(string.Format(Resource.ErrorMsgWrongFileFormat_CAT_MESSAGE, "", fileName),
                    "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                    return false;
                }
                // Reading stops at the first empty line or at end of file, where ReadLine returns
                // null, so lines after a blank line are never read.
                do
                {
                    // Groups are 1 revision, 2 module (not used), 3 parameter revision and 4
                    // hardware revision. For a header with Rev.07, MOD=1, PAR=02 and HWR=00 the
                    // groups passed on are "07", "02" and "00", which CheckHeader accepts.
                    Regex headerPattern = new Regex(@"^\[ID=ATC5300 Rev.([0-9]+)\]\s+\[MOD=([0-9]+)\]\s+\[PAR=([0-9]+)\]\s+\[HWR=([0-9]+)\]");
                    Match match = headerPattern.Match(buffer);
                    if (match.Success)
                    {
                        // A header line may appear anywhere and is checked each time it matches; a
                        // file with no matching header passes and leaves the revision fields at
                        // zero.
                        if (!CheckHeader(match.Groups[1].Value, match.Groups[3].Value, match.Groups[4].Value))
                        {
                            FeedbackHandler.Show(
                                string.Format(Resource.ErrorMsgNotSupportedATCVersion_CAT_MESSAGE, match.Groups[1].Value,
                                match.Groups[3].Value, match.Groups[4].Value),
                                "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                            // Parameters already added from earlier lines stay in NameValueList
                            // after this return.
                            return false;
                        }
                    }
                    // Matches a code followed by whitespace and an unsigned integer, e.g. "P3.07
                    // 15" gives code "P3.07" and value "15"; only the leading digits are captured
                    // and anything after them is ignored.
                    Regex pattern = new Regex(@"^(P[0-9].[0-9][0-9])\s+([0-9]+)");
                    match = pattern.Match(buffer);
                    if (match.Success)
                    {
                        // The value stays a digit string here and is parsed to ushort only in
                        // AssignATCParameters.
                        AddParameter(match.Groups[1].Value, match.Groups[2].Value);
                    }
                    buffer = reader.ReadLine();
                }
                while (!string.IsNullOrEmpty(buffer));
            }
            // Missing parameters only produce log warnings; the import still returns true.
            if (NameValueList.Count != NameMapping.Count)
            {
                foreach (var name in NameMapping)
                {
                    if (NameValueList.All(x => x.Name != name.PCName))
                    {
                        Logger.WarnFormat("Missing ATC parameter in export file: {0}", name.ATCName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the collected values into the raw body of the given project item, so Open must
        /// have run first. A null handle changes nothing. If a code appeared twice in the file,
        /// both entries are applied in file order and the later one wins.
        /// </summary>
        public void AssignATCParameters(IProjectItemHandle handle)
        {
            if (handle == null) return;
            ProjectItem ProjItemRef = handle.GetRawBody();
            foreach (NameValuePair valuePair in NameValueList)
            {
                if (EnableMapping.Any(x => x.ValueName == valuePair.Name))
                {
                    HandleOffableParam(ProjItemRef, valuePair.Name, valuePair.Value);
                }
                else
                {
                    // Each value is written as a one-element ushort array; a value above 65535
                    // makes ushort.Parse throw OverflowException, leaving earlier parameters
                    // written and the revision properties unset.
                    ushort[] value = { ushort.Parse(valuePair.Value) };
                    ProjItemRef.ParameterSetProperties.Get<IDeviceProperty>(valuePair.Name).TransportValue = value;
                }
            }
            // The numbers captured by CheckHeader are written after all parameter values, as ints.
            ProjItemRef.ParameterSetProperties.Get<IProperty>("SoftwareRevision").SetValueRaw(m_Revision);
            ProjItemRef.ParameterSetProperties.Get<IProperty>("HardwareRevision").SetValueRaw(m_HardwareVersion);
            ProjItemRef.ParameterSetProperties.Get<IProperty>("ParameterRevision").SetValueRaw(m_ParamVersion);

            // Reset only after every value and revision has been written; an exception above
            // leaves it unchanged.
            handle.IsAdjusted = false;
        }

        /// <summary>
        /// Sets a parameter that has an on/off companion. The enable drop-down must hold at least
        /// two items: index 0 is used as off and index 1 as on. The file value is compared as a
        /// string with the on item's ValueMember, so a zero-padded number does not match its
        /// unpadded form.
        /// </summary>
        private void HandleOffableParam(ProjectItem item, string name, string value)
        {
            IDeviceProperty enable = item.ParameterSetProperties.Get<IDeviceProperty>(EnableMapping.First(x => x.ValueName == name).EnableName);
            IDeviceProperty param = item.ParameterSetProperties.Get<IDeviceProperty>(name);
            var off = (DropDownListItem)enable.DropDownCollection.Items[0];
            var on = (DropDownListItem)enable.DropDownCollection.Items[1];
            // When the file holds the on item's value, that item is selected and the numeric
            // parameter is deactivated and hidden without a value being written.
            if (on.ValueMember == value)
            {
                enable.SetDropDownValue(on.Name);
                enable.CanSend = true;
                param.Active = false;
                param.Visible = false;
            }
            else
            {
                // Any other value selects the off item, marks the enable as not to be sent, and
                // writes the number to the parameter, which is made active and visible.
                enable.SetDropDownValue(off.Name);
                enable.CanSend = false;
                ushort[] v = { ushort.Parse(value) };
                param.TransportValue = v;
                param.Active = true;
                param.Visible = true;
            }
        }

        /// <summary>
        /// Filled by AddParameter with project-side names and raw digit strings; nothing in this
        /// class clears it.
        /// </summary>
        public readonly List<NameValuePair> NameValueList = new List<NameValuePair>();

        public static readonly string FileFilter = Resource.FileFilter_ATC5300ParametersFile;

        /// <summary>
        /// Keeps a code only when it is in NameMapping and its project-side name exists in the
        /// device's static parameter set; either miss is logged as a warning and the line is
        /// skipped. For "P2.13" the stored name is "PreTransferTime".
        /// </summary>
        private void AddParameter(string ATCname, string value)
        {
            if (NameMapping.All(x => x.ATCName != ATCname))
            {
                Logger.WarnFormat("Unknown parameter in ATC export file: {0}", ATCname);
                return;
            }
            if (!ATC5300Device.ParameterSet.DictionaryProperties.ContainsKey(NameMapping.First(x => x.ATCName == ATCname).PCName))
            {
                Logger.WarnFormat("No matching parameter found for ATC parameter: {0}", ATCname);
                return;
            }
            NameValueList.Add(new NameValuePair
            {
                Name = NameMapping.First(x => x.ATCName == ATCname).PCName,
                Value = value
            });
        }

        /// <summary>
        /// Set by CheckHeader from the header groups and written by AssignATCParameters to
        /// SoftwareRevision, ParameterRevision and HardwareRevision.
        /// </summary>
        private int m_Revision;
        private int m_ParamVersion;
        private int m_HardwareVersion;

        /// <summary>
        /// The numbers are stored before the check, so they are set even when the header is
        /// rejected. The check compares the original strings, not the numbers: only exactly "07",
        /// "02" and "00" pass, so a revision of "7" is rejected although it parses to the same
        /// value.
        /// </summary>
        private bool CheckHeader(string revision, string param, string hardware)
        {
            m_Revision = int.Parse(revision);
            m_ParamVersion = int.Parse(param);
            m_HardwareVersion = int.Parse(hardware);
            if (revision != "07" || param != "02" || hardware != "00")
                return false;
            return true;
        }
    }

}
