namespace Siemens.Automation.PMC.PowerConfig.Properties
{
    /// <summary>
    /// The user settings of the main program, kept per user by the settings provider
    /// (user.config). Every key here is read or written by FormMain; the defaults are the
    /// kernel's own where the kernel has one.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public Settings()
        {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }

        /// <summary>
        /// A setting still at its default is saved as its default: Mono's provider writes every
        /// setting, one still at its default (never read, or read as its default) as an empty
        /// value, which the next start reads as "" (TestDeviceComPortName "" made every port a
        /// TD500 port).
        /// </summary>
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues)
            {
                if (value.PropertyValue != null && value.UsingDefaultValue)
                {
                    value.SerializedValue = value.Property.DefaultValue;
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FeatureToggle
        {
            get
            {
                return ((string)(this["FeatureToggle"]));
            }
            set
            {
                this["FeatureToggle"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IEC")]
        public global::Siemens.Automation.PMC.PhaseIdentifierType PhaseIdentifier
        {
            get
            {
                return ((global::Siemens.Automation.PMC.PhaseIdentifierType)(this["PhaseIdentifier"]));
            }
            set
            {
                this["PhaseIdentifier"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Celsius")]
        public global::Siemens.Automation.PMC.TemperatureUnitType TemperatureUnit
        {
            get
            {
                return ((global::Siemens.Automation.PMC.TemperatureUnitType)(this["TemperatureUnit"]));
            }
            set
            {
                this["TemperatureUnit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Culture
        {
            get
            {
                return ((string)(this["Culture"]));
            }
            set
            {
                this["Culture"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastProject
        {
            get
            {
                return ((string)(this["LastProject"]));
            }
            set
            {
                this["LastProject"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Xml)]
        public global::Siemens.Automation.PMC.Controls.DeviceSearch.Serial.SerialCommunicationParametersCollection LastKnownSerialParameters
        {
            get
            {
                return ((global::Siemens.Automation.PMC.Controls.DeviceSearch.Serial.SerialCommunicationParametersCollection)(this["LastKnownSerialParameters"]));
            }
            set
            {
                this["LastKnownSerialParameters"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsSerializeAsAttribute(global::System.Configuration.SettingsSerializeAs.Xml)]
        public global::Siemens.Automation.PMC.Controls.DeviceSearch.SearchDevices.Settings DeviceSearchSettings
        {
            get
            {
                return ((global::Siemens.Automation.PMC.Controls.DeviceSearch.SearchDevices.Settings)(this["DeviceSearchSettings"]));
            }
            set
            {
                this["DeviceSearchSettings"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DcpInterface
        {
            get
            {
                return ((string)(this["DcpInterface"]));
            }
            set
            {
                this["DcpInterface"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OpenLastProject
        {
            get
            {
                return ((bool)(this["OpenLastProject"]));
            }
            set
            {
                this["OpenLastProject"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowVersion
        {
            get
            {
                return ((bool)(this["ShowVersion"]));
            }
            set
            {
                this["ShowVersion"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DeviceFwCheck
        {
            get
            {
                return ((bool)(this["DeviceFwCheck"]));
            }
            set
            {
                this["DeviceFwCheck"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PcfgVersionCheck
        {
            get
            {
                return ((bool)(this["PcfgVersionCheck"]));
            }
            set
            {
                this["PcfgVersionCheck"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentProjects
        {
            get
            {
                return ((string)(this["RecentProjects"]));
            }
            set
            {
                this["RecentProjects"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point WindowLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["WindowLocation"]));
            }
            set
            {
                this["WindowLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024, 768")]
        public global::System.Drawing.Size WindowSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["WindowSize"]));
            }
            set
            {
                this["WindowSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WindowIsMaximized
        {
            get
            {
                return ((bool)(this["WindowIsMaximized"]));
            }
            set
            {
                this["WindowIsMaximized"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point PrintingFormLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["PrintingFormLocation"]));
            }
            set
            {
                this["PrintingFormLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size PrintingFormSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["PrintingFormSize"]));
            }
            set
            {
                this["PrintingFormSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintingFormIsMaximized
        {
            get
            {
                return ((bool)(this["PrintingFormIsMaximized"]));
            }
            set
            {
                this["PrintingFormIsMaximized"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CommunicationDelayForBreaker
        {
            get
            {
                return ((int)(this["CommunicationDelayForBreaker"]));
            }
            set
            {
                this["CommunicationDelayForBreaker"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CommunicationDelayForFlexibleAccess
        {
            get
            {
                return ((int)(this["CommunicationDelayForFlexibleAccess"]));
            }
            set
            {
                this["CommunicationDelayForFlexibleAccess"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DialogsToIgnore
        {
            get
            {
                return ((string)(this["DialogsToIgnore"]));
            }
            set
            {
                this["DialogsToIgnore"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int MaxNavigationStackSize
        {
            get
            {
                return ((int)(this["MaxNavigationStackSize"]));
            }
            set
            {
                this["MaxNavigationStackSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("101")]
        public int MaxNumberOfLoadedBodies
        {
            get
            {
                return ((int)(this["MaxNumberOfLoadedBodies"]));
            }
            set
            {
                this["MaxNumberOfLoadedBodies"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MaxNumberOfRecentMenuEntries
        {
            get
            {
                return ((int)(this["MaxNumberOfRecentMenuEntries"]));
            }
            set
            {
                this["MaxNumberOfRecentMenuEntries"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int MaxUndoStackSize
        {
            get
            {
                return ((int)(this["MaxUndoStackSize"]));
            }
            set
            {
                this["MaxUndoStackSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Siemens TD500")]
        public string TestDeviceComPortName
        {
            get
            {
                return ((string)(this["TestDeviceComPortName"]));
            }
            set
            {
                this["TestDeviceComPortName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TD400 Communication Port")]
        public string TestDevice400ComPortName
        {
            get
            {
                return ((string)(this["TestDevice400ComPortName"]));
            }
            set
            {
                this["TestDevice400ComPortName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int TimeoutForModbusRtu
        {
            get
            {
                return ((int)(this["TimeoutForModbusRtu"]));
            }
            set
            {
                this["TimeoutForModbusRtu"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3000")]
        public int TimeoutForModbusTcp
        {
            get
            {
                return ((int)(this["TimeoutForModbusTcp"]));
            }
            set
            {
                this["TimeoutForModbusTcp"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int TimeoutForStep7Response
        {
            get
            {
                return ((int)(this["TimeoutForStep7Response"]));
            }
            set
            {
                this["TimeoutForStep7Response"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int TimeoutForS7Dos
        {
            get
            {
                return ((int)(this["TimeoutForS7Dos"]));
            }
            set
            {
                this["TimeoutForS7Dos"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int TimeoutForTFTPCom
        {
            get
            {
                return ((int)(this["TimeoutForTFTPCom"]));
            }
            set
            {
                this["TimeoutForTFTPCom"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int TimeoutForIPLess
        {
            get
            {
                return ((int)(this["TimeoutForIPLess"]));
            }
            set
            {
                this["TimeoutForIPLess"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int TimeoutForBLE
        {
            get
            {
                return ((int)(this["TimeoutForBLE"]));
            }
            set
            {
                this["TimeoutForBLE"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("180000")]
        public int TimoutForSngFirmwareCommands
        {
            get
            {
                return ((int)(this["TimoutForSngFirmwareCommands"]));
            }
            set
            {
                this["TimoutForSngFirmwareCommands"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadLocation
        {
            get
            {
                return ((string)(this["DownloadLocation"]));
            }
            set
            {
                this["DownloadLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://support.example/powerconfig/PowerConfigUpdateInventory.xml")]
        public string UpdateXmlLocation
        {
            get
            {
                return ((string)(this["UpdateXmlLocation"]));
            }
            set
            {
                this["UpdateXmlLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://support.example/powerconfig/PowerConfigUpdateInventoryInternal.xml")]
        public string UpdateXmlLocationInternal
        {
            get
            {
                return ((string)(this["UpdateXmlLocationInternal"]));
            }
            set
            {
                this["UpdateXmlLocationInternal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProfibusAccessPoint
        {
            get
            {
                return ((string)(this["ProfibusAccessPoint"]));
            }
            set
            {
                this["ProfibusAccessPoint"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOption MassOperationOptionCompareConfigurationBeforeUpdate
        {
            get
            {
                return ((global::Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOption)(this["MassOperationOptionCompareConfigurationBeforeUpdate"]));
            }
            set
            {
                this["MassOperationOptionCompareConfigurationBeforeUpdate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOption MassOperationOptionCompareConfigurationAfterUpdate
        {
            get
            {
                return ((global::Siemens.Automation.PMC.Business.Devices.MassOperationOptions.MassOperationConsistencyCheckOption)(this["MassOperationOptionCompareConfigurationAfterUpdate"]));
            }
            set
            {
                this["MassOperationOptionCompareConfigurationAfterUpdate"] = value;
            }
        }
    }
}
