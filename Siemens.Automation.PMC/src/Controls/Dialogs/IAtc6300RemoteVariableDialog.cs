/*
 * Dialog over a list of remote variables. The list and an activating flag are settable,
 * SelectedVariable is read-only, and ShowDialog comes from IDialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    public interface IAtc6300RemoteVariableDialog : IDialog
    {
        bool IsActivating { get; set; }
        List<ATC6x00RemoteVariable> RemoteVariables { get; set; }
        ATC6x00RemoteVariable SelectedVariable { get; }
    }
}
