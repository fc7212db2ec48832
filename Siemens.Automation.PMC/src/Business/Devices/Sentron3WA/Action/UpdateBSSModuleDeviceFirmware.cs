using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    ///     Update the BSSModule to a specfic firmware version
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateBSSModuleDeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// Module type key for the breaker status module; a mismatch with the device description
        /// leaves the action without a target.
        /// </summary>
        private const string m_ModuleName = "3WA_BSS200";
        private const string m_ModuleFwProperty = "Bss_IDENT_FW_REVISION";

        #region Constructors and Deconstructors

        /// <summary>
        ///     creates the parameter control for updating the BSS module version
        /// </summary>
        [Annotations.UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        /// <summary>
        ///     constructor to create an instance of Update BSS module firmware version
        /// </summary>
        public UpdateBSSModuleDeviceFirmware(Device device, string actionText)
        : base(device, actionText)
        {
            // An empty role is passed since only communication modules are told apart by role.
            ModuleName(m_ModuleName, m_ModuleFwProperty, "");
        }

        #endregion
    }
}
