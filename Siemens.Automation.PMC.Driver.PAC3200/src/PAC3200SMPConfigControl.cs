using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Shows a measuring point assigned to the PAC3200: its name and description.
    /// </summary>
    public class PAC3200SMPConfigControl : UserControl, IConfigurationControl
    {
        private readonly TextBox text = new TextBox();

        public PAC3200SMPConfigControl(PAC3200Config config, int idFromProvider)
        {
            IMeasuringPointConfig point = config.AssignedMeasuringPoints[idFromProvider];
            text.Dock = DockStyle.Fill;
            text.Multiline = true;
            text.ReadOnly = true;
            text.Text = point.Name + "\r\n" + point.Description;
            Controls.Add(text);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public bool ReadOnly
        {
            get { return true; }
            set { }
        }

        public new bool Validate()
        {
            return true;
        }
    }
}
