/*
 * Compares the device's current communication settings with the values edited in a property grid,
 * and writes the changed ones back to the device. It does this for each slot module (PROFINET,
 * RS485, PROFIBUS) and for the device's own Ethernet settings. ReadConnectionSettings must run
 * first, because it fills m_OnlineValues, which the lazily built ChangedParameters list is
 * compared against. Each Write method skips its device writes when none of its own properties are
 * in that list. Otherwise it sends the values through the PacDeviceAction. When the live
 * connection uses the interface being reconfigured, it closes the connection, copies the new grid
 * values into the connection settings and calls CreateCommunication to reconnect. Some failures
 * mark the device modified and cancel the action through Status, and progress is reported on the
 * action's shared progress bar dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using ActionCommand = Siemens.Automation.PMC.Protocols.ActionCommand;
using PmcFeedbackBoxButton = Siemens.Automation.PMC.Controls.PmcFeedbackBoxButton;
using PmcFeedbackBoxIcon = Siemens.Automation.PMC.Controls.PmcFeedbackBoxIcon;
using PmcFeedbackBoxAcceptButton = Siemens.Automation.PMC.Controls.PmcFeedbackBoxAcceptButton;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// State for one change-connection run: the device action used for all I/O, a snapshot of
    /// online values and the cached list of changed grid properties.
    /// </summary>
    internal class ChangeConnectionHelper
    {
        /// <summary>
        /// All reads, writes, status, progress reporting and closing of the connection go through
        /// this action.
        /// </summary>
        private readonly PacDeviceAction m_DeviceAction;
        /// <summary>
        /// Null until ChangedParameters is first read; after that it is never rebuilt, so later
        /// grid edits are not picked up.
        /// </summary>
        private IList<PropertyGridProperty> m_ChangedProperties;
        /// <summary>
        /// Invoked anew on every lookup, so each use sees the grid's present values. Grid names
        /// carry a two-character "__" prefix that is stripped to get the device parameter name.
        /// </summary>
        public Func<PropertyGridProperties> m_UiGridProperties;

        /// <summary>
        /// Online values keyed by full grid name (with prefix); filled by ReadConnectionSettings.
        /// </summary>
        private Dictionary<string, object> m_OnlineValues;

        private Device Device
        {
            get { return m_DeviceAction.Device; }
        }

        /// <summary>
        /// Re-opens communication after settings changed; every reconnect path below calls it right
        /// after CloseCommunication, so it must be set before any Write method runs.
        /// </summary>
        internal System.Action CreateCommunication { get; set; }
        /// <summary>
        /// Its Im0Data firmware revision selects the PROFINET pre-write path and the warning shown
        /// by CheckProfinetData.
        /// </summary>
        internal PacDeviceAction.SlotInfo SlotInfo { get; set; }

        /// <summary>
        /// A grid property counts as changed when its online value is non-null and its text differs
        /// from the grid value. BaudRate and Format are compared by storage string, since the
        /// online value is compared as that text form.
        /// </summary>
        internal IEnumerable<PropertyGridProperty> ChangedParameters
        {
            get
            {
                // Requires ReadConnectionSettings to have run. Every grid name must also be a key
                // of m_OnlineValues, or the dictionary indexer throws KeyNotFoundException.
                if (m_ChangedProperties == null)
                {
                    m_ChangedProperties = new List<PropertyGridProperty>();
                    m_UiGridProperties.Invoke()
                        .Where(
                            x =>
                            {
                                object value;
                                // A null online value is never reported as changed, whatever the
                                // grid holds.
                                if  (m_OnlineValues[x.Name] == null)
                                {
                                    return false;
                                }

                                value = m_OnlineValues[x.Name];
                                if (value == null)
                                {
                                    return false;
                                }

                                if (x.Value is BaudRate)
                                {
                                    return ((BaudRate) x.Value).ToStorageString() != value.ToString();
                                }
                                if (x.Value is Format)
                                {
                                    return ((Format) x.Value).ToStorageString() != value.ToString();
                                }
                                // Any other type falls back to plain text comparison, e.g. grid
                                // value 5 vs online "5" is not a change.
                                return x.Value.ToString() != value.ToString();
                            } )
                        .ForEach(x => m_ChangedProperties.Add(x));
                }
                return m_ChangedProperties;
            }
        }

        internal ChangeConnectionHelper(PacDeviceAction deviceAction, Func<PropertyGridProperties> gridProperties)
        {
            m_DeviceAction = deviceAction;
            m_UiGridProperties = gridProperties;
        }

        /// <summary>
        /// Reads one online value per grid property, keyed by its full grid name; call this before
        /// ChangedParameters is first used.
        /// </summary>
        internal void ReadConnectionSettings()
        {
            m_OnlineValues = new Dictionary<string, object>();
            foreach (PropertyGridProperty p in m_UiGridProperties.Invoke())
            {
                // Substring(2) drops the "__" prefix, e.g. "__IPAddress" reads device parameter
                // "IPAddress".
                object value = m_DeviceAction.ReceiveFromDevice(p.Name.Substring(2));
                m_OnlineValues.Add(p.Name, value);
            }
            // Clears whatever status the reads left behind, so the Write methods start from a
            // clean status.
            m_DeviceAction.Status.Reset();
        }

        /// <summary>
        /// Returns false only on the early connected-module warning or a failed compound write. A
        /// read-back mismatch cancels the action but still returns true. `last` is appended to the
        /// diagnostics bit path; the default "" yields e.g. "Local_Device_Diagnostics/LDD_Bit0_".
        /// </summary>
        internal bool WritePNCommParams(string slot, string last = "")
        {
            // While the diag counter reports the module connected, the settings are not written:
            // the user is warned, the device stays Modified and the action is cancelled.
            if (m_DeviceAction.ProfinetModuleIsConnected(slot + "_PROFINET_DiagCounter"))
            {
                FeedbackHandler.Show(Resource.ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                Device.EditStatus = EditStatusEnum.Modified;
                m_DeviceAction.Status.IsCancelled = true;
                return false;
            }
            m_DeviceAction.ProgressBarDialog.SetCurrentProgress(15.0);

            // Only these five prefixed grid names trigger the PROFINET write.
            string[] propNames = new string[]
                {"__" + slot + "_PROFINET_IPAddress", "__" + slot + "_PROFINET_StationName", "__" + slot + "_PROFINET_Subnet", "__" + slot + "_PROFINET_Gateway", "__" + slot + "_PROFINET_SNTPServer"};

            if (ChangedParameters.Any(x => propNames.Any(y => x.Name == y)))
            {
                // Slot2 uses Bit6 and every other slot Bit0; e.g. slot "Slot2", last "A" gives
                // "Local_Device_Diagnostics/LDD_Bit6_A".
                string bit = "Bit0";
                if (slot == "Slot2")
                {
                    bit = "Bit6";
                }
                ICompound ic = Device.ParameterSetProperties.Get<ICompound>(slot + "_ProfinetData");
                // Modules with firmware 1.0 first get a pre-write with a placeholder station name,
                // plus a reconnect at the new address when the PC is connected over PROFINET.
                if (SlotInfo.Im0Data.SoftwareRevision.VersionStringMajMin == "1.0")
                {
                    PreWriteProfinetModule(ic, slot, bit, last);
                    if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.PROFINET)
                    {
                        m_DeviceAction.CloseCommunication();

                        // The previous host address is kept so that, if the device does not answer
                        // within 30 s, the connection falls back to it.
                        var old = Device.Handle.Communication.Tcp.HostAddress;
                        ApplyPNSettings(slot);
                        CreateCommunication();
                        if (!m_DeviceAction.WaitForDeviceToReboot(30000))
                        {
                            m_DeviceAction.CloseCommunication();
                            Device.Handle.Communication.Tcp.HostAddress = old;
                            CreateCommunication();
                        }
                    }
                }
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(20.0);
                // The whole PROFINET compound goes out in one command, carrying all five fields at
                // once.
                if (!m_DeviceAction.SendToDevice(ic, new ActionCommand(ic.TransportValue)))
                {
                    return false;
                }
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(30.0);
                // Sets the coil and polls until the module clears its diagnostics bit, so the
                // module has taken the new parameters before reconnecting.
                ModuleParamChanged(Device.ParameterSetChannels.Get<IAddress>("Local_Device_Diagnostics/LDD_" + bit),
                    "Local_Device_Diagnostics/LDD_" + bit + "_" + last);
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(30.0);

                // Only a PROFINET connection from the PC is affected by an IP change, so only then
                // is the connection rebuilt.
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.PROFINET)
                {
                    m_DeviceAction.CloseCommunication();
                    var old = Device.Handle.Communication.Tcp.HostAddress;
                    ApplyPNSettings(slot);
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(35.0);
                    CreateCommunication();
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(40.0);
                    if (!m_DeviceAction.WaitForDeviceToReboot(30000))
                    {
                        m_DeviceAction.CloseCommunication();
                        Device.Handle.Communication.Tcp.HostAddress = old;
                        CreateCommunication();
                    }
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(45.0);
                    // Reads the compound back and compares all five fields; on mismatch the device
                    // stays Modified and the action is cancelled.
                    if (!CheckProfinetData(slot + "_ProfinetData",
                        new[]
                        {
                            slot + "_PROFINET_IPAddress", slot + "_PROFINET_StationName", slot + "_PROFINET_Subnet", slot + "_PROFINET_Gateway", slot + "_PROFINET_SNTPServer"
                        }, slot + "_PROFINET_DiagCounter", SlotInfo))
                    {
                        Device.EditStatus = EditStatusEnum.Modified;
                        m_DeviceAction.Status.IsCancelled = true;
                    }
                }
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(50.0);
            }
            return true;
        }


        /// <summary>
        /// Returns false only if the send fails. After sending, it reconnects with the new serial
        /// settings when the live connection is serial.
        /// </summary>
        internal bool WriteRS485CommParams(string slot)
        {
            string[] propNames = new[]
                {
                    "__" + slot + "_PacRS485_Protocol", "__" + slot + "_PacRS485_Address",
                    "__" + slot + "_PacRS485_BaudRate",
                    "__" + slot + "_PacRS485_BitSettings",
                    "__" + slot + "_PacRS485_ResponseTime"
                };

            if (ChangedParameters.Any(x => propNames.Any(y => x.Name == y)))
            {
                // The protocol property is optional. Without it the command has 8 words starting
                // at the address register; with it, 10 words starting at the protocol register.
                // Each parameter adds the first two words of its TransportValue.
                ushort[] protocol = null;
                if (Device.ParameterSetProperties.Get<IDeviceProperty>(slot + "_PacRS485_Protocol") != null)
                {
                    protocol = Device.ParameterSetProperties
                        .Get<IDeviceProperty>(slot + "_PacRS485_Protocol").TransportValue;
                }
                ushort[] address = Device.ParameterSetProperties
                    .Get<IDeviceProperty>(slot + "_PacRS485_Address").TransportValue;
                ushort[] baudrate = Device.ParameterSetProperties.Get<IDeviceProperty>(slot + "_PacRS485_BaudRate").TransportValue;
                ushort[] bitsettings =
                    Device.ParameterSetProperties.Get<IDeviceProperty>(slot + "_PacRS485_BitSettings").TransportValue;
                ushort[] delay =
                    Device.ParameterSetProperties.Get<IDeviceProperty>(slot + "_PacRS485_ResponseTime").TransportValue;
                List<ushort> command;
                if (protocol == null)
                {
                    command = new List<ushort> {address[0], address[1], baudrate[0], baudrate[1], bitsettings[0], bitsettings[1], delay[0], delay[1]};
                }
                else
                {
                    command = new List<ushort>{protocol[0], protocol[1], address[0], address[1], baudrate[0], baudrate[1], bitsettings[0], bitsettings[1], delay[0], delay[1]};
                }
                
                IAddress slotAddress =
                    Device.ParameterSetProperties.Get<IAddress>(protocol != null
                        ? slot + "_PacRS485_Protocol" : slot + "_PacRS485_Address");
                // Sent without waiting for a reply; only a failed send aborts.
                if (!m_DeviceAction.SendToDeviceNoResponse(slotAddress, new ActionCommand(command.ToArray())))
                {
                    return false;
                }
                m_DeviceAction.Status.Reset();
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(25.0);
                // Only a serial connection uses these settings, so only then is it closed and
                // rebuilt.
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.RS232RS485)
                {
                    m_DeviceAction.CloseCommunication();
                    ApplyRS438Settings(slot);
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(40.0);
                    CreateCommunication();
                }
            }
            m_DeviceAction.ProgressBarDialog.SetCurrentProgress(50.0);
            return true;
        }

        /// <summary>
        /// Writes the PROFIBUS address if it changed. When connected over PROFIBUS, the bus
        /// slave-address service is used; otherwise the address goes through a read-modify-write of
        /// the module's data compounds.
        /// </summary>
        internal bool WritePBCommParams(string slot)
        {
            if (ChangedParameters.Any(x => x.Name == "__" + slot + "_PROFIBUSAddress"))
            {
                // On read-only modules the user is warned, the device stays Modified and the
                // action is cancelled.
                if (ProfibusAddressReadonly(slot))
                {
                    FeedbackHandler.Show(Resource.ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    Device.EditStatus = EditStatusEnum.Modified;
                    m_DeviceAction.Status.IsCancelled = true;
                    return false;
                }
                ICompoundElement element = Device.ParameterSetProperties.Get<ICompoundElement>(slot + "_PROFIBUSAddress");
                // ToInt converts the element value to the new bus address to write.
                int value = element.Value.ToInt();
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.PROFIBUS)
                {
                    // The current bus address is needed to address the slave whose address
                    // changes.
                    int profibusAddress = Device.Handle.Communication.Profibus.Address;
                    try
                    {
                        S7DosConnection.SetSlaveAddress(profibusAddress, value);
                    }
                    catch (S7DosException ex)
                    {
                        FeedbackHandler.Show(Resource.ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE, "",
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        s_Logger.ErrorFormat("Could not write profibus address: {0}", ex);
                        Device.EditStatus = EditStatusEnum.Modified;
                        m_DeviceAction.Status.IsCancelled = true;
                        return false;
                    }
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(25.0);
                    m_DeviceAction.CloseCommunication();
                    ApplyPBSettings(slot);
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(38.0);
                    // Gives the slave six seconds before reconnecting; progress goes 40, 42, ...
                    // 50.
                    for (int i = 0; i < 6; i++)
                    {
                        Thread.Sleep(1000);
                        m_DeviceAction.ProgressBarDialog.SetCurrentProgress((40 + (i * 2)));
                    }
                    CreateCommunication();
                }
                else
                {
                    // Reads ProfibusData1 to get the device's current words, patches only the
                    // address element, then writes it back.
                    ICompound comCompound1 = Device.ParameterSetProperties.Get<ICompound>(slot + "_ProfibusData1");
                    ushort[] transportValues;
                    if (!m_DeviceAction.ReceiveFromDevice(comCompound1, out transportValues))
                    {
                        return false;
                    }
                    comCompound1.TransportValue = transportValues;
                    // This must come after the TransportValue assignment, or the fresh device
                    // words would overwrite the new address.
                    element.SetValueRaw(value);
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(20.0);
                    if (!m_DeviceAction.SendToDevice(comCompound1, new ActionCommand(comCompound1.TransportValue)))
                    {
                        return false;
                    }
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(33.0);
                    // ProfibusData2 is read and sent back unchanged after the address write.
                    ICompound comCompound2 = Device.ParameterSetProperties.Get<ICompound>(slot + "_ProfibusData2");
                    if (!m_DeviceAction.ReceiveFromDevice(comCompound2, out transportValues))
                    {
                        return false;
                    }
                    comCompound2.TransportValue = transportValues;
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(48.0);
                    if (!m_DeviceAction.SendToDevice(comCompound2, new ActionCommand(comCompound2.TransportValue)))
                    {
                        return false;
                    }
                    // Shows a six-second initialization wait on the progress bar before returning.
                    WaitForProfibusModulAfterDownload(6.0);
                }
            }
            m_DeviceAction.ProgressBarDialog.SetCurrentProgress(50.0);
            return true;
        }

        /// <summary>
        /// If any of the four device settings changed, all four are sent, since the loop sends
        /// every one of them.
        /// </summary>
        internal bool WriteDeviceCommParams()
        {
            m_DeviceAction.ProgressBarDialog.SetCurrentProgress(60.0);

            string[] propNames = new[]
            {
                "__IPAddress",
                "__SubnetMask",
                "__Gateway",
                "__Protocol"
            };

            if (ChangedParameters.Any(x => propNames.Any(y => x.Name == y)))
            {
                // Progress goes 60, 65, 70, 75 across the four sends.
                double progressValue = 60.0;
                foreach (string propName in propNames)
                {
                    IDeviceProperty comProperty = Device.ParameterSetProperties.Get<IDeviceProperty>(propName.Substring(2));
                    if (!m_DeviceAction.SendToDevice(comProperty, new ActionCommand(comProperty.TransportValue)))
                    {
                        return false;
                    }
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(progressValue);
                    progressValue += 5.0;
                }
                // The outcome of this write is not checked; the method goes on to reconnect either
                // way.
                Tuple<IAddress, ActionCommand> valueTuple = new Tuple<IAddress, ActionCommand>(new PMC.Protocols.Address(65301), new ActionCommand((ushort)0));
                m_DeviceAction.SendToDeviceNoResponse(valueTuple.Item1, valueTuple.Item2);
                // Reconnects for LAN or PROFIBUS connections, with a six-second wait at progress
                // 80 to 90.
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.LAN || Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.PROFIBUS)
                {
                    m_DeviceAction.CloseCommunication();
                    ApplyDeviceSettings();
                    for (int i = 0; i < 6; i++)
                    {
                        Thread.Sleep(1000);
                        m_DeviceAction.ProgressBarDialog.SetCurrentProgress(80 + (i * 2));
                    }
                    CreateCommunication();
                }
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(95.0);
                // The reboot wait's result is ignored, and the method returns true regardless.
                m_DeviceAction.WaitForDeviceToReboot(90000);
            }
            return true;
        }

        /// <summary>
        /// Single-element check. The element value is taken before the read, because the read
        /// replaces the compound's TransportValue, which changes what the element reports.
        /// </summary>
        internal bool CheckProfinetData(string moduleName, string stationName, string diagName, PacDeviceAction.SlotInfo slotInfo)
        {
            Thread.Sleep(500);
            ICompound comCompound = Device.ParameterSetProperties.Get<ICompound>(moduleName);
            ICompoundElement comElement = Device.ParameterSetProperties.Get<ICompoundElement>(stationName);
            IParameterSetItemValue value = comElement.Value;
            ushort[] transportValues;
            if (!m_DeviceAction.ReceiveFromDevice(comCompound, out transportValues))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.ModbusExceptionError>();
                return false;
            }
            comCompound.TransportValue = transportValues;
            IParameterSetItemValue deviceValue = comElement.Value;
            // On mismatch, the previous value is put back. Firmware above 2.0.0 means Function >
            // 2, or Function 2 with Revision or ServicePack > 0; e.g. 2.0.1 takes that branch and
            // 2.0.0 does not. Newer firmware with diag counter 1 shows the after-V201 warning.
            // Other newer firmware sets a Modbus error, and older firmware shows the until-V201
            // warning.
            if (value.Value.ToString() != deviceValue.Value.ToString())
            {
                comElement.Value = value;
                if (slotInfo.Im0Data.SoftwareRevision.Function > 2 || (slotInfo.Im0Data.SoftwareRevision.Function == 2 && (slotInfo.Im0Data.SoftwareRevision.Revision > 0 || slotInfo.Im0Data.SoftwareRevision.ServicePack > 0)))
                {
                    comElement = Device.ParameterSetProperties.Get<ICompoundElement>(diagName);
                    if (comElement.Value.ToInt() == 1)
                    {
                        FeedbackHandler.Show(Resource.ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE, "",
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                        m_DeviceAction.Status.Reset();
                        return false;
                    }
                    m_DeviceAction.Status.SetError<DeviceActionError.ModbusExceptionError>();
                    return false;
                }
                FeedbackHandler.Show(Resource.ErrorMsgStationNameCannotBeWrittenUntilV201_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                m_DeviceAction.Status.Reset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Temporarily sets the station name to "x", sends the compound, then restores the value.
        /// Restoring in finally keeps the grid value even if the send throws. A failed send returns
        /// silently, without pulsing the coil or waiting.
        /// </summary>
        private void PreWriteProfinetModule(IAddress address, string slot, string bit, string last = "")
        {
            string propName = slot + "_PROFINET_StationName";
            string value = Device.ParameterSetProperties.Get<IProperty>(propName).Value.ToString();
            try
            {
                Device.ParameterSetProperties.Get<IProperty>(propName).SetValueRaw("x");
                // The cast requires `address` to be an ICompound at runtime; the caller passes
                // one.
                if (!m_DeviceAction.SendToDevice(address, new ActionCommand(((ICompound)(object)address).TransportValue)))
                {
                    return;
                }
            }
            finally
            {
                Device.ParameterSetProperties.Get<IProperty>(propName).SetValueRaw(value);
            }
            ModuleParamChanged(Device.ParameterSetChannels.Get<IAddress>("Local_Device_Diagnostics/LDD_" + bit),
                "Local_Device_Diagnostics/LDD_" + bit + "_" + last);
            // Fixed four-second pause after the diagnostics bit handling.
            Thread.Sleep(4000);
        }

        /// <summary>
        /// Multi-element check with the same firmware rules as the single-element overload. The
        /// first mismatching property decides the outcome, and the rest are not compared.
        /// </summary>
        protected bool CheckProfinetData(string moduleName, IEnumerable<string> propertyNames, string diagName, PacDeviceAction.SlotInfo slotInfo)
        {
            Thread.Sleep(500);
            // Values are captured before the read, because the read overwrites the compound's
            // TransportValue.
            Dictionary<string, IParameterSetItemValue> valueDictionary = new Dictionary<string, IParameterSetItemValue>();
            foreach (string propertyName in propertyNames)
            {
                ICompoundElement comElement = Device.ParameterSetProperties.Get<ICompoundElement>(propertyName);
                valueDictionary.Add(propertyName, comElement.Value);
            }
            ICompound comCompound = Device.ParameterSetProperties.Get<ICompound>(moduleName);
            ushort[] transportValues;
            if (!m_DeviceAction.ReceiveFromDevice(comCompound, out transportValues))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.ModbusExceptionError>();
                return false;
            }
            comCompound.TransportValue = transportValues;

            foreach (string propertyName in propertyNames)
            {
                ICompoundElement comElement = Device.ParameterSetProperties.Get<ICompoundElement>(propertyName);
                if (valueDictionary[propertyName].Value.ToString() != comElement.Value.ToString())
                {
                    // Restores the pre-read value, but only for this first mismatching property.
                    comElement.Value = valueDictionary[propertyName];
                    if (slotInfo.Im0Data.SoftwareRevision.Function > 2 || (slotInfo.Im0Data.SoftwareRevision.Function == 2 && (slotInfo.Im0Data.SoftwareRevision.Revision > 0 || slotInfo.Im0Data.SoftwareRevision.ServicePack > 0)))
                    {
                        comElement = Device.ParameterSetProperties.Get<ICompoundElement>(diagName);
                        if (comElement.Value.ToInt() == 1)
                        {
                            FeedbackHandler.Show(Resource.ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE, "",
                                PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                            m_DeviceAction.Status.Reset();
                            return false;
                        }
                        m_DeviceAction.Status.SetError<DeviceActionError.ModbusExceptionError>();
                        return false;
                    }
                    FeedbackHandler.Show(Resource.ErrorMsgStationNameCannotBeWrittenUntilV201_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    m_DeviceAction.Status.Reset();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the coil, waits 3 s, then polls the diagnostics compound until the named bit
        /// clears. A timeout retries after 500 ms; any other error returns immediately.
        /// retriesLeft-- &gt; 0 starting at 20 allows 21 passes. Callers cannot tell whether the
        /// bit cleared.
        /// </summary>
        protected void ModuleParamChanged(IAddress coin, string bit)
        {
            m_DeviceAction.Master.WriteSingleCoilNoResponse(coin, new ActionCommand(true));
            Thread.Sleep(3000);
            bool isBitSet = true;
            int retriesLeft = 20;
            ICompound comDiag = Device.ParameterSetChannels.Get<ICompound>("Local_Device_Status/DiagnosticsAndStatus");
            do
            {
                ushort[] transportValues;
                m_DeviceAction.ReceiveFromDevice(comDiag, out transportValues);
                if (m_DeviceAction.Status.IsProblematic)
                {
                    if (m_DeviceAction.Status.Error.Is<DeviceActionError.TimeoutError>())
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    comDiag.TransportValue = transportValues;
                    // `bit` is the full channel path of the diagnostics element.
                    isBitSet = Device.ParameterSetChannels.Get<ICompoundElement>(bit).Value.ToBool();
                    if (isBitSet)
                    {
                        Thread.Sleep(500);
                    }
                }
                if (!isBitSet)
                {
                    break;
                }
            }
            while (retriesLeft-- > 0);
        }

        /// <summary>
        /// step = 100 / waitSeconds, e.g. 6 s gives about 16.7 per one-second tick. A final step of
        /// 100 fills the bar. The loop runs synchronously on the main context via Send, with the
        /// stop button hidden.
        /// </summary>
        private void WaitForProfibusModulAfterDownload(double waitSeconds)
        {
            double step = 100.0 / waitSeconds;
            CommandProcessor.Instance.MainContext.Send(delegate
            {
                m_DeviceAction.ProgressBarDialog.ShowStopButton(false);
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(0.0,
                    Resource.ActUpdModulStillInitializing);
                DateTime stop = DateTime.Now.AddSeconds(waitSeconds);
                while (DateTime.Now < stop)
                {
                    m_DeviceAction.ProgressBarDialog.PerformStep(step);
                    Thread.Sleep(1000);
                }
                m_DeviceAction.ProgressBarDialog.PerformStep(100.0);
            });
        }

        /// <summary>
        /// Firmware "1.0" to "1.3" (exact ordinal match only) always allows writing. Otherwise the
        /// address is read-only when ProfibusModuleIsConnected reports true.
        /// </summary>
        private bool ProfibusAddressReadonly(string slotName = "Slot1")
        {
            if (string.Equals(Device.FirmwareRevision, "1.0", StringComparison.Ordinal) 
                || string.Equals(Device.FirmwareRevision, "1.1", StringComparison.Ordinal)
                || string.Equals(Device.FirmwareRevision, "1.2", StringComparison.Ordinal)
                || string.Equals(Device.FirmwareRevision, "1.3", StringComparison.Ordinal))
            {
                return false;
            }
            if (m_DeviceAction.ProfibusModuleIsConnected(slotName + "_ProfinetData", SlotInfo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the RS485 grid values into the connection settings. The address and response time
        /// are parsed as ushort, so non-numeric text throws FormatException. Baud rate and format
        /// are cast, so the grid must hold those types. The protocol is set only if present.
        /// </summary>
        private void ApplyRS438Settings(string slot)
        {
            Device.Handle.Communication.ModbusAddress = ushort.Parse(m_UiGridProperties.Invoke().First(x => x.Name.Equals("__" + slot + "_PacRS485_Address")).Value.ToString());
            PropertyGridProperty protocol = m_UiGridProperties.Invoke().FirstOrDefault(x => x.Name.Equals("__" + slot + "_PacRS485_Protocol"));
            if (protocol != null)
            {
                Device.Handle.Communication.Rs485.Protocol = (SerialProtocolType)protocol.Value;
            }
            Device.Handle.Communication.Rs485.BaudRate = (BaudRate)m_UiGridProperties.Invoke().First(x => x.Name.Equals("__" + slot + "_PacRS485_BaudRate")).Value;
            Device.Handle.Communication.Rs485.Format = (Format)m_UiGridProperties.Invoke().First(x => x.Name.Equals("__" + slot + "_PacRS485_BitSettings")).Value;
            Device.Handle.GetBody().ParameterSetProperties.Get<IProperty>(slot + "_PacRS485_ResponseTime").SetValueRaw(
                    ushort.Parse(m_UiGridProperties.Invoke().First(x => x.Name.Equals("__" + slot + "_PacRS485_ResponseTime")).Value.ToString()));
        }

        private void ApplyPBSettings(string slot)
        {
            // Parses as ushort, so an empty or non-numeric grid value throws FormatException.
            Device.Handle.Communication.Profibus.Address = ushort.Parse(m_UiGridProperties.Invoke().First(x => x.Name.Equals("__" + slot + "_PROFIBUSAddress")).Value.ToString());
        }

        /// <summary>
        /// Switches the host address only when the connection currently uses this module's old IP,
        /// i.e. the PC talks to the device through this module.
        /// </summary>
        private void ApplyPNSettings(string slot)
        {
            object ipAddress = m_UiGridProperties.Invoke().First(x => x.Name == "__" + slot + "_PROFINET_IPAddress").OldValue;
            // Equals(object) is true only if OldValue is a string with the same text.
            if (Device.Handle.Communication.Tcp.HostAddress.IpAddress.ToString().Equals(ipAddress))
            {
                Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(m_UiGridProperties.Invoke().First(x => x.Name == "__" + slot + "_PROFINET_IPAddress").Value.ToString());
            }
        }

        /// <summary>
        /// Same rule as ApplyPNSettings for the device's own IP, and the Ethernet protocol is
        /// updated along with it.
        /// </summary>
        private void ApplyDeviceSettings()
        {
            object ipAddress = m_UiGridProperties.Invoke().First(x => x.Name == "__IPAddress").OldValue;
            if (Device.Handle.Communication.Tcp.HostAddress.IpAddress.ToString().Equals(ipAddress))
            {
                Device.Handle.Communication.Tcp.HostAddress =
                    HostAddress.FromStorageString(m_UiGridProperties.Invoke().First(x => x.Name == "__IPAddress").Value.ToString());
                Device.Handle.Communication.Tcp.Protocol =
                    EthernetProtocolExtensions.FromStorageString(m_UiGridProperties.Invoke().First(x => x.Name == "__Protocol").Value.ToString());
            }
        }

        /// <summary>
        /// Logger for failures such as the PROFIBUS slave-address write.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
