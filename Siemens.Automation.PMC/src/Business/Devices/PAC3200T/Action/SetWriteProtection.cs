using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Action available via cockpit.
    /// 
    /// Portion of the whole special command
    /// </summary>
    public class SetWriteProtection : PAC3200TDeviceAction, IProtectionCommand {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the <see cref="SetWriteProtection"/> class.
        /// 
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="text">The text.</param>
        public SetWriteProtection(Device device, string text) : base(device, text) {
            // The interactive path shows its own dialog, so no progress bar is needed.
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
                var dialog = new SetProtectionDialog(this,
                                                     Device.ParameterSetChannels
                                                         .Get<ICompoundElement>("Global_Device_Status/GDS_Bit6_"),
                                                     Device.ParameterSetChannels
                                                         .Get<ICompoundElement>("Local_Device_Status/LDS_Bit7_"));

                // If Init fails, the user is told the device is busy and no dialog opens.
                if (dialog.Init()) {
                    dialog.ShowDialog();
                } else {
                    FeedbackHandler.Show(Resource.ProtectionDeviceIsBusy_CAT_MESSAGE, String.Empty,
                                         PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
                                         PmcFeedbackBoxAcceptButton.OK);
                }
                dialog.Dispose();

                // Reset so errors from the dialog's own communication are not reported as the
                // action's result.
                Status.Reset();
            } else {
                // In silent mode SetProtection holds the raw mode word, written with a leading 0.
                ushort pw = SetProtection;
                SendToDevice(new Address(0xFF0B), new ActionCommand(new ushort[] {0, pw}));
            }
        }

        #endregion Methods 
    }
}
