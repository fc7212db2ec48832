/*
 * Base class for every ATC6500 action. It hands one shared static device identifier and one shared
 * register address map to ATC6x00DeviceAction, turns on COM3 support, turns off the layout check
 * and accepts any firmware.
 */
using System;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class ATC6500DeviceAction : ATC6x00DeviceAction
    {
        public static byte DeviceCode
        {
            get { return m_Identifier.DeviceCode; }
        }

        public static string DeviceOrderID
        {
            get { return m_Identifier.OrderID; }
        }

        public static ATC6x00RegisterAddressContainer AddressContainer
        {
            get
            {
                return m_AddressContainer;
            }
        }

        /// <summary>
        /// Static field initializers run before the first instance constructor, so both statics are
        /// already set when passed to the base.
        /// </summary>
        public ATC6500DeviceAction(Device device, string text)
            : base(device, text, m_Identifier, m_AddressContainer)
        {
            // Both flags are set only after the base constructor has returned, so code in the base
            // constructor still sees their earlier values.
            m_IsCOM3Supported = true;
            m_CheckLayout = false;
        }

        /// <summary>
        /// Always returns true, so no firmware version is rejected for this device.
        /// </summary>
        protected override bool ValidateFirmware()
        {
            return true;
        }

        /// <summary>
        /// One identifier is shared by every ATC6500 action; DeviceCode and DeviceOrderID read from
        /// it.
        /// </summary>
        private static readonly ATC6x00DeviceIdentifier m_Identifier = new ATC6x00DeviceIdentifier("ATC6500","3KC9000-8TL50","Siemens (42)", 119);
        /// <summary>
        /// Register addresses for the base class to use, e.g. Menu at 0x5000 and Parameter at
        /// 0x5002; the map is one shared instance, so a change affects every ATC6500 action.
        /// </summary>
        private static readonly ATC6x00RegisterAddressContainer m_AddressContainer = new ATC6x00RegisterAddressContainer
                                                                                    {
                                                                                        Menu = 0x5000,
                                                                                        Submenu = 0x5001,
                                                                                        Parameter = 0x5002,
                                                                                        ParameterContent = 0x5004,
                                                                                        DeviceExpansionModule = 0x20F1,
                                                                                        Password = 0x1FF6,
                                                                                        DeviceExpansionModule1 = 0x8061,
                                                                                        DeviceExpansionModule2 = 0x8062,
                                                                                        DeviceExpansionModule3 = 0x8063,
                                                                                    };
    }
}
