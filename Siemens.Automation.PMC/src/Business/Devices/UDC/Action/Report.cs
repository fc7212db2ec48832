using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class Report : UDCDeviceAction
    {
        public Report( Device device, string text ) : base( device, text )
        {
            // the dialog is shown on the caller's (UI) thread, not behind a progress bar
            DisableProgressBar = true;
        }

        /// <summary>
        /// Opens a modal report dialog that blocks until the user closes it.
        /// </summary>
        public override void Execute()
        {
            using ( var fDialog = new EnergyValueReportDownload( this ) )
            {
                fDialog.ShowDialog();
            }
        }
    }
}
