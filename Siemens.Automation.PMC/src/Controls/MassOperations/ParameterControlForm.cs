using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// The Device menu's way to a command that takes its files only as a mass operation's parameter: a firmware package
    /// whose action picks no file itself (no IFirmwareFilePath of its own, e.g. a PAC3100's or COM800's Update firmware). The
    /// parameter page the mass operation shows for the device's type (its static CreateParameterControl) is shown in a
    /// box with OK and Cancel; OK hands the page's parameter to the action as its MassOperationParameter.
    /// </summary>
    public class ParameterControlForm : Form
    {
        private readonly FirmwareFilesControl m_ParameterControl;
        private readonly Button m_Ok;

        private ParameterControlForm(FirmwareFilesControl parameterControl, string text)
        {
            m_ParameterControl = parameterControl;
            Text = text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            m_Ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = parameterControl.IsValid };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(m_Ok);
            Size size = parameterControl.GetPreferredSize(Size.Empty);
            ClientSize = new Size(Math.Max(size.Width, 480), size.Height + buttons.GetPreferredSize(Size.Empty).Height);
            parameterControl.Dock = DockStyle.Fill;
            Controls.Add(parameterControl);
            Controls.Add(buttons);
            AcceptButton = m_Ok;
            CancelButton = cancel;
            parameterControl.ValidationEvent += (s, e) => m_Ok.Enabled = parameterControl.IsValid;
        }

        /// <summary>
        /// Whether the action, or an action class it derives from, is itself an IFirmwareFilePath (it chooses its file when
        /// run without a mass operation); a family's base action that is one for all its actions does not count.
        /// </summary>
        private static bool PicksItsOwnFile(Type actionType)
        {
            for (Type type = actionType; type != null && type.Namespace == actionType.Namespace; type = type.BaseType)
            {
                if (typeof(IFirmwareFilePath).IsAssignableFrom(type) && (type.BaseType == null || !typeof(IFirmwareFilePath).IsAssignableFrom(type.BaseType)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False when the user cancels the page; otherwise true, with the initialisation that hands the action the page's
        /// parameter, or null when the command needs no page.
        /// </summary>
        public static bool GetParameter(Device device, Command command, out Action<DeviceAction> initDeviceAction)
        {
            initDeviceAction = null;
            Type actionType = DeviceAction.GetTypeByCommandCompareId(command.CompareId, device.Handle.TypeId);
            if (actionType == null || PicksItsOwnFile(actionType))
            {
                return true;
            }

            MethodInfo createParameterControl = actionType.GetMethod("CreateParameterControl");
            var parameterControl = (createParameterControl != null ? createParameterControl.Invoke(null, new object[] { device.Handle.TypeId }) : null) as FirmwareFilesControl;
            if (parameterControl == null)
            {
                return true;
            }

            using (var form = new ParameterControlForm(parameterControl, command.ActionText))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }

            IParameterControl parameter = parameterControl;
            initDeviceAction = x => x.MassOperationParameter = parameter.GetParameter(x as PacDeviceAction);
            return true;
        }
    }
}
