using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// Whether the meters take the time zone of this PC when their date and time is set.
    /// </summary>
    public class DateAndTimeSettingsControl : UserControl, IParameterControl
    {
        private readonly TypeId m_TypeId;
        private readonly CheckBox m_SyncTimezoneWithPc;

        public DateAndTimeSettingsControl(TypeId typeId)
        {
            m_TypeId = typeId;
            m_SyncTimezoneWithPc = new CheckBox { Text = "Take the time zone of this PC", AutoSize = true, Dock = DockStyle.Top };
            Controls.Add(m_SyncTimezoneWithPc);
            AutoSize = true;
        }

        public event EventHandler<EventArgs<bool>> ValidationEvent;

        public TypeId TypeId
        {
            get { return m_TypeId; }
        }

        public string HeaderText
        {
            get { return m_TypeId.GetDefaultText(); }
        }

        public bool IsValid
        {
            get { return true; }
        }

        public bool IsValidToExecute
        {
            get { return true; }
        }

        public void ChangeCulture(CultureInfo culture)
        {
        }

        MassOperationParameterCollection IParameterControl.GetParameter(PacDeviceAction deviceAction)
        {
            return new MassOperationParameterCollection(m_SyncTimezoneWithPc.Checked);
        }
    }
}
