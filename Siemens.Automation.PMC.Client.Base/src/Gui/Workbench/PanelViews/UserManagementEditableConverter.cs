using System;
using System.ComponentModel;

using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Converter fuer Text box, if string should be writable or readonly
    /// </summary>   
    public class UserManagementEditableConverter : StringConverter
    {
        /// <summary> 
        /// if property is writable true, false no
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Typing is allowed only when an online server is present and the logged-in user has
            // the PowerOperator right.
            bool result = false;//false if writing should not be allowed
            if (context.Instance is PropertyTable && ((PropertyTable)context.Instance).ActiveProjectContainer.ServerConnectorMng.OnlineServer != null)
            {
                object loggedIn = ((PropertyTable)context.Instance).ActiveProjectContainer.ServerConnectorMng.OnlineServer.ServerConnector.Session.LoggedInUser;

                // A missing session user or one of another type keeps the field read-only.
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
