/*
 * Dialog that exposes its list of digital outputs read-only; ShowDialog comes from IDialog.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    public interface IChangingDigitalOutputsDialog : IDialog
    {
        List<DigitalOutputInstance> DigitalOutputCollection { get; }
    }
}
