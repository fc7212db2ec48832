using Protocols = Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Hilfsfassade cost node, tariff (0303)
    /// </summary>
    public class TarifSwitch : PAC3200TDeviceAction {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the <see cref="TarifSwitch"/> class.
        /// 
        /// The one and only constructor.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public TarifSwitch(Device device, string actionText)
            : base(device, actionText) {
            // The dialog shows its own progress and the confirmation always passes.
            DisableProgressBar = true;
        }

        #endregion Constructors 

        #region Methods (2) 
        // Protected Methods (1) 

        /// <summary>
        /// Handles the confirmation for the action.
        /// Always returns <c>true</c>.
        /// </summary>
        /// <returns>Always <c>true</c>.</returns>
        protected override bool Confirmation() {
            return true;
        }

        // Public Methods (1) 

        /// <summary>
        /// Führt die Aktion aus.
        /// </summary>
        public override void Execute() {
            // The current tariff is read through the channel, and the switch goes to address
            // 60007. TwoValue limits the choice to two tariffs.
            var dialog = new TariffSwitchDialog(this,
                                                Device.ParameterSetChannels.
                                                       Get<Protocols.IAddress>("CostManagement/actual tariff"),
                                                new Protocols.Address(60007), true, TariffType.TwoValue);

            dialog.ShowDialog();

            // Reset so the dialog's communication errors do not become the action's status.
            Status.Reset();
        }

        #endregion Methods 
    }
}
