using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    ///     Update the BlueModule to a specfic firmware version
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateBlueModuleDeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// The module type name is the key the base class uses to find the module; it must match
        /// the device's module type exactly.
        /// </summary>
        private const string m_ModuleName = "3WA_TUI600";
        private const string m_ModuleFwProperty = "Blue_IDENT_FW_REVISION";

        #region Constructors and Deconstructors

        /// <summary>
        ///     creates the parameter control for updating the BlueModule version
        /// </summary>
        [Annotations.UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        /// <summary>
        ///     constructor to create an instance of Update Blue module firmware version
        /// </summary>
        public UpdateBlueModuleDeviceFirmware(Device device, string actionText)
        : base(device, actionText)
        {
            // An empty role name is passed because this module has no communication role, unlike
            // the COM190 actions.
            ModuleName(m_ModuleName, m_ModuleFwProperty, "");
        }

        #endregion
    }
}
