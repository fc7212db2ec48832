using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    ///     Update the ComModuleB to a specfic firmware version
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateCOM190ModuleBDeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// Same module type as the role A action; the role B property and role name below are what
        /// keep the two apart.
        /// </summary>
        private const string m_ModuleName = "3WA_COM190";
        private const string m_ModuleFwProperty = "ComRoleB_IDENT_FW_REVISION";
        /// <summary>
        /// Must stay paired with the role B firmware property, or the revision read would belong to
        /// a different module than the one updated.
        /// </summary>
        private static string m_ComIomRoleName = "3WA_COM190RoleB";

        #region Constructors and Deconstructors

        /// <summary>
        ///     creates the parameter control for updating the ComModuleB version
        /// </summary>
        [Annotations.UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        /// <summary>
        ///     constructor to create an instance of Update Com module B firmware version
        /// </summary>
        public UpdateCOM190ModuleBDeviceFirmware(Device device, string actionText)
        : base(device, actionText)
        {
            // The role name is passed so the base class can pick the role B module among modules
            // of the same type.
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }

        #endregion
    }
}
