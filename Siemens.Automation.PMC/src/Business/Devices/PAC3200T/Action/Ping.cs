using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Checks that the connected device is a PAC3200T and keeps its IM0 identification data for
    /// other code to query.
    /// </summary>
    public class Ping : PAC3200TDeviceAction, IIM0DataProvider {
        #region Fields (1) 

        /// <summary>
        /// Stays NullData until Execute has run.
        /// </summary>
        private IMData m_Im0Data = IMData.NullData;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        ///               Initializes a new instance of the <see cref="Ping" /> class.
        ///              
        ///               The one and only constructor.
        /// 
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The text.</param>
        public Ping(Device device, string text)
            : base(device, text) {
        }

        #endregion Constructors 

        #region Properties (1) 

        IMData IIM0DataProvider.Im0Data {
            get { return m_Im0Data; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        /// <summary>
        /// 	<para>
        /// 			Checks the password requirements for the action. If <c>true</c> is returned the action is disabled in the device context menu
        /// 			if no password configured.</para>
        /// 	<para>
        /// 			Overridable, default is <c>false</c> so password configuration is enforced.</para>
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if password configuration required; otherwise, <c>false</c>.
        /// </returns>
        public override bool CheckPasswordRequirement() {
            // Always true, so this check never disables the ping in the context menu.
            return true;
        }

        /// <summary>
        ///               Führt den Ping durch.
        ///              
        /// </summary>
        public override void Execute() {
            // A type mismatch is recorded as a hardware configuration error, not thrown; m_Im0Data
            // holds whatever the check returned.
            if (!CheckDeviceType("PAC3200T", out m_Im0Data)) {
                Status.SetError<WrongHardwareConfigurationError>();
            }
        }

        #endregion Methods 
    }
}
