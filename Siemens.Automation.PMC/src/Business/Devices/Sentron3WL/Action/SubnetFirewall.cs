namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Cockpits.Security;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The subnet firewall protection.
    /// </summary>
    internal class SubnetFirewall : Sentron3WLDeviceAction, IProtectionCommand
    {
        #region Constants

        /// <summary>
        /// The CN c_ command address.
        /// </summary>
        internal const ushort c_CommandAddress = 0xA10F;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether Silent.
        /// </summary>
        public bool Silent { get; set; }

        /// <summary>
        /// Gets or sets the set protection.
        /// </summary>
        public ushort SetProtection { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SubnetFirewall"/> class.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        public SubnetFirewall(Device device, string text) : base(device, text)
        {
            // The dialog, not a progress bar, is the feedback for this action.
            this.DisableProgressBar = true;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Execute Method
        /// </summary>
        public override void Execute()
        {  
            // Silent mode writes SetProtection directly with no dialog, so the caller must set
            // SetProtection before Execute.
            if (!this.Silent)
            {
                // The dialog gets the same command address as c_CommandAddress.
                var dlg = new SubnetFirewallDialog(this, this.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection"), 0xA10F);
                dlg.ShowDialog();
                // The dialog reports its own outcome, so any status left from it is cleared to
                // keep the action from ending as failed.
                this.Status.Reset();
            }
            else
            {       
                var protection = this.SetProtection;
                // The command is two words: a leading 0 followed by the protection value.
                SendToDevice(new Address(0xA10F), new ActionCommand(new ushort[] { 0, protection }));
            }
        }

        #endregion
    }
}
