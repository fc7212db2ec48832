/*
 * Applies edited connection settings to a device in a fixed order: serial unit ID and line
 * parameters, then the Profibus address, then Profinet settings, then Ethernet IP settings.
 * Execute builds a helper from the ConnectionProperties delegate, reads the current settings, and
 * runs each protocol step only when a property for that protocol is present in the grid. Any step
 * that returns false stops the steps after it. Steps that change how the client itself reaches the
 * device close the connection, update the handle's communication settings and reopen it, so later
 * steps reach the device at its new address. A cancelled run leaves the device marked modified and
 * skips the change notification in FinalizeAction.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    [UsedImplicitly]
    public class ChangeConnection : BDSDeviceAction, IConnectionProperties
    {
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created anew at the start of each Execute; its ChangedParameters decides whether each
        /// write step sends anything at all.
        /// </summary>
        private ChangeConnectionHelper m_ChangeConnectionHelper;

        /// <summary>
        /// Called again on every lookup rather than cached. Grid names carry a two-character prefix
        /// that WriteDeviceCommParams strips with Substring(2) to get device property names.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        public ChangeConnection(Device device, string actionText) : base(device, actionText) { }

        /// <summary>
        /// Only the standard prompt is used here; unlike ResetEventLog, no write-protection check
        /// runs first.
        /// </summary>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress(10);
            m_ChangeConnectionHelper = new ChangeConnectionHelper(this, ConnectionProperties);
            // Must run before the write steps, because each of them consults the helper's
            // ChangedParameters.
            m_ChangeConnectionHelper.ReadConnectionSettings();

            // Modbus
            if (ConnectionProperties().Any(x => x.Name.Equals("__BDS_SERIAL_PORT1_UNITID")))
            {
                // A false result means the step failed or was cancelled, so Profibus, Profinet and
                // Ethernet settings are left untouched.
                if (!WriteRS485CommParams())
                    return;
            }

            // Profibus
            if (ConnectionProperties().Any(x => x.Name.Equals("__SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS")))
            {
                if (!WritePBCommParams())
                    return;
            }

            // Profinet -> parameter set
            if (ConnectionProperties().Any(x => x.Name.Equals("__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR")))
            {
                if (!WritePNCommParams())
                    return;
            }

            // Ethernet
            if (!WriteDeviceCommParams())
                return;

            // Reached only when every step either succeeded or had nothing to change.
            ProgressBarDialog.SetCurrentProgress(100);
        }

        protected override void FinalizeAction()
        {
            // Only a run that was not cancelled notifies listeners and runs the base finalization;
            // cancelling steps have already set the edit status to Modified.
            if (!Status.IsCancelled)
            {
                Device.TriggerParameterSetChanged();
                base.FinalizeAction();
            }
        }

        private void ApplyDeviceSettings()
        {
            // Points the client's TCP connection at the edited IP address. First throws if no
            // "__IPAddress" property exists. WaitForReboot calls this while the connection is
            // closed.
            Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(ConnectionProperties().First(x => x.Name == "__IPAddress").Value.ToString());
        }

        private void ApplyPBSettings()
        {
            // The value is parsed through its string form. For example, a value of 5 sets the
            // client's Profibus address to 5. Parse throws for text outside 0 to 65535.
            Device.Handle.Communication.Profibus.Address = ushort.Parse(ConnectionProperties().First(x => x.Name.Equals("__SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS")).Value.ToString());
        }

        private void ApplyRS438Settings()
        {
            // The boxed grid values are cast straight to BaudRate and Format, so they must hold
            // those enums or their underlying type, or the cast throws.
            Device.Handle.Communication.Rs485.BaudRate = (BaudRate) ConnectionProperties().First(x => x.Name.Equals("__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_TRANSFER_RATE")).Value;
            Device.Handle.Communication.Rs485.Format = (Format) ConnectionProperties().First(x => x.Name.Equals("__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_CONFIGURATION")).Value;

            // The response time goes into the device's parameter set as a raw value, not into the
            // client's communication settings.
            Device.Handle.GetBody().ParameterSetProperties.Get<IProperty>("BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_RESPONSETIME").SetValueRaw(ushort.Parse(ConnectionProperties().First(x => x.Name.Equals("__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_RESPONSETIME")).Value.ToString()));
        }

        /// <summary>
        /// Writes the Profinet PowerConfig compound and the scratchpad update when any listed
        /// Profinet field changed. Returns false when a send fails, or when the module is
        /// connected; in that case the action is cancelled and the device is left modified.
        /// </summary>
        private bool WritePNCommParams()
        {
            var parameters = new[]
            {
                "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR", "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SUBNET_IPV4_ADDR",
                "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_GATEWAY_IPV4_ADDR", "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SNTP_SERVER_IPV4_ADDR", "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_STATION_NAME"
            };
            if (m_ChangeConnectionHelper.ChangedParameters.Any(x => parameters.Any(y => x.Name == y)))
            {
                // The connection check uses the diagnostic counter property. While the module
                // counts as connected, the user is warned and nothing is written.
                if (ProfinetModuleIsConnected("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_DIAG_COUNTER"))
                {
                    FeedbackHandler.Show(
                        Resource.ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
                        PmcFeedbackBoxAcceptButton.OK);
                    Device.EditStatus = EditStatusEnum.Modified;
                    Status.IsCancelled = true;
                    return false;
                }

                var profinetProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig");
                // The whole compound is sent as one command built from its current transport
                // value, so all five fields go out together.
                if (!SendToDevice(profinetProperty, new ActionCommand(profinetProperty.TransportValue)))
                {
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(20);
                // The order matters: the compound write comes before the scratchpad update command
                // built for index 0.
                var updateScratchpads = DeviceCommandFactory.CreateUpdateScratchpad(Device, 0);
                if (!SendToDevice(updateScratchpads.Item1, updateScratchpads.Item2))
                {
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(25);
                // A fixed six-second pause that moves progress from 26 to 31, one step per second.
                for (int step = 0; step < 6; step++)
                {
                    Thread.Sleep(1000);
                    ProgressBarDialog.SetCurrentProgress(26 + step);
                }

                // The connection is rebuilt only when the client talks to the device over LAN; on
                // other interfaces the client's route does not depend on the Profinet IP.
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.LAN)
                {
                    CloseCommunication();

                    // for IP address Change the PMC me have to set the IP address also in the client application
                    // to enable the re-connection after the PMC has changed its IP address
                    // but only if the device-IpAddress was changed
                    var ipAddress = ConnectionProperties().First(x => x.Name == "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR").OldValue;
                    // The host switches to the new Profinet IP only if it currently equals the old
                    // value. For example, with host A, old value A and new value B, the client
                    // reconnects to B; a host on any other address stays as it is.
                    if (Device.Handle.Communication.Tcp.HostAddress.IpAddress.ToString().Equals(ipAddress))
                    {
                        Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(ConnectionProperties().First(x => x.Name == "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR").Value.ToString());
                    }


                    ProgressBarDialog.SetCurrentProgress(40);
                    PrepareCommunication();
                    EstablishCommunication();

                    WaitForDeviceToReboot(90000);
                }

                // Some profinet data are written, the rest must be read
                if (!m_ChangeConnectionHelper.CheckProfinetData("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_STATION_NAME",
                        "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_DIAG_COUNTER", m_SlotInfo[1]))
                {
                    // A failed check does not stop the action: it only marks the device modified,
                    // and the method still returns true.
                    Device.EditStatus = EditStatusEnum.Modified;
                }
            }
            // Also reached when no Profinet field changed, so this step always ends progress at
            // 50.
            ProgressBarDialog.SetCurrentProgress(50);
            return true;
        }

        /// <summary>
        /// Changes the Profibus address. Over a Profibus connection it uses S7DosConnection
        /// directly; over other interfaces it reads the PowerConfig compound, patches it and writes
        /// it back. Returns true at once when no change is reported. A final ProfibusAddressChanged
        /// check cancels the action if a change is still reported.
        /// </summary>
        private bool WritePBCommParams()
        {
            if (!ProfibusAddressChanged("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig", "SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS", 0))
                return true;

            ProgressBarDialog.SetCurrentProgress(20);

            // An address change is refused while the module reports a Profibus connection.
            if (ProfibusModuleIsConnected("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig", m_SlotInfo[1]))
            {
                FeedbackHandler.Show(Resource.ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                Device.EditStatus = EditStatusEnum.Modified;
                Status.IsCancelled = true;
                return false;
            }

            ProgressBarDialog.SetCurrentProgress(25);


            var profibusAddressProperty = Device.ParameterSetProperties.Get<ICompoundElement>("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS");
            // The new address comes from the device parameter set; ApplyPBSettings later takes the
            // client-side address from the grid.
            var profibusAddress = profibusAddressProperty.Value.ToInt();

            if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.PROFIBUS)
            {
                var currentProfibusAddress = Device.Handle.Communication.Profibus.Address;
                try
                {
                    // Moves the slave from the client's current address to the new one. The
                    // connection is then rebuilt at that address so the final check can still
                    // reach the device.
                    S7DosConnection.SetSlaveAddress(currentProfibusAddress, profibusAddress);
                }
                catch (S7DosException s7DosException)
                {
                    // Any S7DosException is logged, then cancels the action with the same warning
                    // the user sees elsewhere.
                    logger.ErrorFormat("Could not write profibus address: {0}", s7DosException);
                    Device.EditStatus = EditStatusEnum.Modified;
                    Status.IsCancelled = true;
                    FeedbackHandler.Show(Resource.ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(30);

                CloseCommunication();
                ApplyPBSettings();
                PrepareCommunication();
                EstablishCommunication();
            }
            else
            {
                var profibusProperty = Device.ParameterSetProperties.Get<ICompound>("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig");
                ushort[] dummy;

                // Reading first refreshes the compound's other fields from the device, so the
                // write-back changes only the address.
                if (!ReceiveFromDevice(profibusProperty, out dummy))
                {
                    return false;
                }

                profibusProperty.TransportValue = dummy;
                // The received transport value replaced the compound's contents, including the
                // address read earlier, so the new address is set again before sending.
                profibusAddressProperty.SetValueRaw(profibusAddress);

                ProgressBarDialog.SetCurrentProgress(30);

                if (!SendToDevice(profibusProperty, new ActionCommand(profibusProperty.TransportValue)))
                {
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(35);
                var updateScratchpads = DeviceCommandFactory.CreateUpdateScratchpad(Device, 0);
                if (!SendToDevice(updateScratchpads.Item1, updateScratchpads.Item2))
                {
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(40);
            }

            // If ProfibusAddressChanged still reports a change after the write, the user is warned
            // and the action is cancelled.
            if (ProfibusAddressChanged("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig", "SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS", 0))
            {
                FeedbackHandler.Show(Resource.ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                Device.EditStatus = EditStatusEnum.Modified;
                Status.IsCancelled = true;
                return false;
            }
            ProgressBarDialog.SetCurrentProgress(50);

            return true;
        }

        /// <summary>
        /// Writes the serial unit ID and then the line parameters when any of them changed. When
        /// the client itself uses the serial interface, it reconnects after each write so the next
        /// exchange matches the device's new settings.
        /// </summary>
        private bool WriteRS485CommParams()
        {
            var parameters = new[]
            {
                "__BDS_SERIAL_PORT1_UNITID", "__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_TRANSFER_RATE", 
                "__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_CONFIGURATION", "__BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_RESPONSETIME"
            };
            if (m_ChangeConnectionHelper.ChangedParameters.Any(x => parameters.Any(y => x.Name == y)))
            {
                // UnitId must be write without a response from device
                var deviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("BDS_SERIAL_PORT1_UNITID");
                // A false result ends this step and the rest of Execute.
                if (!SendToDeviceNoResponse(deviceProperty, new ActionCommand(deviceProperty.TransportValue)))
                {
                    return false;
                }

                ProgressBarDialog.SetCurrentProgress(28);

                Thread.Sleep(1000);     // aufgrund der (possible) nicht ausreichenden Bearbeitungstiefe im DBI der Devices muss hier eine Wartezeit eingefügt werden.
                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.RS232RS485)
                {
                    CloseCommunication();
                    // The client adopts the new unit ID before the line parameters are sent, since
                    // the device now answers at that address.
                    Device.Handle.Communication.ModbusAddress = ushort.Parse(ConnectionProperties().First(x => x.Name.Equals("__BDS_SERIAL_PORT1_UNITID")).Value.ToString());
                    PrepareCommunication();
                    EstablishCommunication();
                }

                ProgressBarDialog.SetCurrentProgress(30);

                // Baud rate, format, response time must be write without a response from device
                var compoundProperty = Device.ParameterSetProperties.Get<ICompound>("BDS_SERIAL_PORT1_PARAMETER");
                if (!SendToDeviceNoResponse(compoundProperty, new ActionCommand(compoundProperty.TransportValue)))
                {
                    return false;
                }

                if (Device.Handle.Communication.DeviceInterface == (int)DeviceIdentifier.RS232RS485)
                {
                    CloseCommunication();
                    // The client then adopts the new baud rate and format, and the response time
                    // is stored in the parameter set.
                    ApplyRS438Settings();
                    PrepareCommunication();
                    EstablishCommunication();
                }

                ProgressBarDialog.SetCurrentProgress(38);

                // A six-second settle pause; progress goes 40, 42 and so on up to 50.
                for (int step = 0; step < 6; step++)
                {
                    Thread.Sleep(1000);
                    ProgressBarDialog.SetCurrentProgress(40 + step * 2);
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the IP address, subnet mask and gateway when any of them changed, then the
        /// activation command, and waits for the device to come back. Progress moves through 50, 60
        /// and 70 per property, then 80 and 90.
        /// </summary>
        private bool WriteDeviceCommParams()
        {
            // first we must send all new ip parameters to device
            // than we communicate with UDC a ActivateIPConfiguration command
            // after this the device itself converts the parameter to registers, reboot and activate in the device
            double currentProgress = 50;
            var propNames = new[] { "__IPAddress", "__SubnetMask", "__Gateway" };
            if (m_ChangeConnectionHelper.ChangedParameters.Any(x => propNames.Any(y => x.Name == y)))
            {
                // All three properties are sent in a fixed order even if only one changed. A
                // failed send returns before activation.
                foreach (var propName in propNames)
                {
                    // For example, "__IPAddress" becomes "IPAddress".
                    var deviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>(propName.Substring(2));
                    if (!SendToDevice(deviceProperty, new ActionCommand(deviceProperty.TransportValue)))
                    {
                        return false;
                    }
                    ProgressBarDialog.SetCurrentProgress(currentProgress);
                    currentProgress += 10;
                }

                currentProgress = 80;
                ProgressBarDialog.SetCurrentProgress(currentProgress);

                var commands = DeviceCommandFactory.CreateActivateIPConfiguration(Device);
                // The result of the activation command is not checked; WaitForReboot alone decides
                // whether the step succeeds.
                SendToDeviceNoResponse(commands.Item1, commands.Item2);

                if (!WaitForReboot())
                {
                    return false;
                }
                currentProgress = 90;
                ProgressBarDialog.SetCurrentProgress(currentProgress);
            }
            return true;
        }

        /// <summary>
        /// Closes the connection, points it at the new IP address, waits 65000, then repeatedly
        /// tries to connect and ping. Returns true only if a ping succeeded.
        /// </summary>
        private bool WaitForReboot()
        {
            var success = false;
            ProgressBarDialog.SetCurrentProgress(0, Resource.ActUpdDev_RebootDev);
            CloseCommunication();        // we close the connection because the IP address can be changed
            ApplyDeviceSettings();

            // Wait for reboot
            Wait(65000);

            // The delegate returns Status.IsProblematic. Each failed ping closes the connection
            // again, so the next attempt starts from a closed state.
            PingWithFunction(() =>
            {
                PrepareCommunication();
                EstablishCommunication();

                if (PingDevice())
                {
                    success = true;
                }
                else
                {
                    CloseCommunication();
                }

                return Status.IsProblematic;
            },
            0, 
            100, 
            90000,
            500);

            return success;
        }
    }
}
