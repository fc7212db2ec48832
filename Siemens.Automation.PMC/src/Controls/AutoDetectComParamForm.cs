using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Asks before the serial parameters of a breaker are detected automatically: the Modbus RTU
    /// response timeout to use (Value, ms) and the Modbus address to set afterwards. OK closes with
    /// DialogResult.Yes.
    /// </summary>
    public class AutoDetectComParamForm : SimpleDialog
    {
        private readonly NumericUpDown m_Timeout;
        private readonly NumericUpDown m_ModbusAddress;

        public AutoDetectComParamForm(string question)
            : base(DialogResult.Yes, DialogResult.No)
        {
            Text = "Automatic detection";
            AddRow(new Label { Text = question, AutoSize = true, MaximumSize = new System.Drawing.Size(360, 0) });
            m_Timeout = AddRow("Response timeout [ms]", new NumericUpDown { Minimum = 100, Maximum = 10000, Increment = 100, Value = KernelSettings.Default.TimeoutForModbusRtu > 0 ? System.Math.Min(10000, System.Math.Max(100, KernelSettings.Default.TimeoutForModbusRtu)) : 1000 });
            m_ModbusAddress = AddRow("Modbus address", new NumericUpDown { Minimum = 1, Maximum = 247, Value = 1 });
        }

        public decimal Value
        {
            get { return m_Timeout.Value; }
        }

        public decimal ModbusAddressToSet
        {
            get { return m_ModbusAddress.Value; }
        }
    }
}
