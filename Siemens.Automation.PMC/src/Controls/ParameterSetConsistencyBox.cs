using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Asks what to do when the project and the device differ around a firmware update: cancel,
    /// show the differences, go on without synchronising, or synchronise (before the update the
    /// device's values are loaded into the project, after it the project is loaded to the device)
    /// and go on.
    /// </summary>
    public class ParameterSetConsistencyBox : XtraForm
    {
        private ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus m_Result = ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.Cancel;

        private ParameterSetConsistencyBox(string deviceName, bool afterFirmwareUpdateMode)
        {
            Text = deviceName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ControlBox = false;
            ClientSize = new Size(420, 190);

            var label = new Label { Text = string.Format(Resource.DifferentConfigurations_CAT_MESSAGE, deviceName), Location = new Point(12, 12), Size = new Size(396, 48) };
            Controls.Add(label);
            AddButton(afterFirmwareUpdateMode ? Resource.MassOperationConsistencyCheckOptionLoadDifferencesToDevice : Resource.MassOperationConsistencyCheckOptionLoadDifferencesFromDevice,
                ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.SyncAndContinue, 66);
            AddButton(Resource.MassOperationConsistencyCheckOptionNone, ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.ContinueWithoutSync, 96);
            AddButton("Show differences", ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.ShowDifferences, 126);
            CancelButton = AddButton(Resource.MassOperationConsistencyCheckOptionCancel, ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.Cancel, 156);
        }

        private SimpleButton AddButton(string text, ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus result, int top)
        {
            var button = new SimpleButton { Text = text, Location = new Point(12, top), Size = new Size(396, 24) };
            button.Click += (sender, e) =>
            {
                m_Result = result;
                DialogResult = result == ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.Cancel ? DialogResult.Cancel : DialogResult.OK;
            };
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Shown on the main window's thread, as the feedback box is: the check runs on the action's worker.
        /// </summary>
        public static ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus Show(string deviceName, bool afterFirmwareUpdateMode)
        {
            var result = ParameterSetConsistencyCheckerStrategy.PSCCheckerStatus.Cancel;
            CommandProcessor.Instance.MainContext.Send(() =>
            {
                using (var box = new ParameterSetConsistencyBox(deviceName, afterFirmwareUpdateMode))
                {
                    box.ShowDialog();
                    result = box.m_Result;
                }
            });
            return result;
        }
    }
}
