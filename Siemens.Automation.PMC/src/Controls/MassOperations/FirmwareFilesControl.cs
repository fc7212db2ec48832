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
    /// <summary>
    /// Parameter control of a firmware mass operation: one row per firmware file (a path and a
    /// button that lets the file provider choose and check the file). Valid when a shown row holds
    /// a file and every chosen file was accepted by its provider (the actions skip a provider
    /// without a file). The parameters are the providers, in row order; a hidden row gives null.
    /// </summary>
    public abstract class FirmwareFilesControl : UserControl, IParameterControl
    {
        private readonly TableLayoutPanel m_Table;
        private readonly List<Row> m_Rows = new List<Row>();
        private readonly TypeId m_TypeId;

        protected FirmwareFilesControl(TypeId typeId)
        {
            m_TypeId = typeId;
            m_Table = new TableLayoutPanel { AutoSize = true, ColumnCount = 3, Dock = DockStyle.Top };
            Controls.Add(m_Table);
            AutoSize = true;
        }

        public event EventHandler<EventArgs<bool>> ValidationEvent;

        public TypeId TypeId
        {
            get { return m_TypeId; }
        }

        public virtual string HeaderText
        {
            get { return m_TypeId.Equals(TypeId.Empty) ? "Modules" : m_TypeId.GetDefaultText(); }
        }

        public bool IsValid
        {
            get { return m_Rows.Any(x => x.Label.Visible && x.Valid) && m_Rows.Where(x => x.Label.Visible && x.Path.Text.Length > 0).All(x => x.Valid); }
        }

        public bool IsValidToExecute
        {
            get { return IsValid; }
        }

        public virtual void ChangeCulture(CultureInfo culture)
        {
        }

        MassOperationParameterCollection IParameterControl.GetParameter(PacDeviceAction deviceAction)
        {
            return new MassOperationParameterCollection(m_Rows.Select(x => x.Label.Visible ? (object)x.Provider : null).ToArray());
        }

        /// <summary>
        /// Adds the row of one file; a null provider gives a row that stays hidden.
        /// </summary>
        protected void AddRow(string text, IFirmwareFileProvider provider, string filter)
        {
            var row = new Row { Provider = provider, Label = new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left }, Path = new TextBox { ReadOnly = true, Width = 300 }, Button = new Button { Text = "...", Width = 30 } };
            row.Button.Click += (s, e) => Select(row, filter);
            int index = m_Table.RowCount++;
            m_Table.Controls.Add(row.Label, 0, index);
            m_Table.Controls.Add(row.Path, 1, index);
            m_Table.Controls.Add(row.Button, 2, index);
            m_Rows.Add(row);
            SetRowVisible(m_Rows.Count - 1, provider != null);
        }

        protected void SetRowVisible(int index, bool visible)
        {
            Row row = m_Rows[index];
            row.Label.Visible = row.Path.Visible = row.Button.Visible = visible && row.Provider != null;
        }

        private void Select(Row row, string filter)
        {
            if (!row.Provider.SelectUpdateFile(filter, string.IsNullOrEmpty(row.Path.Text) ? string.Empty : System.IO.Path.GetDirectoryName(row.Path.Text) ?? string.Empty))
            {
                return;
            }
            row.Path.Text = row.Provider.FilePath;
            row.Valid = row.Provider.FileCheck(row.Provider.FilePath);
            ValidationEvent?.Invoke(this, new EventArgs<bool>(IsValid));
        }

        private class Row
        {
            public IFirmwareFileProvider Provider;
            public Label Label;
            public TextBox Path;
            public Button Button;
            public bool Valid;
        }
    }
}
