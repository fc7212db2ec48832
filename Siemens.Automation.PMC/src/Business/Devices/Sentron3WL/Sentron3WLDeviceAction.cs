/*
 * Base class for 3WL device actions, adding device identification and write-protection checks on
 * top of PacDeviceAction; it talks to the device through the PAC4200 Modbus masters and request
 * processor. DeviceValidation reads identity, trip unit, module and COM data into a shadow
 * parameter set and lets a DeviceValidationQuestion compare them with the project's parameters. If
 * the user agrees, or no question is needed, the online values are applied to the device
 * configuration. Subclasses use ConfirmationDialog or ConfirmOutputManualMode to ask before
 * acting, and IsDeviceWriteProtected caches its last reading in a field.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL {
	#region Using
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.XtraLayout;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using Siemens.Automation.PMC.Business.Properties;
	using Siemens.Automation.PMC.Business.Properties.TypeConverters;
	using Siemens.Automation.PMC.Controls;
	using Siemens.Automation.PMC.Protocols;
	using Siemens.Automation.PMC.Protocols.Modbus;
	using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
	using Siemens.Automation.PMC.Utils;
	using System.IO;
	using System.Windows.Forms;
	using System.ServiceModel;
	using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
	using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
	using Siemens.Automation.PMC.Controls.Cockpits.Security;
	using Siemens.Automation.PMC.Runtime;
	using Siemens.Automation.PMC.Properties;
	using DevExpress.XtraCharts;
	#endregion
	/// <summary>
	/// Access to base class for Sentron3WL actions
	/// </summary>
	public class Sentron3WLDeviceAction : PacDeviceAction {
		/// <summary>
		/// Holds the last write-protection result. It is returned unchanged when a read fails, so
		/// it stays false until a read succeeds.
		/// </summary>
		private bool m_IsDeviceWriteProtected;

		/// <summary>
		/// A separate Properties parameter set that receives most values read during validation.
		/// Those values are compared against ParameterSetProperties instead of being written into
		/// it directly.
		/// </summary>
		private readonly ParameterSetInstances m_ParameterSetPropertiesShadow;

        /// <summary>
        /// Only an exact empty string makes ConfirmationDialog return false without showing
        /// anything. The base class never sets this property, so it stays null.
        /// </summary>
        protected virtual string ConfirmationText { 
            get;
        }

        public Sentron3WLDeviceAction(Device device, string actionText)
			: base(device, actionText) {
			this.m_ParameterSetPropertiesShadow = new ParameterSetInstances(device, ParameterSetCategory.Properties, true);
			// Adds one step for each of the 21 PerformStep calls in DeviceValidation. Keep this
			// count matched when steps are added there or removed.
			this.CommunicationSetupSteps += 21;
		}

		/// <summary>
		/// Device validation dialog
		/// </summary>
		/// <returns>true, if device not identified yet</returns>
		public override bool DeviceValidation() {
			// The question receives both the project parameters and the shadow set. Its
			// Read/CheckDifference calls below feed IsDifferent, GetText and
			// ApplyOnlineDifferences at the end.
			DeviceValidationQuestion question = new DeviceValidationQuestion(
			                                                               this.Device.Text,
			                                                               this.Text,
			                                                               this.Device.ParameterSetProperties,
			                                                               this.m_ParameterSetPropertiesShadow);
			this.ProgressBarDialog.PerformStep();

			//IdentDetails_CompoundDummy2 + "ETU"
			if (! this.DoWithTag("ETU", () => question.ReadDifferenceCompound(this, "IdentDetails_CompoundDummy2", Tuple.Create("EnvSizeCircuitBreaker", "FrameSize"), Tuple.Create("EnvInterruptClass", "Aic")))) {
				return false;
			}
            this.ProgressBarDialog.PerformStep();

            IDeviceProperty envTripUnitName = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvTripUnitName");
			ushort[] receivedTransportValues;
			if (!this.ReceiveFromDevice(envTripUnitName, out receivedTransportValues)) {//ag AG#4，接收的是UINT16数据 ，下2句不用转换
				return false;
			}
			envTripUnitName.TransportValue = receivedTransportValues;

			int authorizedDeviceValueMask = 0;
			// Only the low byte of the first register is used as the type code. For example,
			// 0x0117 % 256 = 23, which selects mask 2 below.
			int envTripUnitNameValue = (byte)(receivedTransportValues[0] % 256);
			// The type code must agree with the device class. A 3WT code on a non-3WT device, or
			// the reverse, fails with DeviceChangedError before any further reads.
			if (Sentron3WLDevice.Is3WT(envTripUnitNameValue)) {
				if (!(this.Device is Sentron3WTDevice)) {
					this.Status.SetError<DeviceChangedError>();
					return false;
				}
			} else {
				if (this.Device is Sentron3WTDevice) {
					this.Status.SetError<DeviceChangedError>();
					return false;
				}
			}

			// Maps the type code to the value compared under "ETU". Codes 10 to 12, 15, 16, 18 to
			// 20 and any unlisted code leave the mask at 0.
			switch (envTripUnitNameValue) {
				case 4:
				case 5:
				case 6:
				case 7:
					authorizedDeviceValueMask = 1;
					break;
				case 23:
					authorizedDeviceValueMask = 2;
					break;
				case 43:
					authorizedDeviceValueMask = 8;
					break;
				case 44:
					authorizedDeviceValueMask = 9;
					break;
				case 17:
					authorizedDeviceValueMask = 3;
					break;
				case 8:
				case 9:
					authorizedDeviceValueMask = 4;
					break;
				case 21:
					authorizedDeviceValueMask = 5;
					break;
				case 13:
				case 14:
					authorizedDeviceValueMask = 6;
					break;
				case 22:
					envTripUnitName = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("EnvHardSoftTripUnit");
					if (!this.ReceiveFromDevice(envTripUnitName, out receivedTransportValues)) {
						return false;
					}

					envTripUnitName.TransportValue = receivedTransportValues;
					var version = envTripUnitName.Value.ToVersion();
					if (version.Version != null && version.Version.CompareTo((new Version("1.0.5.0"))) >= 0) {
						authorizedDeviceValueMask = 100;
					}
					else {
					    authorizedDeviceValueMask = 7;
					}
                    break;
				case 10:
				case 11:
				case 12:
				case 15:
				case 16:
				case 18:
				case 19:
				case 20:
					//DynamikElectronic253,DynamikElectronic
					break;
			}


			question.CheckDifference(authorizedDeviceValueMask, "ETU");

			this.ProgressBarDialog.PerformStep();
            //EnvRatingPlug_In + 104
            if (!question.ReadDifferenceDeviceProperty(this, "EnvRatingPlug", "In")) {
				return false;
			}
            this.ProgressBarDialog.PerformStep();
			// Read "EnvPol" - required to determine AG Bug reported by FF "Use transport value instead of value if value is object than ushort"
			if (!this.DoWithTag("ETU", () => question.ReadDifferenceCompound(this, "IdentDetails_CompoundDummy3", Tuple.Create("EnvPol", "Poles")))) {
				return false;
			}
            this.ProgressBarDialog.PerformStep();
            if (!question.ReadDifferenceDeviceProperty(this, "EnvLL", "Ue")) {
				return false;
			}
            this.ProgressBarDialog.PerformStep();

			// Read "EnvICWLine" - required to determine AG Bug reported by FF "Use transport value instead of value if value is object than ushort"
			if (!this.DoWithTag("ETU", () => question.ReadDifferenceCompound(this, "EnvICWLine", Tuple.Create("EnvICWLine_ICW", "ICW")))) {
				return false;
			}
            this.ProgressBarDialog.PerformStep();

            // COM still holds the project's configured value at this point; it is overwritten from
            // the device further down. A value of 0 selects the GFModule_COM15 layout and anything
            // else selects GFModule. In both, the ground fault flag is bit 0x40, so an element
            // value of 65 (0x41) gives true and 1 gives false.
            if (this.Device.ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 0) {
				if (!question.ReadDifferenceCompound(this, "GFModule_Dummy15", Tuple.Create<string, string, Func<string, bool>>("GFModule_COM15", "GroundFaultModule", x => Convert.ToInt32(x).IsSet(0x40)))) {
					return false;
				}
			} else {
				if (!question.ReadDifferenceCompound(this, "GFModule_Dummy", Tuple.Create<string, string, Func<string, bool>>("GFModule", "GroundFaultModule", x => Convert.ToInt32(x).IsSet(0x40)))) {
					return false;
				}
			}
            this.ProgressBarDialog.PerformStep();

            // Only a failed read aborts here. The received words are not stored as TransportValue
            // but are set unscaled, after the byte-swapped 32-bit conversion.
            envTripUnitName = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("StatusCubicleBusModule");
			if (!this.ReceiveFromDevice(envTripUnitName, out receivedTransportValues)) {
				return false;
			}
			// prepare for conversion: swap values due to "en mismatch" AG bug; required to also check COM existance
			// get the compound value
			envTripUnitName.Value.SetUnscaledValue(TransportValueConverter.TransportValueToInt32_BytesSwaped(receivedTransportValues), envTripUnitName.Scale);
			int moduleValue = envTripUnitName.Value.ToInt();
            this.ProgressBarDialog.PerformStep();
            // Each CheckDifference tests one bit of the swapped word. For example, a word of
            // 0x00001004 reports BSS and ModulZSI as present and every other module listed as
            // absent.
            question.CheckDifference(moduleValue.IsSet(0x400000), "Metering Fct.");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x1000), "BSS");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x20000), "BDA");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x0004), "ModulZSI");
			this.ProgressBarDialog.PerformStep();
			question.CheckDifference(moduleValue.IsSet(0x4000), "ModulDI #1");
            this.ProgressBarDialog.PerformStep(); 
            question.CheckDifference(moduleValue.IsSet(0x800), "ModulDI #2");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x2000), "ModulDO #1");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x400), "ModulDO #2");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x200000), "ModulAO #1");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x100000), "ModulAO #2");
            this.ProgressBarDialog.PerformStep();
            question.CheckDifference(moduleValue.IsSet(0x100), "ModulConfOutput");
            this.ProgressBarDialog.PerformStep();
            if (! question.ReadDifferenceCompound(this, "ControlEnableDPWrite_Dummy", Tuple.Create("ControlEnableDPWrite", "WriteProtection"))) {
				return false;
			}
            this.ProgressBarDialog.PerformStep(); 
			/*
			 * Das Geraet wird als Anderes Geraet gemeldet
			 * 
			 ==================================================
			 * 
			 Die Geräteseriennummer stimmt nicht überein.
             Geräteseriennummer: 000000000000000005979626
             In der Projektierung eingestellte Art an Seriennummer:SentronPAC4200PAC4200000000000000005927153, SentronPAC4200PAC4100000000000000005927153, 
			 
			 ==================================================
			 
			 Deshalb fuer dieses Problem eine Extraabfrage durchgefuehrt
			 */

            IDeviceProperty envIdentCircuitBreaker = this.m_ParameterSetPropertiesShadow.Get("EnvIdentCircuitBreaker").GetShadow<IDeviceProperty>();
			// This identity check is optional: a failed read skips it, and a false from
			// VerifyAction cancels the action.
			if (this.ReceiveFromDevice(envIdentCircuitBreaker, out receivedTransportValues)) {
				envIdentCircuitBreaker.TransportValue = receivedTransportValues;

				if (!this.VerifyAction(null, envIdentCircuitBreaker.Value.ToString())) {
					this.Status.IsCancelled = true;
					return false;
				}
			}

            // A failed read of the presence compound aborts validation. ComModulePresent is read
            // from the shadow element only after the compound's transport value has been set.
            ICompound statusCubicleBusModulePresent = this.m_ParameterSetPropertiesShadow.Get<ICompound>("StatusCubicleBusModulePresent");
			if (!this.ReceiveFromDevice(statusCubicleBusModulePresent, out receivedTransportValues)) {
			    return false;
			}
			statusCubicleBusModulePresent.TransportValue = receivedTransportValues;
			bool supportCOM = this.m_ParameterSetPropertiesShadow.Get<ICompoundElement>("ComModulePresent").Value.ToBool();
        
                // COM is set on the project's parameters directly, not on the shadow, and before
                // the user answers the dialog below.
                IProperty comProperty = this.Device.ParameterSetProperties.Get<IProperty>("COM");
			// A nonzero first word of ControlInOutComBoxEx_PropertyByte means COM35, and then the
			// first four characters of the firmware version are compared. Otherwise a nonzero
			// Baudrate_PropertyByte means COM16, and anything else means COM15. Read failures here
			// do not abort; a null result falls through to the next choice.
			if (supportCOM) {
			    IDeviceProperty controlInOutComBox_PropertyByte = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("ControlInOutComBoxEx_PropertyByte");
                IDeviceProperty versionFirmwareBinary;
                this.ReceiveFromDevice(controlInOutComBox_PropertyByte, out receivedTransportValues);
                if (receivedTransportValues != null && receivedTransportValues[0] > 0) {
					comProperty.SetDropDownValue("COM_COM35");//COM_COM35

					 versionFirmwareBinary = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("VersionFirmwareBinary");
                    this.ReceiveFromDevice(versionFirmwareBinary, out receivedTransportValues);
					if (receivedTransportValues != null) {
						DeviceProperty.SetTransportValue(this.Device, versionFirmwareBinary, receivedTransportValues);
						question.CheckDifference(versionFirmwareBinary.Value.ToString().Substring(0, 4), "COM35 firmware version");
					}
				} else {
					IDeviceProperty baudrate_PropertyByte = this.m_ParameterSetPropertiesShadow.Get<IDeviceProperty>("Baudrate_PropertyByte");
				    this.ReceiveFromDevice(baudrate_PropertyByte, out receivedTransportValues);
					if (receivedTransportValues != null && receivedTransportValues[0] > 0) {
						comProperty.SetDropDownValue("COM_COM16");
					} else {
						comProperty.SetDropDownValue("COM_COM15");
					}
				}
			} else {
				comProperty.SetDropDownValue("COM_NoCOM");
			}

			// Defaults to Yes, so the online values are applied without asking when
			// CheckConfiguration is off, nothing differs or the action is stopped. Only a No in
			// the main-thread dialog cancels.
			DialogResult dlgResult = DialogResult.Yes;
			if (this.CheckConfiguration && question.IsDifferent && !this.Status.IsStopped) {
				this.DoInMainThread(() => dlgResult = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(), PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning));
			}
			if (dlgResult == DialogResult.Yes) {
                question.ApplyOnlineDifferences();
                this.Device.AdjustParameter();
            }
            else {
				this.Status.IsCancelled = true;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs the action with the tag on Device.Tags inside one BeginUpdate scope and returns the
		/// action's result. The cleanup lambda removes the tag only if it was absent before, so a
		/// tag the device already had is kept.
		/// </summary>
		private bool DoWithTag(string tag, Func<bool> action) {
			bool hasTag = this.Device.Tags.Contains(tag);
			using (this.Device.Tags.BeginUpdate()) {
				using (new Siemens.Automation.PMC.Utils.Disposable(() => {
					if (!hasTag) {
						this.Device.Tags.Remove(tag);
					}
				})) {
					this.Device.Tags.Add(tag);
					return action();
				}
			}
		}

		/// <summary>
		/// Create modbus request processor.
		/// </summary>
		/// <param name="master"></param>
		/// <returns>ModbusRequestProcessor</returns>
		protected override ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master) {
			// 3WL communication reuses the PAC4200 Modbus request processor and the PAC4200 serial
			// and TCP masters created by these three overrides.
			return new PAC4200ModbusRequestProcessor(master);
		}

		protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport) {
			return new PAC4200ModbusSerialMaster(modbusAddress, transport);
		}

		protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, Siemens.Automation.PMC.Protocols.Modbus.IModbusTransport transport) {
			return new PAC4200ModbusTcpMaster(modbusAddress, transport);
		}

		/// <summary>
		/// 展示确认窗口
		/// </summary>
		/// <returns></returns>
		protected bool ConfirmationDialog() {
			string confirmText = ConfirmationText;
            if (confirmText == string.Empty) {
                return false;
            }
		    DialogResult result = FeedbackHandler.Show(confirmText, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question);

			// Any answer other than Yes marks the action cancelled as well as returning false.
			if (result != DialogResult.Yes) {
				this.Status.IsCancelled = true;
			}
            return result == DialogResult.Yes;
		}

        /// <summary>
        /// 确认提示，提示是否确认切换到手动模式
        /// </summary>
        /// <returns></returns>
        protected bool ConfirmOutputManualMode() {
			// COM value 3 uses the COM35 channels under DS161, and values 0 and 1 use the DS51
			// channels. Any other value, or a user output mode that needs no switch, falls through
			// to StandardConfirmation.
			int comDeviceValue = this.Device.ParameterSetProperties.Get<IProperty>("COM").Value.ToInt();
			if (comDeviceValue == 3) {
				// Addition for COM35 AL001410
				IRuntimeInfo channel = this.Device.ParameterSetChannels.Get<IRuntimeInfo>("DS161/ControlInOutComBox_COM35");
				var value = channel.GetChannelValue();
				// UpdateData is called with the fetched value before LastValueEventArgs supplies
				// the raw mode. The text shown in the message is formatted from the fetched value
				// itself.
				channel.UpdateData(value);
				IRuntimeInfo channelUserMode = this.Device.ParameterSetChannels.Get<IRuntimeInfo>("DS161/ControlInOutComBox/StatUserOutMode_COM35");
				string rawValue = channelUserMode.ToOnlineValue(channel.LastValueEventArgs, RuntimeDisplayValue.RawValue);
				// Raw modes 0 and 2 trigger the question. A Yes writes the single word 0x20 to
				// address 0xA11A, dataset 0xA1, index 0x19, and returns true without any standard
				// confirmation.
				if (rawValue == "0" || rawValue == "2") {
					//Ask to put in manual mode

					string values = channelUserMode.ToOnlineValue(value, RuntimeDisplayValue.Default);
					DialogResult dlgResult = DialogResult.Cancel;
					this.DoInMainThread(() => dlgResult = FeedbackHandler.Show(string.Format(Resource.ConfirmMsgSwitchToManualMode_CAT_MESSAGE, values, this.Text), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question));
					if (dlgResult != DialogResult.Yes) {
						this.Status.IsCancelled = true;
					} else {
						ushort addr = 0xA11A, datasetIndex = 0xA1, propIndex = 0x19, data = 0x20;
						this.SendToDevice(new Address(addr, datasetIndex, propIndex), new ActionCommand(new ushort[] { data }));
					}
					return dlgResult == DialogResult.Yes;
				}
			} else if (comDeviceValue == 0 || comDeviceValue == 1) {
				IRuntimeInfo channel = this.Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/ControlInOutComBox");
				var value = channel.GetChannelValue();
				channel.UpdateData(value);
				IRuntimeInfo channelUserMode = this.Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/ControlInOutComBox/StatUserOutMode");
				DialogResult dlgResult = DialogResult.Cancel;
				string values = channelUserMode.ToOnlineValue(value, RuntimeDisplayValue.Default);
				string rawValue = channelUserMode.ToOnlineValue(channel.LastValueEventArgs, RuntimeDisplayValue.RawValue);
				// On this path only raw mode 0 asks, and a Yes returns true without sending
				// anything to the device.
				if (rawValue == "0") {
					//Ask to put in manual mode
					this.DoInMainThread(() => dlgResult = FeedbackHandler.Show(string.Format(Resource.ConfirmMsgSwitchToManualMode_CAT_MESSAGE, values, this.Text), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question));
					if (dlgResult != DialogResult.Yes) {
						this.Status.IsCancelled = true;
					}
					return dlgResult == DialogResult.Yes;
				}
			}
			return base.StandardConfirmation();
		}

		/// <summary>
		/// 判断设备是否写保护
		/// </summary>
		/// <returns></returns>
		protected override bool? IsDeviceWriteProtected() {
            ushort[] transportValues;
			if (this.ReceiveFromDevice(this.WriteProtectionStatus, out transportValues)) {
	            // A first word of 0 clears the flag without storing the transport value. Any other
	            // word is stored in the project's compound and counts as protected unless it
	            // equals 1; for example, 1 gives false and 2 gives true.
	            if (transportValues[0] == 0) {
                    m_IsDeviceWriteProtected = false;
                }
                else {
                    this.WriteProtectionStatus.TransportValue = transportValues;
                    m_IsDeviceWriteProtected = (Math.Abs(this.WriteProtectionStatus.TransportValue[0] - 1) > 0.0001);
                }
            }
            return m_IsDeviceWriteProtected;
		}

        /// <summary>
        /// Looked up from the project's ParameterSetProperties on every access, never from the
        /// shadow set.
        /// </summary>
        internal ICompound WriteProtectionStatus {
            get {
                return this.Device.ParameterSetProperties.Get<ICompound>("ControlEnableDPWrite_Dummy");
            }
        }

	}
}
