using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

#pragma warning disable 1591
namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    partial class SearchDevices
    {
        private PanelControl panelControlParameters;
        private LabelControl labelControlStartAddress;
        private TextEdit textEditStartAddress;
        private LabelControl labelControlEndAddress;
        private TextEdit textEditEndAddress;
        private LabelControl labelControlPort;
        private TextEdit textEditPort;
        private LabelControl labelControlDeviceType;
        private ImageComboBoxEdit imageComboBoxEditDeviceType;
        private SimpleButton simpleButtonStart;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonAddToProject;
        private LabelControl labelControlState;
        private GridControl gridControlResult;
        private GridView gridViewResult;
        private GridColumn colName;
        private GridColumn colTypeId;
        private GridColumn colIpAddress;
        private GridColumn colPort;
        private GridColumn colOrderNumber;
        private GridColumn colSerialNumber;
        private GridColumn colMACAddress;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelControlParameters = new DevExpress.XtraEditors.PanelControl();
            this.labelControlStartAddress = new DevExpress.XtraEditors.LabelControl();
            this.textEditStartAddress = new DevExpress.XtraEditors.TextEdit();
            this.labelControlEndAddress = new DevExpress.XtraEditors.LabelControl();
            this.textEditEndAddress = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPort = new DevExpress.XtraEditors.LabelControl();
            this.textEditPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControlDeviceType = new DevExpress.XtraEditors.LabelControl();
            this.imageComboBoxEditDeviceType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.simpleButtonStart = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddToProject = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlState = new DevExpress.XtraEditors.LabelControl();
            this.gridControlResult = new DevExpress.XtraGrid.GridControl();
            this.gridViewResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTypeId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPort = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrderNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMACAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
            // 
            // panelControlParameters
            // 
            this.panelControlParameters.Controls.Add(this.labelControlStartAddress);
            this.panelControlParameters.Controls.Add(this.textEditStartAddress);
            this.panelControlParameters.Controls.Add(this.labelControlEndAddress);
            this.panelControlParameters.Controls.Add(this.textEditEndAddress);
            this.panelControlParameters.Controls.Add(this.labelControlPort);
            this.panelControlParameters.Controls.Add(this.textEditPort);
            this.panelControlParameters.Controls.Add(this.labelControlDeviceType);
            this.panelControlParameters.Controls.Add(this.imageComboBoxEditDeviceType);
            this.panelControlParameters.Controls.Add(this.simpleButtonStart);
            this.panelControlParameters.Controls.Add(this.simpleButtonCancel);
            this.panelControlParameters.Controls.Add(this.simpleButtonAddToProject);
            this.panelControlParameters.Controls.Add(this.labelControlState);
            this.panelControlParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlParameters.Name = "panelControlParameters";
            this.panelControlParameters.Size = new System.Drawing.Size(600, 116);
            // 
            // labelControlStartAddress
            // 
            this.labelControlStartAddress.Location = new System.Drawing.Point(8, 11);
            this.labelControlStartAddress.Name = "labelControlStartAddress";
            this.labelControlStartAddress.Text = "Ethernet (TCP) from";
            // 
            // textEditStartAddress
            // 
            this.textEditStartAddress.Location = new System.Drawing.Point(130, 8);
            this.textEditStartAddress.Name = "textEditStartAddress";
            this.textEditStartAddress.Size = new System.Drawing.Size(110, 20);
            // 
            // labelControlEndAddress
            // 
            this.labelControlEndAddress.Location = new System.Drawing.Point(248, 11);
            this.labelControlEndAddress.Name = "labelControlEndAddress";
            this.labelControlEndAddress.Text = "to";
            // 
            // textEditEndAddress
            // 
            this.textEditEndAddress.Location = new System.Drawing.Point(272, 8);
            this.textEditEndAddress.Name = "textEditEndAddress";
            this.textEditEndAddress.Size = new System.Drawing.Size(110, 20);
            // 
            // labelControlPort
            // 
            this.labelControlPort.Location = new System.Drawing.Point(392, 11);
            this.labelControlPort.Name = "labelControlPort";
            this.labelControlPort.Text = "Port";
            // 
            // textEditPort
            // 
            this.textEditPort.Location = new System.Drawing.Point(428, 8);
            this.textEditPort.Name = "textEditPort";
            this.textEditPort.Size = new System.Drawing.Size(80, 20);
            // 
            // labelControlDeviceType
            // 
            this.labelControlDeviceType.Location = new System.Drawing.Point(8, 39);
            this.labelControlDeviceType.Name = "labelControlDeviceType";
            this.labelControlDeviceType.Text = "Device type (Unknown: all)";
            // 
            // imageComboBoxEditDeviceType
            // 
            this.imageComboBoxEditDeviceType.Location = new System.Drawing.Point(172, 36);
            this.imageComboBoxEditDeviceType.Name = "imageComboBoxEditDeviceType";
            this.imageComboBoxEditDeviceType.Size = new System.Drawing.Size(160, 20);
            // 
            // simpleButtonStart
            // 
            this.simpleButtonStart.Location = new System.Drawing.Point(8, 64);
            this.simpleButtonStart.Name = "simpleButtonStart";
            this.simpleButtonStart.Size = new System.Drawing.Size(90, 23);
            this.simpleButtonStart.Text = "Start";
            this.simpleButtonStart.Click += new System.EventHandler(this.simpleButtonStart_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Enabled = false;
            this.simpleButtonCancel.Location = new System.Drawing.Point(104, 64);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(90, 23);
            this.simpleButtonCancel.Text = "Cancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonAddToProject
            // 
            this.simpleButtonAddToProject.Location = new System.Drawing.Point(200, 64);
            this.simpleButtonAddToProject.Name = "simpleButtonAddToProject";
            this.simpleButtonAddToProject.Size = new System.Drawing.Size(120, 23);
            this.simpleButtonAddToProject.Text = "Add to project";
            this.simpleButtonAddToProject.Click += new System.EventHandler(this.simpleButtonAddToProject_Click);
            // 
            // labelControlState
            // 
            this.labelControlState.Location = new System.Drawing.Point(8, 94);
            this.labelControlState.Name = "labelControlState";
            // 
            // gridControlResult
            // 
            this.gridControlResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlResult.MainView = this.gridViewResult;
            this.gridControlResult.Name = "gridControlResult";
            // 
            // gridViewResult
            // 
            this.gridViewResult.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colTypeId,
            this.colIpAddress,
            this.colPort,
            this.colOrderNumber,
            this.colSerialNumber,
            this.colMACAddress});
            this.gridViewResult.Name = "gridViewResult";
            this.gridViewResult.OptionsSelection.MultiSelect = true;
            // 
            // colName
            // 
            this.colName.Caption = "Project device";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colTypeId
            // 
            this.colTypeId.Caption = "Type";
            this.colTypeId.FieldName = "TypeId";
            this.colTypeId.Name = "colTypeId";
            this.colTypeId.Visible = true;
            this.colTypeId.VisibleIndex = 1;
            // 
            // colIpAddress
            // 
            this.colIpAddress.Caption = "IP address";
            this.colIpAddress.FieldName = "IpAddress";
            this.colIpAddress.Name = "colIpAddress";
            this.colIpAddress.Visible = true;
            this.colIpAddress.VisibleIndex = 2;
            // 
            // colPort
            // 
            this.colPort.Caption = "Port";
            this.colPort.FieldName = "Port";
            this.colPort.Name = "colPort";
            this.colPort.Visible = true;
            this.colPort.VisibleIndex = 3;
            // 
            // colOrderNumber
            // 
            this.colOrderNumber.Caption = "Order number";
            this.colOrderNumber.FieldName = "OrderNumber";
            this.colOrderNumber.Name = "colOrderNumber";
            this.colOrderNumber.Visible = true;
            this.colOrderNumber.VisibleIndex = 4;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.Caption = "Serial number";
            this.colSerialNumber.FieldName = "SerialNumber";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.Visible = true;
            this.colSerialNumber.VisibleIndex = 5;
            // 
            // colMACAddress
            // 
            this.colMACAddress.Caption = "MAC address";
            this.colMACAddress.FieldName = "MacAddress";
            this.colMACAddress.Name = "colMACAddress";
            this.colMACAddress.Visible = true;
            this.colMACAddress.VisibleIndex = 6;
            // 
            // SearchDevices
            // 
            this.Controls.Add(this.gridControlResult);
            this.Controls.Add(this.panelControlParameters);
            this.Name = "SearchDevices";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
