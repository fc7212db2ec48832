/*
 * Offers the inherited drop-down list only to a logged-in user with the power-operator right;
 * every other member comes from DropDownConverter.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class UserManagementDropDownConverter : DropDownConverter
    {
        /// <summary>
        /// Sollen Standardwerte unterstützt werden true, sonst falsch
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            bool result = false;//false if writing should not be allowed
            // Without an online server there is no session to ask for the user, so the list stays
            // off.
            if (context.Instance is PropertyTable && ((PropertyTable)context.Instance).ActiveProjectContainer.ServerConnectorMng.OnlineServer != null)
            {
                object loggedIn = ((PropertyTable)context.Instance).ActiveProjectContainer.ServerConnectorMng.OnlineServer.ServerConnector.Session.LoggedInUser;

                // A logged-in user of any type other than User leaves the result false.
                if (loggedIn is User)
                {
                    User loggedInUser = (User)loggedIn;

                    if (loggedInUser.HasTheRight(UserRightEnum.UserRole_PowerOperator))
                        result = true;
                    else
                        result = false;
                }
            }
            return result;
        }
    }
}
