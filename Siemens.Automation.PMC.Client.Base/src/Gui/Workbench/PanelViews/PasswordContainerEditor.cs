/*
 * Edits a user's password property in a property grid through a modal dialog. GetEditStyle asks
 * for the modal style whenever a context is given. EditValue opens the password form for the user
 * behind the edited PropertyTable and hands it the logged-in user and the current password. Only
 * an OK result replaces the value with the form's encrypted password, and the form is disposed
 * either way.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
	public class PasswordContainerEditor : UITypeEditor
	{
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null)
                return base.GetEditStyle(context);
            else 
                return UITypeEditorEditStyle.Modal;
        }

		#region UITypeEditor Members

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            if (context != null && provider != null)
            {
                IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (wfes != null)
                {
                    // Assumes the edited instance is a PropertyTable whose Entity is a User; other
                    // types make the casts throw.
                    PropertyTable propertyTable = (PropertyTable)context.Instance;

                    Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement.User loginUser = propertyTable.ActiveProjectContainer.ServerConnectorMng.LoginUser;
                    Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement.User userToChange = 
                        (Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement.User) propertyTable.Entity;

                    // Create the form or control 
                    PasswordContainerForm fooForm = new PasswordContainerForm();
                    fooForm.LoginUser = loginUser;
                    fooForm.User = userToChange;
                    fooForm.OldPassword = userToChange.Password;

                    if (wfes.ShowDialog(fooForm) == DialogResult.OK)
                    {
                        value = fooForm.EncryptedPassword;
                    }
                    fooForm.Dispose();
                }
            }
			// The base editor returns the value unchanged, so a cancelled dialog keeps the old
			// password.
			return base.EditValue (context, provider, value);
		}


		#endregion
	}
}
