using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog choosing the days whose work counters are read, and whether they are read as one sum
    /// ("sumRadioButton") or as one entry per day ("dayEntriesRadioButton").
    /// </summary>
    public class DailyWorkCounterDatePicker : XtraForm
    {
        private readonly DateTimePicker m_StartDate;
        private readonly DateTimePicker m_EndDate;
        private readonly RadioButton[] m_RadioButtons;

        public DailyWorkCounterDatePicker()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 150);

            m_StartDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today, MaxDate = DateTime.Today, Location = new Point(12, 12), Size = new Size(130, 22) };
            m_EndDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today, MaxDate = DateTime.Today, Location = new Point(158, 12), Size = new Size(130, 22) };
            m_RadioButtons = new[]
            {
                new RadioButton { Name = "sumRadioButton", Text = "Sum", Checked = true, Location = new Point(12, 48), Size = new Size(276, 22) },
                new RadioButton { Name = "dayEntriesRadioButton", Text = "Day entries", Location = new Point(12, 76), Size = new Size(276, 22) }
            };
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 116), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 116), Size = new Size(75, 23) };
            // The end date is never before the start date.
            m_StartDate.ValueChanged += (sender, e) => m_EndDate.MinDate = m_StartDate.Value.Date;
            Controls.Add(m_StartDate);
            Controls.Add(m_EndDate);
            Controls.AddRange(m_RadioButtons);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public DateTime StartDate
        {
            get { return m_StartDate.Value; }
        }

        public DateTime EndeDate
        {
            get { return m_EndDate.Value; }
        }

        /// <summary>
        /// The name of the chosen radio button.
        /// </summary>
        public string CheckedRadioButton
        {
            get { return m_RadioButtons.First(x => x.Checked).Name; }
        }
    }
}
