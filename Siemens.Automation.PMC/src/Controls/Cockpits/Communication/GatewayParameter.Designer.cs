namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    partial class GatewayParameter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GatewayParameter));
			this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.standaloneBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.spinEditModbusAddress = new DevExpress.XtraEditors.SpinEdit();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barToolbar = new DevExpress.XtraBars.Bar();
			this.barButtonItemPing = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemWebAdmin = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			this.barDeviceParameter = new DevExpress.XtraBars.Bar();
			this.barButtonItemUpload = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.imageComboBoxEditFormat = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.imageComboBoxEditBaudRate = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.propertyGridControlParameter = new DevExpress.XtraVerticalGrid.PropertyGridControl();
			this.spinEditProfibusAddress = new DevExpress.XtraEditors.SpinEdit();
			this.imageComboBoxEditProtocol = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.spinEditPort = new DevExpress.XtraEditors.SpinEdit();
			this.imageComboBoxEditModuleInterface = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.textEditHostAddress = new DevExpress.XtraEditors.TextEdit();
			this.popupContainerEditGateway = new DevExpress.XtraEditors.PopupContainerEdit();
			this.popupContainerControlGateway = new DevExpress.XtraEditors.PopupContainerControl();
			this.AccLayoutControlPopupGateway = new DevExpress.XtraLayout.LayoutControl();
			this.imageListBoxControlPopupGateway = new DevExpress.XtraEditors.ImageListBoxControl();
			this.treeListPopupGateway = new Siemens.Automation.PMC.Controls.BaseTreeList();
			this.colPopupGatewayTreeListName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.projectItemHandleBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.layoutControlGroupPopupGateway = new DevExpress.XtraLayout.LayoutControlGroup();
			this.AccLayoutControlItemPopupGatewayTreeList = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemPopupGatewayImageList = new DevExpress.XtraLayout.LayoutControlItem();
			this.spinEditExternalIdentifier = new DevExpress.XtraEditors.SpinEdit();
			this.imageComboBoxEditModuleInterfaceUDC = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.spinEditHttpPort = new DevExpress.XtraEditors.SpinEdit();
			this.AccLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			this.AccLayoutControlItemGateway = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemHostAddress = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemModuleInterface = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemPort = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemProtocol = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemProfibusAddress = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlGroupParameter = new DevExpress.XtraLayout.LayoutControlGroup();
			this.AccLayoutControlItemParameter = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
			this.simpleSeparator = new DevExpress.XtraLayout.SimpleSeparator();
			this.AccLayoutControlItemBaudRate = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemFormat = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemModbusAddress = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemModuleInterfaceUDC = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemExternalIdentifier = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlItemHttpPort = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroupGatewayParameterParameter = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.AccLayoutControlGroupPopupGateway = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.imageCollectionPing = new DevExpress.Utils.ImageCollection(this.components);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEditModbusAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditFormat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditBaudRate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyGridControlParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditProfibusAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditProtocol.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditModuleInterface.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditHostAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerEditGateway.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControlGateway)).BeginInit();
			this.popupContainerControlGateway.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlPopupGateway)).BeginInit();
			this.AccLayoutControlPopupGateway.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControlPopupGateway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListPopupGateway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.projectItemHandleBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPopupGateway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPopupGatewayTreeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPopupGatewayImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditExternalIdentifier.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditModuleInterfaceUDC.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditHttpPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGateway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemHostAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModuleInterface)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemProtocol)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemProfibusAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemBaudRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemFormat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModbusAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModuleInterfaceUDC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemExternalIdentifier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemHttpPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGatewayParameterParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupPopupGateway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollectionPing)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.standaloneBarDockControl);
			this.layoutControl.Controls.Add(this.spinEditModbusAddress);
			this.layoutControl.Controls.Add(this.imageComboBoxEditFormat);
			this.layoutControl.Controls.Add(this.imageComboBoxEditBaudRate);
			this.layoutControl.Controls.Add(this.propertyGridControlParameter);
			this.layoutControl.Controls.Add(this.spinEditProfibusAddress);
			this.layoutControl.Controls.Add(this.imageComboBoxEditProtocol);
			this.layoutControl.Controls.Add(this.spinEditPort);
			this.layoutControl.Controls.Add(this.imageComboBoxEditModuleInterface);
			this.layoutControl.Controls.Add(this.textEditHostAddress);
			this.layoutControl.Controls.Add(this.popupContainerEditGateway);
			this.layoutControl.Controls.Add(this.spinEditExternalIdentifier);
			this.layoutControl.Controls.Add(this.imageComboBoxEditModuleInterfaceUDC);
			this.layoutControl.Controls.Add(this.spinEditHttpPort);
			resources.ApplyResources(this.layoutControl, "layoutControl");
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2500, 218, 250, 350);
			this.layoutControl.Root = this.AccLayoutControlGroup;
			// 
			// standaloneBarDockControl
			// 
			this.standaloneBarDockControl.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControl, "standaloneBarDockControl");
			this.standaloneBarDockControl.Name = "standaloneBarDockControl";
			// 
			// spinEditModbusAddress
			// 
			resources.ApplyResources(this.spinEditModbusAddress, "spinEditModbusAddress");
			this.spinEditModbusAddress.MenuManager = this.barManager;
			this.spinEditModbusAddress.Name = "spinEditModbusAddress";
			this.spinEditModbusAddress.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEditModbusAddress.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.spinEditModbusAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditModbusAddress.Properties.Buttons"))))});
			this.spinEditModbusAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditModbusAddress.Properties.Mask.MaskType")));
			this.spinEditModbusAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditModbusAddress.Properties.Mask.ShowPlaceHolders")));
			this.spinEditModbusAddress.Properties.MaxValue = new decimal(new int[] {
            247,
            0,
            0,
            0});
			this.spinEditModbusAddress.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinEditModbusAddress.StyleController = this.layoutControl;
			this.spinEditModbusAddress.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
			this.spinEditModbusAddress.Validated += new System.EventHandler(this.spinEditModbusAddress_Validated);
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowMoveBarOnToolbar = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barToolbar,
            this.barDeviceParameter});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.DockControls.Add(this.standaloneBarDockControl);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemPing,
            this.barButtonItemUpload,
            this.barButtonItemWebAdmin,
            this.barButtonItem1,
            this.barStaticItem1});
			this.barManager.MaxItemId = 14;
			// 
			// barToolbar
			// 
			this.barToolbar.BarName = "Toolbar";
			this.barToolbar.DockCol = 0;
			this.barToolbar.DockRow = 0;
			this.barToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemWebAdmin),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1)});
			this.barToolbar.OptionsBar.AllowQuickCustomization = false;
			this.barToolbar.OptionsBar.DisableClose = true;
			this.barToolbar.OptionsBar.DisableCustomization = true;
			this.barToolbar.OptionsBar.DrawBorder = false;
			this.barToolbar.OptionsBar.DrawDragBorder = false;
			this.barToolbar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.barToolbar, "barToolbar");
			// 
			// barButtonItemPing
			// 
			resources.ApplyResources(this.barButtonItemPing, "barButtonItemPing");
			this.barButtonItemPing.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemPing.Glyph")));
			this.barButtonItemPing.Id = 8;
			this.barButtonItemPing.Name = "barButtonItemPing";
			this.barButtonItemPing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPing_ItemClick);
			// 
			// barButtonItemWebAdmin
			// 
			resources.ApplyResources(this.barButtonItemWebAdmin, "barButtonItemWebAdmin");
			this.barButtonItemWebAdmin.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemWebAdmin.Glyph")));
			this.barButtonItemWebAdmin.Id = 11;
			this.barButtonItemWebAdmin.Name = "barButtonItemWebAdmin";
			this.barButtonItemWebAdmin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemWebAdmin_ItemClick);
			// 
			// barButtonItem1
			// 
			resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
			this.barButtonItem1.Id = 12;
			this.barButtonItem1.ImageUri.Uri = "Apply";
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// 
			// barStaticItem1
			// 
			resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
			this.barStaticItem1.Id = 13;
			this.barStaticItem1.Name = "barStaticItem1";
			this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
			this.barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// barDeviceParameter
			// 
			this.barDeviceParameter.BarName = "Custom 3";
			this.barDeviceParameter.DockCol = 0;
			this.barDeviceParameter.DockRow = 0;
			this.barDeviceParameter.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barDeviceParameter.FloatLocation = new System.Drawing.Point(1998, 413);
			this.barDeviceParameter.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUpload)});
			this.barDeviceParameter.OptionsBar.AllowQuickCustomization = false;
			this.barDeviceParameter.OptionsBar.DisableClose = true;
			this.barDeviceParameter.OptionsBar.DisableCustomization = true;
			this.barDeviceParameter.OptionsBar.DrawBorder = false;
			this.barDeviceParameter.OptionsBar.DrawDragBorder = false;
			this.barDeviceParameter.OptionsBar.UseWholeRow = true;
			this.barDeviceParameter.StandaloneBarDockControl = this.standaloneBarDockControl;
			resources.ApplyResources(this.barDeviceParameter, "barDeviceParameter");
			// 
			// barButtonItemUpload
			// 
			resources.ApplyResources(this.barButtonItemUpload, "barButtonItemUpload");
			this.barButtonItemUpload.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUpload.Glyph")));
			this.barButtonItemUpload.Id = 9;
			this.barButtonItemUpload.Name = "barButtonItemUpload";
			this.barButtonItemUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpload_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			// 
			// imageComboBoxEditFormat
			// 
			resources.ApplyResources(this.imageComboBoxEditFormat, "imageComboBoxEditFormat");
			this.imageComboBoxEditFormat.MenuManager = this.barManager;
			this.imageComboBoxEditFormat.Name = "imageComboBoxEditFormat";
			this.imageComboBoxEditFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditFormat.Properties.Buttons"))))});
			this.imageComboBoxEditFormat.StyleController = this.layoutControl;
			this.imageComboBoxEditFormat.EditValueChanged += new System.EventHandler(this.imageComboBoxEditFormat_EditValueChanged);
			// 
			// imageComboBoxEditBaudRate
			// 
			resources.ApplyResources(this.imageComboBoxEditBaudRate, "imageComboBoxEditBaudRate");
			this.imageComboBoxEditBaudRate.MenuManager = this.barManager;
			this.imageComboBoxEditBaudRate.Name = "imageComboBoxEditBaudRate";
			this.imageComboBoxEditBaudRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditBaudRate.Properties.Buttons"))))});
			this.imageComboBoxEditBaudRate.StyleController = this.layoutControl;
			this.imageComboBoxEditBaudRate.EditValueChanged += new System.EventHandler(this.imageComboBoxEditBaudRate_EditValueChanged);
			// 
			// propertyGridControlParameter
			// 
			resources.ApplyResources(this.propertyGridControlParameter, "propertyGridControlParameter");
			this.propertyGridControlParameter.Name = "propertyGridControlParameter";
			this.propertyGridControlParameter.OptionsBehavior.Editable = false;
			this.propertyGridControlParameter.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
			this.propertyGridControlParameter.OptionsBehavior.ResizeRowHeaders = false;
			this.propertyGridControlParameter.CustomRecordCellEdit += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.propertyGridControlParameter_CustomRecordCellEdit);
			this.propertyGridControlParameter.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.propertyGridControlParameter_CustomDrawRowValueCell);
			// 
			// spinEditProfibusAddress
			// 
			resources.ApplyResources(this.spinEditProfibusAddress, "spinEditProfibusAddress");
			this.spinEditProfibusAddress.MenuManager = this.barManager;
			this.spinEditProfibusAddress.Name = "spinEditProfibusAddress";
			this.spinEditProfibusAddress.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEditProfibusAddress.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.spinEditProfibusAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditProfibusAddress.Properties.Buttons"))))});
			this.spinEditProfibusAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditProfibusAddress.Properties.Mask.MaskType")));
			this.spinEditProfibusAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditProfibusAddress.Properties.Mask.ShowPlaceHolders")));
			this.spinEditProfibusAddress.Properties.MaxValue = new decimal(new int[] {
            126,
            0,
            0,
            0});
			this.spinEditProfibusAddress.StyleController = this.layoutControl;
			this.spinEditProfibusAddress.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
			this.spinEditProfibusAddress.Validated += new System.EventHandler(this.spinEditProfibusAddress_Validated);
			// 
			// imageComboBoxEditProtocol
			// 
			resources.ApplyResources(this.imageComboBoxEditProtocol, "imageComboBoxEditProtocol");
			this.imageComboBoxEditProtocol.MenuManager = this.barManager;
			this.imageComboBoxEditProtocol.Name = "imageComboBoxEditProtocol";
			this.imageComboBoxEditProtocol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditProtocol.Properties.Buttons"))))});
			this.imageComboBoxEditProtocol.StyleController = this.layoutControl;
			this.imageComboBoxEditProtocol.EditValueChanged += new System.EventHandler(this.imageComboBoxEditProtocol_EditValueChanged);
			// 
			// spinEditPort
			// 
			resources.ApplyResources(this.spinEditPort, "spinEditPort");
			this.spinEditPort.MenuManager = this.barManager;
			this.spinEditPort.Name = "spinEditPort";
			this.spinEditPort.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEditPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.spinEditPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditPort.Properties.Buttons"))))});
			this.spinEditPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditPort.Properties.Mask.MaskType")));
			this.spinEditPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditPort.Properties.Mask.ShowPlaceHolders")));
			this.spinEditPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.spinEditPort.StyleController = this.layoutControl;
			this.spinEditPort.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
			this.spinEditPort.Validated += new System.EventHandler(this.spinEditPort_Validated);
			// 
			// imageComboBoxEditModuleInterface
			// 
			resources.ApplyResources(this.imageComboBoxEditModuleInterface, "imageComboBoxEditModuleInterface");
			this.imageComboBoxEditModuleInterface.MenuManager = this.barManager;
			this.imageComboBoxEditModuleInterface.Name = "imageComboBoxEditModuleInterface";
			this.imageComboBoxEditModuleInterface.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditModuleInterface.Properties.Buttons"))))});
			this.imageComboBoxEditModuleInterface.StyleController = this.layoutControl;
			this.imageComboBoxEditModuleInterface.EditValueChanged += new System.EventHandler(this.imageComboBoxEditModuleInterface_EditValueChanged);
			// 
			// textEditHostAddress
			// 
			resources.ApplyResources(this.textEditHostAddress, "textEditHostAddress");
			this.textEditHostAddress.MenuManager = this.barManager;
			this.textEditHostAddress.Name = "textEditHostAddress";
			this.textEditHostAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditHostAddress.Properties.Mask.MaskType")));
			this.textEditHostAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textEditHostAddress.Properties.Mask.ShowPlaceHolders")));
			this.textEditHostAddress.StyleController = this.layoutControl;
			this.textEditHostAddress.Validated += new System.EventHandler(this.textEditHostAddress_Validated);
			// 
			// popupContainerEditGateway
			// 
			resources.ApplyResources(this.popupContainerEditGateway, "popupContainerEditGateway");
			this.popupContainerEditGateway.MenuManager = this.barManager;
			this.popupContainerEditGateway.Name = "popupContainerEditGateway";
			this.popupContainerEditGateway.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupContainerEditGateway.Properties.Buttons"))))});
			this.popupContainerEditGateway.Properties.PopupControl = this.popupContainerControlGateway;
			this.popupContainerEditGateway.StyleController = this.layoutControl;
			// 
			// popupContainerControlGateway
			// 
			resources.ApplyResources(this.popupContainerControlGateway, "popupContainerControlGateway");
			this.popupContainerControlGateway.Controls.Add(this.AccLayoutControlPopupGateway);
			this.popupContainerControlGateway.Name = "popupContainerControlGateway";
			this.popupContainerControlGateway.VisibleChanged += new System.EventHandler(this.popupContainerControlGateway_VisibleChanged);
			// 
			// AccLayoutControlPopupGateway
			// 
			this.AccLayoutControlPopupGateway.Controls.Add(this.imageListBoxControlPopupGateway);
			this.AccLayoutControlPopupGateway.Controls.Add(this.treeListPopupGateway);
			resources.ApplyResources(this.AccLayoutControlPopupGateway, "AccLayoutControlPopupGateway");
			this.AccLayoutControlPopupGateway.Name = "AccLayoutControlPopupGateway";
			this.AccLayoutControlPopupGateway.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3001, 256, 250, 350);
			this.AccLayoutControlPopupGateway.Root = this.layoutControlGroupPopupGateway;
			// 
			// imageListBoxControlPopupGateway
			// 
			this.imageListBoxControlPopupGateway.HotTrackItems = true;
			this.imageListBoxControlPopupGateway.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
			resources.ApplyResources(this.imageListBoxControlPopupGateway, "imageListBoxControlPopupGateway");
			this.imageListBoxControlPopupGateway.Name = "imageListBoxControlPopupGateway";
			this.imageListBoxControlPopupGateway.StyleController = this.AccLayoutControlPopupGateway;
			this.imageListBoxControlPopupGateway.MouseClick += new System.Windows.Forms.MouseEventHandler(this.imageListBoxControlPopupGateway_MouseClick);
			this.imageListBoxControlPopupGateway.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imageListBoxControlPopupGateway_MouseMove);
			// 
			// treeListPopupGateway
			// 
			this.treeListPopupGateway.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeListPopupGateway.Appearance.FocusedCell.BackColor")));
			this.treeListPopupGateway.Appearance.FocusedCell.Options.UseBackColor = true;
			this.treeListPopupGateway.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colPopupGatewayTreeListName});
			this.treeListPopupGateway.DataSource = this.projectItemHandleBindingSource;
			this.treeListPopupGateway.KeyFieldName = "Name";
			resources.ApplyResources(this.treeListPopupGateway, "treeListPopupGateway");
			this.treeListPopupGateway.Name = "treeListPopupGateway";
			this.treeListPopupGateway.OptionsBehavior.EnableFiltering = true;
			this.treeListPopupGateway.OptionsBehavior.ImmediateEditor = false;
			this.treeListPopupGateway.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.treeListPopupGateway.OptionsView.ShowColumns = false;
			this.treeListPopupGateway.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
			this.treeListPopupGateway.OptionsView.ShowHorzLines = false;
			this.treeListPopupGateway.OptionsView.ShowIndicator = false;
			this.treeListPopupGateway.OptionsView.ShowVertLines = false;
			this.treeListPopupGateway.ParentFieldName = "GatewayParent";
			this.treeListPopupGateway.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeListPopupGateway_GetSelectImage);
			this.treeListPopupGateway.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListPopupGateway_NodeCellStyle);
			this.treeListPopupGateway.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListPopupGateway_ShowingEditor);
			this.treeListPopupGateway.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListPopupGateway_KeyDown);
			this.treeListPopupGateway.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.treeListPopupGateway_KeyPress);
			this.treeListPopupGateway.Leave += new System.EventHandler(this.treeListPopupGateway_Leave);
			this.treeListPopupGateway.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListPopupGateway_MouseClick);
			this.treeListPopupGateway.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeListPopupGateway_MouseMove);
			// 
			// colPopupGatewayTreeListName
			// 
			this.colPopupGatewayTreeListName.FieldName = "Name";
			resources.ApplyResources(this.colPopupGatewayTreeListName, "colPopupGatewayTreeListName");
			this.colPopupGatewayTreeListName.Name = "colPopupGatewayTreeListName";
			this.colPopupGatewayTreeListName.OptionsColumn.ReadOnly = true;
			// 
			// projectItemHandleBindingSource
			// 
			this.projectItemHandleBindingSource.DataSource = typeof(Siemens.Automation.PMC.Business.IProjectItemHandle);
			this.projectItemHandleBindingSource.Filter = "[TypeId] <> \'Project\' And [TypeId] <> \'Folder\'";
			// 
			// layoutControlGroupPopupGateway
			// 
			resources.ApplyResources(this.layoutControlGroupPopupGateway, "layoutControlGroupPopupGateway");
			this.layoutControlGroupPopupGateway.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroupPopupGateway.GroupBordersVisible = false;
			this.layoutControlGroupPopupGateway.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.AccLayoutControlItemPopupGatewayTreeList,
            this.AccLayoutControlItemPopupGatewayImageList});
			this.layoutControlGroupPopupGateway.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroupPopupGateway.Name = "layoutControlGroupPopupGateway";
			this.layoutControlGroupPopupGateway.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroupPopupGateway.Size = new System.Drawing.Size(292, 369);
			this.layoutControlGroupPopupGateway.TextVisible = false;
			// 
			// AccLayoutControlItemPopupGatewayTreeList
			// 
			this.AccLayoutControlItemPopupGatewayTreeList.Control = this.treeListPopupGateway;
			resources.ApplyResources(this.AccLayoutControlItemPopupGatewayTreeList, "AccLayoutControlItemPopupGatewayTreeList");
			this.AccLayoutControlItemPopupGatewayTreeList.Location = new System.Drawing.Point(0, 0);
			this.AccLayoutControlItemPopupGatewayTreeList.Name = "AccLayoutControlItemPopupGatewayTreeList";
			this.AccLayoutControlItemPopupGatewayTreeList.Size = new System.Drawing.Size(292, 267);
			this.AccLayoutControlItemPopupGatewayTreeList.TextSize = new System.Drawing.Size(0, 0);
			this.AccLayoutControlItemPopupGatewayTreeList.TextVisible = false;
			// 
			// AccLayoutControlItemPopupGatewayImageList
			// 
			this.AccLayoutControlItemPopupGatewayImageList.Control = this.imageListBoxControlPopupGateway;
			resources.ApplyResources(this.AccLayoutControlItemPopupGatewayImageList, "AccLayoutControlItemPopupGatewayImageList");
			this.AccLayoutControlItemPopupGatewayImageList.Location = new System.Drawing.Point(0, 267);
			this.AccLayoutControlItemPopupGatewayImageList.Name = "AccLayoutControlItemPopupGatewayImageList";
			this.AccLayoutControlItemPopupGatewayImageList.Size = new System.Drawing.Size(292, 102);
			this.AccLayoutControlItemPopupGatewayImageList.TextSize = new System.Drawing.Size(0, 0);
			this.AccLayoutControlItemPopupGatewayImageList.TextVisible = false;
			// 
			// spinEditExternalIdentifier
			// 
			resources.ApplyResources(this.spinEditExternalIdentifier, "spinEditExternalIdentifier");
			this.spinEditExternalIdentifier.MenuManager = this.barManager;
			this.spinEditExternalIdentifier.Name = "spinEditExternalIdentifier";
			this.spinEditExternalIdentifier.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEditExternalIdentifier.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.spinEditExternalIdentifier.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditExternalIdentifier.Properties.Buttons"))))});
			this.spinEditExternalIdentifier.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditExternalIdentifier.Properties.Mask.MaskType")));
			this.spinEditExternalIdentifier.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditExternalIdentifier.Properties.Mask.ShowPlaceHolders")));
			this.spinEditExternalIdentifier.Properties.MaxValue = new decimal(new int[] {
            247,
            0,
            0,
            0});
			this.spinEditExternalIdentifier.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinEditExternalIdentifier.StyleController = this.layoutControl;
			this.spinEditExternalIdentifier.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEditExternalIdentifier_EditValueChanging);
			this.spinEditExternalIdentifier.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditExternalIdentifier_KeyPress);
			this.spinEditExternalIdentifier.Validating += new System.ComponentModel.CancelEventHandler(this.spinEditExternalIdentifier_Validating);
			this.spinEditExternalIdentifier.Validated += new System.EventHandler(this.spinEditExternalIdentifier_Validated);
			// 
			// imageComboBoxEditModuleInterfaceUDC
			// 
			resources.ApplyResources(this.imageComboBoxEditModuleInterfaceUDC, "imageComboBoxEditModuleInterfaceUDC");
			this.imageComboBoxEditModuleInterfaceUDC.MenuManager = this.barManager;
			this.imageComboBoxEditModuleInterfaceUDC.Name = "imageComboBoxEditModuleInterfaceUDC";
			this.imageComboBoxEditModuleInterfaceUDC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditModuleInterfaceUDC.Properties.Buttons"))))});
			this.imageComboBoxEditModuleInterfaceUDC.StyleController = this.layoutControl;
			// 
			// spinEditHttpPort
			// 
			resources.ApplyResources(this.spinEditHttpPort, "spinEditHttpPort");
			this.spinEditHttpPort.MenuManager = this.barManager;
			this.spinEditHttpPort.Name = "spinEditHttpPort";
			this.spinEditHttpPort.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEditHttpPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.spinEditHttpPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditHttpPort.Properties.Buttons"))))});
			this.spinEditHttpPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditHttpPort.Properties.Mask.MaskType")));
			this.spinEditHttpPort.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditHttpPort.Properties.Mask.ShowPlaceHolders")));
			this.spinEditHttpPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.spinEditHttpPort.StyleController = this.layoutControl;
			this.spinEditHttpPort.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
			this.spinEditHttpPort.Validated += new System.EventHandler(this.spinEditHttpPort_Validated);
			// 
			// AccLayoutControlGroup
			// 
			resources.ApplyResources(this.AccLayoutControlGroup, "AccLayoutControlGroup");
			this.AccLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.AccLayoutControlGroup.GroupBordersVisible = false;
			this.AccLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.AccLayoutControlItemGateway,
            this.AccLayoutControlItemHostAddress,
            this.AccLayoutControlItemModuleInterface,
            this.AccLayoutControlItemPort,
            this.AccLayoutControlItemProtocol,
            this.AccLayoutControlItemProfibusAddress,
            this.AccLayoutControlGroupParameter,
            this.simpleSeparator,
            this.AccLayoutControlItemBaudRate,
            this.AccLayoutControlItemFormat,
            this.AccLayoutControlItemModbusAddress,
            this.AccLayoutControlItemModuleInterfaceUDC,
            this.AccLayoutControlItemExternalIdentifier,
            this.AccLayoutControlItemHttpPort});
			this.AccLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
			this.AccLayoutControlGroup.Name = "Root";
			this.AccLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.AccLayoutControlGroup.Size = new System.Drawing.Size(594, 510);
			this.AccLayoutControlGroup.TextVisible = false;
			// 
			// AccLayoutControlItemGateway
			// 
			this.AccLayoutControlItemGateway.Control = this.popupContainerEditGateway;
			resources.ApplyResources(this.AccLayoutControlItemGateway, "AccLayoutControlItemGateway");
			this.AccLayoutControlItemGateway.Location = new System.Drawing.Point(0, 3);
			this.AccLayoutControlItemGateway.Name = "AccLayoutControlItemGateway";
			this.AccLayoutControlItemGateway.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemGateway.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemHostAddress
			// 
			this.AccLayoutControlItemHostAddress.Control = this.textEditHostAddress;
			resources.ApplyResources(this.AccLayoutControlItemHostAddress, "AccLayoutControlItemHostAddress");
			this.AccLayoutControlItemHostAddress.Location = new System.Drawing.Point(0, 31);
			this.AccLayoutControlItemHostAddress.Name = "AccLayoutControlItemHostAddress";
			this.AccLayoutControlItemHostAddress.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemHostAddress.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemModuleInterface
			// 
			this.AccLayoutControlItemModuleInterface.Control = this.imageComboBoxEditModuleInterface;
			resources.ApplyResources(this.AccLayoutControlItemModuleInterface, "AccLayoutControlItemModuleInterface");
			this.AccLayoutControlItemModuleInterface.Location = new System.Drawing.Point(0, 59);
			this.AccLayoutControlItemModuleInterface.Name = "AccLayoutControlItemModuleInterface";
			this.AccLayoutControlItemModuleInterface.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemModuleInterface.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemPort
			// 
			this.AccLayoutControlItemPort.Control = this.spinEditPort;
			resources.ApplyResources(this.AccLayoutControlItemPort, "AccLayoutControlItemPort");
			this.AccLayoutControlItemPort.Location = new System.Drawing.Point(0, 143);
			this.AccLayoutControlItemPort.Name = "AccLayoutControlItemPort";
			this.AccLayoutControlItemPort.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemPort.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemProtocol
			// 
			this.AccLayoutControlItemProtocol.Control = this.imageComboBoxEditProtocol;
			resources.ApplyResources(this.AccLayoutControlItemProtocol, "AccLayoutControlItemProtocol");
			this.AccLayoutControlItemProtocol.Location = new System.Drawing.Point(0, 171);
			this.AccLayoutControlItemProtocol.Name = "AccLayoutControlItemProtocol";
			this.AccLayoutControlItemProtocol.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemProtocol.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemProfibusAddress
			// 
			this.AccLayoutControlItemProfibusAddress.Control = this.spinEditProfibusAddress;
			resources.ApplyResources(this.AccLayoutControlItemProfibusAddress, "AccLayoutControlItemProfibusAddress");
			this.AccLayoutControlItemProfibusAddress.Location = new System.Drawing.Point(0, 283);
			this.AccLayoutControlItemProfibusAddress.Name = "AccLayoutControlItemProfibusAddress";
			this.AccLayoutControlItemProfibusAddress.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemProfibusAddress.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlGroupParameter
			// 
			resources.ApplyResources(this.AccLayoutControlGroupParameter, "AccLayoutControlGroupParameter");
			this.AccLayoutControlGroupParameter.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
			this.AccLayoutControlGroupParameter.ExpandButtonVisible = true;
			this.AccLayoutControlGroupParameter.Expanded = false;
			this.AccLayoutControlGroupParameter.ExpandOnDoubleClick = true;
			this.AccLayoutControlGroupParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.AccLayoutControlItemParameter,
            this.layoutControlItem2,
            this.simpleSeparator1});
			this.AccLayoutControlGroupParameter.Location = new System.Drawing.Point(0, 339);
			this.AccLayoutControlGroupParameter.Name = "AccLayoutControlGroupParameter";
			this.AccLayoutControlGroupParameter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.AccLayoutControlGroupParameter.Size = new System.Drawing.Size(594, 171);
			this.AccLayoutControlGroupParameter.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.AccLayoutControlGroupParameter.Click += new System.EventHandler(this.AccLayoutControlGroupParameter_Click);
			// 
			// AccLayoutControlItemParameter
			// 
			this.AccLayoutControlItemParameter.Control = this.propertyGridControlParameter;
			resources.ApplyResources(this.AccLayoutControlItemParameter, "AccLayoutControlItemParameter");
			this.AccLayoutControlItemParameter.Location = new System.Drawing.Point(0, 37);
			this.AccLayoutControlItemParameter.MinSize = new System.Drawing.Size(100, 24);
			this.AccLayoutControlItemParameter.Name = "AccLayoutControlItemParameter";
			this.AccLayoutControlItemParameter.Size = new System.Drawing.Size(507, 139);
			this.AccLayoutControlItemParameter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.AccLayoutControlItemParameter.TextSize = new System.Drawing.Size(0, 0);
			this.AccLayoutControlItemParameter.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.standaloneBarDockControl;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(507, 35);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			resources.ApplyResources(this.simpleSeparator1, "simpleSeparator1");
			this.simpleSeparator1.Location = new System.Drawing.Point(0, 35);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(507, 2);
			// 
			// simpleSeparator
			// 
			this.simpleSeparator.AllowHotTrack = false;
			resources.ApplyResources(this.simpleSeparator, "simpleSeparator");
			this.simpleSeparator.Location = new System.Drawing.Point(0, 0);
			this.simpleSeparator.Name = "simpleSeparator";
			this.simpleSeparator.Size = new System.Drawing.Size(594, 3);
			// 
			// AccLayoutControlItemBaudRate
			// 
			this.AccLayoutControlItemBaudRate.Control = this.imageComboBoxEditBaudRate;
			resources.ApplyResources(this.AccLayoutControlItemBaudRate, "AccLayoutControlItemBaudRate");
			this.AccLayoutControlItemBaudRate.Location = new System.Drawing.Point(0, 227);
			this.AccLayoutControlItemBaudRate.Name = "AccLayoutControlItemBaudRate";
			this.AccLayoutControlItemBaudRate.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemBaudRate.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemFormat
			// 
			this.AccLayoutControlItemFormat.Control = this.imageComboBoxEditFormat;
			resources.ApplyResources(this.AccLayoutControlItemFormat, "AccLayoutControlItemFormat");
			this.AccLayoutControlItemFormat.Location = new System.Drawing.Point(0, 255);
			this.AccLayoutControlItemFormat.Name = "AccLayoutControlItemFormat";
			this.AccLayoutControlItemFormat.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemFormat.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemModbusAddress
			// 
			this.AccLayoutControlItemModbusAddress.Control = this.spinEditModbusAddress;
			resources.ApplyResources(this.AccLayoutControlItemModbusAddress, "AccLayoutControlItemModbusAddress");
			this.AccLayoutControlItemModbusAddress.Location = new System.Drawing.Point(0, 199);
			this.AccLayoutControlItemModbusAddress.Name = "AccLayoutControlItemModbusAddress";
			this.AccLayoutControlItemModbusAddress.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemModbusAddress.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemModuleInterfaceUDC
			// 
			this.AccLayoutControlItemModuleInterfaceUDC.Control = this.imageComboBoxEditModuleInterfaceUDC;
			resources.ApplyResources(this.AccLayoutControlItemModuleInterfaceUDC, "AccLayoutControlItemModuleInterfaceUDC");
			this.AccLayoutControlItemModuleInterfaceUDC.Location = new System.Drawing.Point(0, 87);
			this.AccLayoutControlItemModuleInterfaceUDC.Name = "AccLayoutControlItemModuleInterfaceUDC";
			this.AccLayoutControlItemModuleInterfaceUDC.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemModuleInterfaceUDC.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemExternalIdentifier
			// 
			this.AccLayoutControlItemExternalIdentifier.Control = this.spinEditExternalIdentifier;
			resources.ApplyResources(this.AccLayoutControlItemExternalIdentifier, "AccLayoutControlItemExternalIdentifier");
			this.AccLayoutControlItemExternalIdentifier.Location = new System.Drawing.Point(0, 311);
			this.AccLayoutControlItemExternalIdentifier.Name = "AccLayoutControlItemExternalIdentifier";
			this.AccLayoutControlItemExternalIdentifier.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemExternalIdentifier.TextSize = new System.Drawing.Size(103, 16);
			// 
			// AccLayoutControlItemHttpPort
			// 
			this.AccLayoutControlItemHttpPort.Control = this.spinEditHttpPort;
			resources.ApplyResources(this.AccLayoutControlItemHttpPort, "AccLayoutControlItemHttpPort");
			this.AccLayoutControlItemHttpPort.Location = new System.Drawing.Point(0, 115);
			this.AccLayoutControlItemHttpPort.Name = "AccLayoutControlItemHttpPort";
			this.AccLayoutControlItemHttpPort.Size = new System.Drawing.Size(594, 28);
			this.AccLayoutControlItemHttpPort.TextSize = new System.Drawing.Size(103, 16);
			// 
			// layoutControlGroupGatewayParameterParameter
			// 
			resources.ApplyResources(this.layoutControlGroupGatewayParameterParameter, "layoutControlGroupGatewayParameterParameter");
			this.layoutControlGroupGatewayParameterParameter.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
			this.layoutControlGroupGatewayParameterParameter.ExpandButtonVisible = true;
			this.layoutControlGroupGatewayParameterParameter.Expanded = false;
			this.layoutControlGroupGatewayParameterParameter.ExpandOnDoubleClick = true;
			this.layoutControlGroupGatewayParameterParameter.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
			this.layoutControlGroupGatewayParameterParameter.Location = new System.Drawing.Point(0, 183);
			this.layoutControlGroupGatewayParameterParameter.Name = "layoutControlGroupGatewayParameterParameter";
			this.layoutControlGroupGatewayParameterParameter.OptionsItemText.TextToControlDistance = 5;
			this.layoutControlGroupGatewayParameterParameter.Size = new System.Drawing.Size(411, 24);
			this.layoutControlGroupGatewayParameterParameter.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			// 
			// layoutControlItem1
			// 
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 39);
			this.layoutControlItem1.Name = "AccLayoutControlItemGatewayParameterGateway";
			this.layoutControlItem1.Size = new System.Drawing.Size(411, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(89, 13);
			// 
			// AccLayoutControlGroupPopupGateway
			// 
			resources.ApplyResources(this.AccLayoutControlGroupPopupGateway, "AccLayoutControlGroupPopupGateway");
			this.AccLayoutControlGroupPopupGateway.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.AccLayoutControlGroupPopupGateway.GroupBordersVisible = false;
			this.AccLayoutControlGroupPopupGateway.Location = new System.Drawing.Point(0, 0);
			this.AccLayoutControlGroupPopupGateway.Name = "AccLayoutControlGroupPopupGateway";
			this.AccLayoutControlGroupPopupGateway.OptionsItemText.TextToControlDistance = 5;
			this.AccLayoutControlGroupPopupGateway.Size = new System.Drawing.Size(206, 226);
			this.AccLayoutControlGroupPopupGateway.TextVisible = false;
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "AccLayoutControlGroupPopupGateway";
			this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
			this.layoutControlGroup1.Size = new System.Drawing.Size(206, 226);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "AccLayoutControlGroupPopupGateway";
			this.layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
			this.layoutControlGroup2.Size = new System.Drawing.Size(206, 226);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// imageCollectionPing
			// 
			this.imageCollectionPing.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionPing.ImageStream")));
			this.imageCollectionPing.Images.SetKeyName(0, "OK.png");
			this.imageCollectionPing.Images.SetKeyName(1, "Fail2.png");
			// 
			// GatewayParameter
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.popupContainerControlGateway);
			this.Controls.Add(this.layoutControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "GatewayParameter";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEditModbusAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditFormat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditBaudRate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyGridControlParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditProfibusAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditProtocol.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditModuleInterface.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditHostAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerEditGateway.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControlGateway)).EndInit();
			this.popupContainerControlGateway.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlPopupGateway)).EndInit();
			this.AccLayoutControlPopupGateway.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageListBoxControlPopupGateway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeListPopupGateway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.projectItemHandleBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPopupGateway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPopupGatewayTreeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPopupGatewayImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditExternalIdentifier.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditModuleInterfaceUDC.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEditHttpPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGateway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemHostAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModuleInterface)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemProtocol)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemProfibusAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemBaudRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemFormat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModbusAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemModuleInterfaceUDC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemExternalIdentifier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemHttpPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupGatewayParameterParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupPopupGateway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollectionPing)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupGatewayParameterParameter;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barToolbar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPing;
        private DevExpress.XtraBars.BarButtonItem barButtonItemUpload;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupPopupGateway;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlGateway;
        private DevExpress.XtraLayout.LayoutControl AccLayoutControlPopupGateway;
        private DevExpress.XtraEditors.ImageListBoxControl imageListBoxControlPopupGateway;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPopupGatewayTreeListName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPopupGateway;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemPopupGatewayTreeList;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemPopupGatewayImageList;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditGateway;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemGateway;
        private DevExpress.XtraEditors.TextEdit textEditHostAddress;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemHostAddress;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditModuleInterface;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemModuleInterface;
        private DevExpress.XtraEditors.SpinEdit spinEditPort;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemPort;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditProtocol;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemProtocol;
        private DevExpress.XtraEditors.SpinEdit spinEditProfibusAddress;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemProfibusAddress;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControlParameter;
        private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupParameter;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemParameter;
        private BaseTreeList treeListPopupGateway;
        private System.Windows.Forms.BindingSource projectItemHandleBindingSource;
        private DevExpress.Utils.ImageCollection imageCollectionPing;

        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditBaudRate;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemBaudRate;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditFormat;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemFormat;
        private DevExpress.XtraEditors.SpinEdit spinEditModbusAddress;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemModbusAddress;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl;
        private DevExpress.XtraBars.Bar barDeviceParameter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemWebAdmin;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraEditors.SpinEdit spinEditExternalIdentifier;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemExternalIdentifier;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditModuleInterfaceUDC;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemModuleInterfaceUDC;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraEditors.SpinEdit spinEditHttpPort;
        private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemHttpPort;
    }
}
