using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// The PAC3200's parameters in a grid, one row each; a changed value is set in the parameter
    /// provider and reported through ConfigurationPropertyChanged.
    /// </summary>
    public class PAC3200SDeviceConfigControl : UserControl, IConfigurationControl
    {
        private readonly IDeviceParameterProvider parameterProvider;
        private readonly DataGridView grid = new DataGridView();
        private bool readOnly;

        public event EventHandler<DeviceConfigurationChangedEventArgs> ConfigurationPropertyChanged;

        public PAC3200SDeviceConfigControl(PAC3200Config config, IDeviceParameterProvider parameterProvider)
        {
            this.parameterProvider = parameterProvider;
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Name", config.Name);
            grid.Columns.Add("Value", string.Empty);
            grid.Columns[0].ReadOnly = true;
            IEnumerator<IDeviceParameter> parameters = parameterProvider.GetParameters();
            while (parameters.MoveNext())
            {
                int row = grid.Rows.Add(parameters.Current.LocalizedName, parameters.Current.ValueString);
                grid.Rows[row].Tag = parameters.Current.Name;
            }
            grid.CellEndEdit += OnCellEndEdit;
            Controls.Add(grid);
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string name = (string)grid.Rows[e.RowIndex].Tag;
            IDeviceParameter parameter = parameterProvider.GetParameter(name);
            object oldValue = parameter.Value;
            parameterProvider.SetParameter(name, Convert.ToString(grid.Rows[e.RowIndex].Cells[1].Value), null);
            grid.Rows[e.RowIndex].Cells[1].Value = parameter.ValueString;
            if (ConfigurationPropertyChanged != null && !Equals(oldValue, parameter.Value))
                ConfigurationPropertyChanged(this, new DeviceConfigurationChangedEventArgs(ChangeTypeEnum.Change, name, oldValue, parameter.Value, null, DeviceConfigurationChangedFlags.UpdateConfiguration));
        }

        public UserControl Control
        {
            get { return this; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; grid.ReadOnly = value; }
        }

        public new bool Validate()
        {
            return true;
        }
    }
}
