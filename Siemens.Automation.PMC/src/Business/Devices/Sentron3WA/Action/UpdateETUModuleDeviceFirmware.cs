using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    ///     Update the ETUModule to a specfic firmware version
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateETUModuleDeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// Module type key for the trip unit; the firmware property below must belong to the same
        /// module.
        /// </summary>
        private const string m_ModuleName = "3WA_ETU600";
        private const string m_ModuleFwProperty = "Etu_IDENT_FW_REVISION";

        #region Constructors and Deconstructors

        /// <summary>
        ///     creates the parameter control for updating the ETU module version
        /// </summary>
        [Annotations.UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        /// <summary>
        ///     constructor to create an instance of Update ETU module firmware version
        /// </summary>
        public UpdateETUModuleDeviceFirmware(Device device, string actionText)
        : base(device, actionText)
        {
            // An empty role name is passed because the trip unit is a single module without a
            // communication role.
            ModuleName(m_ModuleName, m_ModuleFwProperty, "");
        }

        #endregion
    }
}
