using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Properties;
using System.Windows.Forms;
using System.Globalization;
using System.Text;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL
{
    /// <summary>
    /// DeviceAction for Sentron3VLs
    /// Contains all device actions since they are (nearly) all hardware dependent.
    /// </summary>
    public class Sentron3VLDeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Handles loading/saving of values from/to the "ParameterSetProperties" hierarchy. 
        /// </summary>
        private readonly ParameterSetInstances m_ParameterSetPropertiesShadow;

        /// <summary>
        /// Initializes a new instance of the <see cref="Sentron3VLDeviceAction"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action Text.</param>
        public Sentron3VLDeviceAction(Device device, string actionText) : base(device, actionText)
        {
            // A separate instance of the Properties category is used for the hardware reads, so
            // raw device values are decoded there and not in the device configuration, which is
            // compared and changed only at the end.
            m_ParameterSetPropertiesShadow = new ParameterSetInstances(device, ParameterSetCategory.Properties, true);
            // Adds 8 to the communication setup steps, one for each PerformStep call in
            // DeviceValidation, so the progress bar reaches its end.
            CommunicationSetupSteps += 8;
        }

        /// <summary>
        /// Is called to verify and correct configuration before device change only.
        /// </summary>
        public override bool DeviceValidation()
        {
            ProgressBarDialog.PerformStep(1);

            // COM module codes used throughout: 0 = COM10, 1 = COM11, 2 = COM20, 3 = COM21.
            int iComModule;
            // get COM module installed
            if (!GetComAndEnvTripUnitName(out int iEnvTripUnitName, out iComModule))
                return false;
            ProgressBarDialog.PerformStep(1);

            // get GF ground fault support
            if (!GetGroundFaultSupport(iComModule, iEnvTripUnitName, out bool bGroundFault))
                return false;
            ProgressBarDialog.PerformStep(1);

            // get the environment trip unit module information
            if (!GetMarketType(iComModule, out var iNorm))
                return false;
            ProgressBarDialog.PerformStep(1);

            // Needs the market and ground fault results, so it must run after both reads above.
            int iETUValue = GetEtuType(iNorm, iEnvTripUnitName, bGroundFault);

            ushort[] deviceProperty;
            // check device type with COM
            if (iComModule != 3)
            {
                // check device type
                IDeviceProperty types = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Type");

                if (!ReceiveFromDevice(types, out deviceProperty))
                    return false;

                // Setting TransportValue decodes the raw registers, so Value must not be read
                // before this assignment.
                types.TransportValue = deviceProperty;
                if (types.Value.ToString().Trim() != "SENTRON VL")
                {
                    Status.SetError<DeviceChangedError>();
                    return false;
                }
            }
            ProgressBarDialog.PerformStep(1);

            short iNeutralSensor = 0;
            // check neutral sensor setting.
            if (iComModule != 3 && iComModule != 2)
            {
                // Read NeutralSensor1
                IDeviceProperty neutralSensor1 = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("NeutralSensor_Dummy");

                if (!ReceiveFromDevice(neutralSensor1, out deviceProperty))
                    return false;

                neutralSensor1.TransportValue = deviceProperty;
                IProperty neutralSensor = m_ParameterSetPropertiesShadow.Get<IProperty>("NeutralSensor1");
                iNeutralSensor = neutralSensor.Value.ToShort();
            }
            else
            {
                //Read NeutralSensor2
                IDeviceProperty neutralSensor2 = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("NeutralSensor2_Dummy");

                // A failed NeutralSensor2 read does not abort validation; the sensor count then
                // stays 0.
                if (ReceiveFromDevice(neutralSensor2, out deviceProperty))
                {
                    neutralSensor2.TransportValue = deviceProperty;
                    IProperty neutralSensor = m_ParameterSetPropertiesShadow.Get<IProperty>("NeutralSensor2");

                    if (neutralSensor.Value.ToShort() == 0)
                        iNeutralSensor = 0;
                    else
                        iNeutralSensor = 1;
                }
            }
            ProgressBarDialog.PerformStep(1);

            //Read ControlEnableDPWrite from the hardware
            IDeviceProperty cntrEnaDPWrte = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("ControlEnableDPWrite_Dummy");

            if (!ReceiveFromDevice(cntrEnaDPWrte, out deviceProperty))
                return false;

            cntrEnaDPWrte.TransportValue = deviceProperty;
            // Reads the decoded value of the ControlEnableDPWrite property after its raw transport
            // value was set.
            int iDPWriteValue = m_ParameterSetPropertiesShadow.Get<IProperty>("ControlEnableDPWrite").Value.ToInt();
            ProgressBarDialog.PerformStep(1);

            // Collects one line per difference. An empty builder at the end means hardware and
            // configuration match, and no dialog is shown.
            StringBuilder sb = new StringBuilder(2000);

            // Is the module of the hardware COM the same as in the configuration?
            IProperty property = this.Device.ParameterSetProperties.Get<IProperty>("COM");

            if (iComModule != property.Value.ToShort())
            {
                // FindItemByValueMember relies on the drop-down holding an entry for every COM
                // code from 0 to 3.
                var com = property.DropDownCollection;
                // COM setting isn't compatible with the actually used system
                sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsModulePluggedInSlot, sb.Length > 0), this.Device.Text, com.FindItemByValueMember(iComModule.ToString(CultureInfo.InvariantCulture)).Text, this.Device.PropertiesAccess.GetText("COM"), "");
            }

            // do we have a trip unit out of the communication module?
            bool isETUavailable = iETUValue != 0;

            // if we have a trip unit from the com module
            if (isETUavailable == true)
            {
                // compare trip unit from CM with configured one
                if (iETUValue != this.Device.ParameterSetProperties.Get<IProperty>("ETU").Value.ToInt())
                {
                    // The ETU drop-down is indexed directly by the ETU value, so its items must
                    // stay ordered by value.
                    ParameterSetItem item = (ParameterSetItem)this.Device.ParameterSet.DictionaryDropDown["CONFIG ETU"].Items[iETUValue];
                    sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsModulePluggedInSlot, sb.Length > 0), this.Device.Text, item.Text, this.Device.PropertiesAccess.GetText("ETU"), "");
                }
            }
            //configuration indicates en ETU but there is no such module
            else if (this.Device.ParameterSetProperties.Get<IProperty>("ETU").Value.ToInt() != 0)
            {
                sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsModuleNotPlugged, sb.Length > 0), this.Device.Text, this.Device.PropertiesAccess.GetText("ETU"));
            }

            //Compare the amount of the neutral sensors.
            IProperty neutralProperty = this.Device.ParameterSetProperties.Get<IProperty>("Neutral");

            if (iNeutralSensor != neutralProperty.Value.ToShort())
            {
                //if we are here, there is a different amount of neutral sensors, so we have to check if it is not zero.
                if (iNeutralSensor != 0)
                {
                    // Different neutral sensor setting -> correction of configuration
                    sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsNeutralSensor, sb.Length > 0), this.Device.Text);
                }
                else
                {
                    // Different neutral sensor setting -> correction of configuration
                    sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsNoNeutralSensor, sb.Length > 0), this.Device.Text);
                }
            }

            bool bDPWriteEnable = iDPWriteValue != 0;

            // Compare DataProtocolSettings.
            IProperty dataProtectionProp = this.Device.ParameterSetProperties.Get<IProperty>("WriteProtection");

            // The configuration counts any value other than "0" as enabled, so only the
            // enabled/disabled state is compared, not the exact number.
            if (bDPWriteEnable != (dataProtectionProp.Value.ToString() != "0"))
            {
                var dpWrite = dataProtectionProp.DropDownCollection;
                // Different setting for DP-Write enable -> correction of configuration
                sb.AppendFormat(FeedbackComposer.FormatNewline(Resource.DetailsDPWriteEnable, sb.Length > 0), this.Device.Text, dpWrite.FindItemByValueMember(iDPWriteValue.ToString(CultureInfo.InvariantCulture)).Text);

            }
            ProgressBarDialog.PerformStep(1);

            string strCatalogTripUnit = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvCatalogTripUnit").Value.ToString();
            // The trip unit identity check runs only when a catalog string was read earlier, which
            // happens only for COM modules 0 and 1.
            if (strCatalogTripUnit.IsNotNullOrEmpty())
            {
                IDeviceProperty property1 = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvIdentTripUnit");
                // Read ident string from device
                if (ReceiveFromDevice(property1, out deviceProperty))
                {
                    property1.TransportValue = deviceProperty;
                    // A mismatch that the user rejects cancels the validation before any
                    // configuration change is offered.
                    if (!VerifyAction(strCatalogTripUnit, property1.Value.ToString()))
                    {
                        Status.IsCancelled = true;
                        return false;
                    }
                }
            }
            if (sb.Length > 0)
            {
                // The dialog and the configuration writes run on the UI thread. The cancel flag
                // set there is checked afterwards on this thread.
                DoInMainThread(() =>
                {
                    sb.AppendFormat(Environment.NewLine + Resource.ModifyConfigurationDecision_CAT_MESSAGEDETAILS, Text);
                    string message = string.Format(Resource.DifferentConfigurationsQuestion_CAT_MESSAGE, this.Device.Text, Text);
                    var buttonId = DialogResult.Yes;
                    // When CheckConfiguration is off, the answer defaults to Yes and the
                    // configuration is adjusted without asking.
                    if (CheckConfiguration)
                    {
                        buttonId = FeedbackHandler.Show(message, sb.ToString(), PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    }
                    if (buttonId == DialogResult.Yes)
                    {
                        // fill the "COM" property with the wrong value helps later to find this
                        // error and to allow the hardware for correction.
                        this.Device.ParameterSetProperties.Get<IProperty>("COM").SetValueRaw(iComModule);
                        if (isETUavailable)
                        {
                            // so we existing ETU value removed again, so the trip unit should have the value as STW device
                            this.Device.ParameterSetProperties.Get<IProperty>("ETU").SetValueRaw(iETUValue);
                        }
                        else
                        {
                            // so we existing ETU value removed again, so the trip unit should have the value as STW device
                            this.Device.ParameterSetProperties.Get<IProperty>("ETU").SetValueRaw(0);
                        }
                        // Both branches store the detected count; a count of 0 clears the neutral
                        // setting.
                        if (iNeutralSensor != 0)
                        {
                            // fill the neutral property with number of sensor, so the 3VL has the same number of sensors
                            this.Device.ParameterSetProperties.Get<IProperty>("Neutral").SetValueRaw(iNeutralSensor);
                        }
                        else
                        {
                            // fill the neutral property with zero, so the 3VL will neither have a neutral sensors!
                            this.Device.ParameterSetProperties.Get<IProperty>("Neutral").SetValueRaw(0);
                        }
                        if (bDPWriteEnable)
                        {
                            // fill the data protection property with enabled state, so the 3VL will have the same state
                            this.Device.ParameterSetProperties.Get<IProperty>("WriteProtection").SetValueRaw(1);
                        }
                        else
                        {
                            // fill the data protection property with disabled state, so the 3VL will also be disabled
                            this.Device.ParameterSetProperties.Get<IProperty>("WriteProtection").SetValueRaw(0);
                        }

                        // Called once after all raw values are set, so dependent parameters are
                        // recalculated from the final state.
                        this.Device.AdjustParameter();
                    }
                    else
                    {
                        Status.IsCancelled = true;
                    }
                });

                // Set either by a "No" answer in the dialog or earlier by the trip unit
                // verification.
                if (Status.IsCancelled == true)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This reads the content of SDR. If we work by Step7 or Dos we read only one word. Working with
        /// packMan or TIA we read both words.
        /// Here we have an intermediate step by using TIA. There we could us COM10 for 3/4 pole and
        /// COM21 for 2 pole. The first attempt is the read COM21 address -
        /// then we have a 2 pole or 4pole version.
        /// If no response we have the COM10 installed. Then address 0 and 1 can be read.
        ///
        /// So working with Step7 and Dos we can only have COM0.
        /// Working with TIA or packMan we, can have COM0 and COM2. 
        /// </summary>
        /// <param name="iEnvTripUnitName">Enviroment tripunit name.</param>
        /// <param name="iComModule">COM module.</param>
        /// <returns>true if we could read out the needed values, otherwise false</returns>
        protected bool GetComAndEnvTripUnitName(out int iEnvTripUnitName, out int iComModule)
        {
            // Tag changes are batched inside these update scopes, so the COM tag added below takes
            // effect when the scopes close.
            using (Device.Tags.BeginUpdate())
            using (Device.ReadOnlyTags.BeginUpdate())
            {
                // The outputs are zeroed first, so a failed read returns false with 0 for both the
                // trip unit name and the COM module.
                iEnvTripUnitName = 0;
                iComModule = 0;

                ushort[] deviceProperty;

                // Without a Step7 or S7-DOS interface the COM21 address is tried first; success
                // gives COM module 3, a failed read falls back to COM module 1.
                if ((Step7Interface == null && S7DosInterface == null))
                {
                    IDeviceProperty envTripUnitName = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvTripUnitNameCOM21");
                    // Read value for EnvTripUnitName
                    this.Device.Tags.Add("COM21");
                    // The COM21 tag is set before the read so that the COM21 address is used; when
                    // the read fails, the tag is replaced by COM11 and the plain EnvTripUnitName
                    // address is read instead.
                    if ((ReceiveFromDevice(envTripUnitName, out deviceProperty) == false))
                    {
                        this.Device.Tags.Remove("COM21");
                        this.Device.Tags.Add("COM11");

                        //There are no logon privileges (Step7 and DOS) 
                        envTripUnitName = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvTripUnitName");
                        if (!ReceiveFromDevice(envTripUnitName, out deviceProperty))
                            return false;
                        envTripUnitName.TransportValue = deviceProperty;
                        // Without logon privileges only the low byte of the first register holds
                        // the trip unit name; the high byte is dropped.
                        iEnvTripUnitName = deviceProperty[0] & 0xFF;
                        iComModule = 1;
                    }
                    else
                    {
                        envTripUnitName.TransportValue = deviceProperty;
                        // On COM21 the trip unit name is in the high byte of the first register,
                        // so 0x1B00 yields 27.
                        iEnvTripUnitName = (deviceProperty[0] >> 8) & 0xFF;
                        iComModule = 3;
                    }
                }
                else
                {
                    IDeviceProperty envTripUnitName = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvTripUnitName");
                    if (!ReceiveFromDevice(envTripUnitName, out deviceProperty))
                        return false;
                    envTripUnitName.TransportValue = deviceProperty;
                    iEnvTripUnitName = deviceProperty[0] & 0xFF;

                    // With Step7 or S7-DOS, the FunctionGroup read decides between COM10 (0) and
                    // COM20 (2); a failed read there also counts as COM20.
                    if (IsCOM10Detected() == true)
                    {
                        iComModule = 0;
                        this.Device.Tags.Add("COM10");
                    }
                    else
                    {
                        iComModule = 2;
                        this.Device.Tags.Add("COM20");
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Checks whether a ground fault module is installed on the trip unit.
        /// </summary>
        /// <param name="iComModule">COM module.</param>
        /// <param name="iEnvTripUnitName">Enviroment tripunit name.</param>
        /// <param name="bGroundFault">true we have a ground fault module, otherwise false.</param>
        /// <returns>true if we could read out the needed values, otherwise false.</returns>
        private bool GetGroundFaultSupport(int iComModule, int iEnvTripUnitName, out bool bGroundFault)
        {
            bGroundFault = false;
            // A trip unit name of 0 skips the read entirely and reports no ground fault module,
            // yet still returns success.
            if (iEnvTripUnitName != 0)
            {
                IDeviceProperty gfAddress = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("GFModule_Dummy");

                ushort[] deviceProperty;
                // check GF support
                if (iComModule != 3)
                {
                    if (!ReceiveFromDevice(gfAddress, out deviceProperty))
                        return false;
                    gfAddress.TransportValue = deviceProperty;
                    // Bit 6 (mask 64) of GFModule1 marks a ground fault module, e.g. a value of
                    // 0x45 has the bit set.
                    if ((m_ParameterSetPropertiesShadow.Get<IProperty>("GFModule1").Value.ToByte() & 64) == 64)
                    {
                        bGroundFault = true;
                    }
                }
                else
                {
                    if (!ReceiveFromDevice(gfAddress, out deviceProperty))
                        return false;
                    gfAddress.TransportValue = deviceProperty;
                    IProperty gfProperty = m_ParameterSetPropertiesShadow.Get<IProperty>("GFModule2");
                    // avoid cast from int to bool
                    bGroundFault = (gfProperty.Value.ToByte() != 0);
                }
            }
            return true;
        }

        /// <summary>
        /// Check if the catalog name contains an "J" for US market on env trip unit.
        /// </summary>
        /// <param name="iComModule">COM module.</param>
        /// <param name="iNorm">0: for the unknown, 1: for the J market and 2: for Europe.</param>
        /// <returns>true if we could read out the needed values, otherwise false.</returns>
        protected bool GetMarketType(int iComModule, out int iNorm)
        {
            iNorm = 0;

            // check Catalog name of installed trip unit on the COM10 and identify markets.
            if (iComModule == 0 || iComModule == 1)
            {
                IDeviceProperty envProperty = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvCatalogTripUnit");

                ushort[] deviceProperty;
                if (!ReceiveFromDevice(envProperty, out deviceProperty))
                    return false;
                envProperty.TransportValue = deviceProperty;

                string strSelMLFB = envProperty.Value.ToString();

                // The tenth character (index 9) of the catalog string picks the market: 'C' gives
                // 2, 'J' gives 1, anything else or a string shorter than 10 gives 0.
                if (strSelMLFB.Length >= 10)
                {
                    if (strSelMLFB[9] == 'C' || strSelMLFB[9] == 'c')
                        iNorm = 2;
                    else if (strSelMLFB[9] == 'J' || strSelMLFB[9] == 'j')
                        iNorm = 1;
                }

            }

            return true;
        }

        /// <summary>
        /// Gets the type of the etu.
        /// </summary>
        /// <param name="iNorm">The market type.</param>
        /// <param name="iEnvTripUnitName">Name of the i env trip unit.</param>
        /// <param name="bGroundFault">if set to <c>true</c> [b ground fault].</param>
        /// <returns>System.Int32.</returns>
        private static int GetEtuType(int iNorm, int iEnvTripUnitName, bool bGroundFault)
        {
            // Maps the trip unit name read from the device to the value of the configured "ETU"
            // property. For example, name 28 with a ground fault module gives 4, and without one
            // gives 3.
            switch (iEnvTripUnitName)
            {
                case 27: // 31EC010
                    return bGroundFault ? 2 : 1;
                case 28: // 31EC020
                    return bGroundFault ? 4 : 3;
                case 29: // 31EE130
                case 32: // 31EE13P
                    return 5;
                case 30: // 31ND010
                    return bGroundFault ? 12 : 11;
                case 31: // 31ND020
                    return bGroundFault ? 14 : 13;
                case 15: // 31EC230/31ND230
                case 33:  // 31EC23P/31ND23P
                    // Unknown market (0) and Europe (2) both map to 6/7; only market 1 maps to
                    // 9/10. The ground fault flag picks the higher value of each pair.
                    if (iNorm == 0 || iNorm == 2)
                    {
                        return bGroundFault ? 7 : 6;
                    }
                    if (iNorm == 1)
                    {
                        return bGroundFault ? 10 : 9;
                    }
                    // Reached only for an iNorm outside 0..2, which yields "no ETU".
                    return 0;
                case 16: // 31EC250/31ND250
                case 34: // 31EC25P/31ND25P
                case 36: // 31EG250
                    return 8;
                case 35: //31EE200
                    return bGroundFault ? 16 : 15;
                case 37: //31EG25P
                    return 17;
                // An unlisted trip unit name yields 0, which the caller treats as "no ETU
                // available".
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Creates the modbus request processor.
        /// </summary>
        /// <param name="master">The master.</param>
        /// <returns>ModbusRequestProcessor.</returns>
        protected override ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master)
        {
            return new PAC4200ModbusRequestProcessor(master);
        }

        /// <summary>
        /// Creates the serial master.
        /// </summary>
        /// <param name="modbusAddress">The modbus address.</param>
        /// <param name="transport">The transport.</param>
        /// <returns>ICommunicationMaster.</returns>
        protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new PAC4200ModbusSerialMaster(modbusAddress, transport);
        }

        /// <summary>
        /// Creates the TCP master.
        /// </summary>
        /// <param name="modbusAddress">The modbus address.</param>
        /// <param name="transport">The transport.</param>
        /// <returns>ICommunicationMaster.</returns>
        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new PAC4200ModbusTcpMaster(modbusAddress, transport);
        }

        private bool IsCOM10Detected()
        {
            ushort[] deviceProperty;
            IDeviceProperty resolver = m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("FunctionGroup");
            if ((ReceiveFromDevice(resolver, out deviceProperty) == false))
            {
                return false;
            }

            resolver.TransportValue = deviceProperty;
            ICompoundElement element = m_ParameterSetPropertiesShadow.Get<ICompoundElement>("FunctionGroup_COM10");
            if (element.Value.ToString() == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
