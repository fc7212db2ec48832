using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Interactive runs let a dialog drive the firewall setting; silent runs write SetProtection
    /// directly.
    /// </summary>
    internal class SubnetFirewall : PAC3200TDeviceAction, IProtectionCommand {
        #region Constants (1)
        /// <summary>
        /// The dialog is given the same address as the silent path, so both write to one register.
        /// </summary>
        internal const ushort c_CommandAddress = 0xF616;
        #endregion Constants

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="SubnetFirewall"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The text.</param>
        public SubnetFirewall(Device device, string text) : base(device, text) {
            DisableProgressBar = true;
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets or sets a value indicating whether the action dialogs should be suppressed.
        /// </summary>
        /// <value><c>true</c> if silent; otherwise, <c>false</c>.</value>
        public bool Silent { get; set; }

        /// <summary>
        /// Gets or sets the protection mode.
        /// </summary>
        /// <value>The protection mode.</value>
        public ushort SetProtection { get; set; }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        /// <summary>
        /// Führt die Aktion aus.
        /// </summary>
        public override void Execute() {
            if (!Silent) {
                var dialog = new SubnetFirewallDialog(this,
                                                      Device.ParameterSetProperties.
                                                          Get<IDeviceProperty>("SubnetFirewallProtection"),
                                                      c_CommandAddress);

                dialog.ShowDialog();
                dialog.Dispose();

                // Status is reset after the dialog so that the dialog's reads and writes do not
                // decide the outcome.
                Status.Reset();
            } else {
                // The silent write sends SetProtection after a leading 0 word.
                ushort pw = SetProtection;
                SendToDevice(new Address(c_CommandAddress), new ActionCommand(new ushort[] {0, pw}));
            }
        }

        #endregion Methods 
    }
}
