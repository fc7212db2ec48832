using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    ///     Update the ComModuleA to a specfic firmware version
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateCOM190ModuleADeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// Both communication actions share this module type, so only the role and the firmware
        /// property tell role A apart from role B.
        /// </summary>
        private const string m_ModuleName = "3WA_COM190";
        private const string m_ModuleFwProperty = "ComRoleA_IDENT_FW_REVISION";
        /// <summary>
        /// The role name chooses which of the two COM190 modules gets the update, so it must stay
        /// paired with the role A firmware property.
        /// </summary>
        private const string m_ComIomRoleName = "3WA_COM190RoleA";

        #region Constructors and Deconstructors

        /// <summary>
        ///     creates the parameter control for updating the ComModuleA version
        /// </summary>
        [Annotations.UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        /// <summary>
        ///     constructor to create an instance of Update Com module A firmware version
        /// </summary>
        public UpdateCOM190ModuleADeviceFirmware(Device device, string actionText)
        : base(device, actionText)
        {
            // The role name is passed here so the base class can pick the role A module among
            // modules of the same type.
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }

        #endregion
    }
}
