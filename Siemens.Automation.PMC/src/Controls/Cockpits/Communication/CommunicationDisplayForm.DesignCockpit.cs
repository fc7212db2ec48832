/*
 * Builds a communication panel with a fixed column of connection images on the left and, beside
 * it, a stacked column for the PC interface, the FindBleDevices picker, three gateway panels and
 * the device parameter editors. It uses DevExpress layout groups and two standalone toolbars.
 * Captions, masks, glyphs and sizes are applied from the class's resource file. Editor change,
 * key-press and validation events are wired to handler methods elsewhere in the partial class.
 * Every right-column item starts at x = 104, the width reserved for the image column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Threading;
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
public partial class CommunicationDisplayControl : DisplayControl
{
	/// <summary>
	/// Builds the panel's controls, bars and layout tree. All settings are applied between the
	/// BeginInit/SuspendLayout calls and the matching EndInit/ResumeLayout calls, so any added
	/// control must be set up inside that bracket. The bar named barDeviceSettings docks into
	/// standaloneBarDockControlDeviceParameter, while barDeviceParameter docks into
	/// standaloneBarDockControl. Accept and Discard start disabled, and the read/write toggle
	/// starts at false. The spin editors accept 1–255 for the Modbus address, 1–247 for the
	/// external identifier, and up to 126 for the Profibus address. Unpair and Replace are disabled
	/// and never shown.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationDisplayControl));
		this.repositoryItemTextEditIpAddress = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
		this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
		this.AccLayoutControl = new DevExpress.XtraLayout.LayoutControl();
		this.standaloneBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
		this.imageComboBoxEditDeviceParameterTcpProtocol = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.barManager = new DevExpress.XtraBars.BarManager(this.components);
		this.barDeviceSettings = new DevExpress.XtraBars.Bar();
		this.barButtonItemDeviceParameterPing = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItemWebAdmin = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
		this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
		this.standaloneBarDockControlDeviceParameter = new DevExpress.XtraBars.StandaloneBarDockControl();
		this.barDeviceParameter = new DevExpress.XtraBars.Bar();
		this.barButtonItemUploadDeviceParameter = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItemDeviceParameterAcceptChanges = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItemDeviceParameterDiscard = new DevExpress.XtraBars.BarButtonItem();
		this.barEditItemDeviceParameterRW = new DevExpress.XtraBars.BarEditItem();
		this.repositoryItemToggleSwitchDeviceParameter = new DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch();
		this.barButtonItemPairEndDevice = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItemUnPairEndDevice = new DevExpress.XtraBars.BarButtonItem();
		this.barButtonItemReplaceEndDevice = new DevExpress.XtraBars.BarButtonItem();
		this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
		this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
		this.standaloneBarDockControl2 = new DevExpress.XtraBars.StandaloneBarDockControl();
		this.imageCollectionLock = new DevExpress.Utils.ImageCollection(this.components);
		this.spinEditDeviceParameterPort = new DevExpress.XtraEditors.SpinEdit();
		this.imageComboBoxEditDeviceParameterProtocol = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.imageComboBoxEditDeviceParameterFormat = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.imageComboBoxEditDeviceParameterBaudRate = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.propertyGridControlPcInterface = new DevExpress.XtraVerticalGrid.PropertyGridControl();
		this.spinEditDeviceParameterProfibusAddress = new DevExpress.XtraEditors.SpinEdit();
		this.imageComboBoxEditDeviceParameterDeviceInterface = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.spinEditDeviceParameterModbusAddress = new DevExpress.XtraEditors.SpinEdit();
		this.textEditDeviceParameterHostAddress = new DevExpress.XtraEditors.TextEdit();
		this.propertyGridControlDeviceParameter = new DevExpress.XtraVerticalGrid.PropertyGridControl();
		this.connectionImages = new ConnectionImages();
		this.imageComboBoxEditPcInterface = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.gatewayParameter = new GatewayParameter();
		this.gatewayParameter2 = new GatewayParameter();
		this.spinEditDeviceParameterExternalIdentifier = new DevExpress.XtraEditors.SpinEdit();
		this.gatewayParameter3 = new GatewayParameter();
		this.spinEditDeviceParameterHttpPort = new DevExpress.XtraEditors.SpinEdit();
		this.imageComboBoxEditFindBleDevices = new DevExpress.XtraEditors.ImageComboBoxEdit();
		this.simpleButtonRefresh = new DevExpress.XtraEditors.SimpleButton();
		this.AccLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemConnectionImages = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlGroupDeviceParameter = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemDeviceParameterHostAddress = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterModbusAddress = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterBar = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterProfibusAddress = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterBaudRate = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterFormat = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterProtocol = new DevExpress.XtraLayout.LayoutControlItem();
		this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
		this.AccLayoutControlItemDeviceParameterPort = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterTcpProtocol = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlGroupDeviceParameterParameter = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemDeviceParameterProperties = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutControlItemToolbarDeviceParameter = new DevExpress.XtraLayout.LayoutControlItem();
		this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
		this.AccLayoutControlItemDeviceParameterDeviceInterface = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterExternalIdentifier = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemDeviceParameterHttpPort = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlGroupPcInterface = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemPcInterface = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutControlGroupPcParameter = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemPcInterfaceProperties = new DevExpress.XtraLayout.LayoutControlItem();
		this.splitterItemGw2Device = new DevExpress.XtraLayout.SplitterItem();
		this.AccLayoutControlGroupGatewayParameter = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemGateway = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlGroupGatewayParameter2 = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemGatewayParameter2 = new DevExpress.XtraLayout.LayoutControlItem();
		this.splitterItemGwGw2 = new DevExpress.XtraLayout.SplitterItem();
		this.splitterItemPcGw = new DevExpress.XtraLayout.SplitterItem();
		this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
		this.AccLayoutControlGroupGatewayParameter3 = new DevExpress.XtraLayout.LayoutControlGroup();
		this.AccLayoutControlItemGatewayParameter3 = new DevExpress.XtraLayout.LayoutControlItem();
		this.splitterItemGw3Device = new DevExpress.XtraLayout.SplitterItem();
		this.AccLayoutControlGroupFindBleDevices = new DevExpress.XtraLayout.LayoutControlGroup();
		this.layoutControlItemRefreshButton = new DevExpress.XtraLayout.LayoutControlItem();
		this.AccLayoutControlItemFindBleDevices = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutControlItemGatewayParameter = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
		this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
		this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
		this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
		this.imageCollectionPing = new DevExpress.Utils.ImageCollection(this.components);
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditIpAddress)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControl)).BeginInit();
		this.AccLayoutControl.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterTcpProtocol.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemToggleSwitchDeviceParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageCollectionLock)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterPort.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterProtocol.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterFormat.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterBaudRate.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.propertyGridControlPcInterface)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterProfibusAddress.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterDeviceInterface.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterModbusAddress.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.textEditDeviceParameterHostAddress.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.propertyGridControlDeviceParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditPcInterface.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterExternalIdentifier.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterHttpPort.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditFindBleDevices.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroup)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemConnectionImages)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupDeviceParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterHostAddress)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterModbusAddress)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterBar)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProfibusAddress)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterBaudRate)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterFormat)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProtocol)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterPort)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterTcpProtocol)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupDeviceParameterParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProperties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbarDeviceParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterDeviceInterface)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterExternalIdentifier)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterHttpPort)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupPcInterface)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPcInterface)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPcParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPcInterfaceProperties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGw2Device)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGateway)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGatewayParameter2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGwGw2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemPcGw)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter3)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGatewayParameter3)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGw3Device)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupFindBleDevices)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRefreshButton)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemFindBleDevices)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGatewayParameter)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.imageCollectionPing)).BeginInit();
		this.SuspendLayout();
		//
		// repositoryItemTextEditIpAddress
		//
		resources.ApplyResources(this.repositoryItemTextEditIpAddress, "repositoryItemTextEditIpAddress");
		this.repositoryItemTextEditIpAddress.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditIpAddress.Mask.MaskType")));
		this.repositoryItemTextEditIpAddress.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEditIpAddress.Mask.ShowPlaceHolders")));
		this.repositoryItemTextEditIpAddress.Name = "repositoryItemTextEditIpAddress";
		//
		// repositoryItemTextEdit1
		//
		resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
		this.repositoryItemTextEdit1.Mask.EditMask = resources.GetString("repositoryItemTextEdit1.Mask.EditMask");
		this.repositoryItemTextEdit1.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit1.Mask.MaskType")));
		this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
		//
		// AccLayoutControl
		//
		this.AccLayoutControl.AllowCustomization = false;
		this.AccLayoutControl.Controls.Add(this.standaloneBarDockControl);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditDeviceParameterTcpProtocol);
		this.AccLayoutControl.Controls.Add(this.spinEditDeviceParameterPort);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditDeviceParameterProtocol);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditDeviceParameterFormat);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditDeviceParameterBaudRate);
		this.AccLayoutControl.Controls.Add(this.propertyGridControlPcInterface);
		this.AccLayoutControl.Controls.Add(this.spinEditDeviceParameterProfibusAddress);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditDeviceParameterDeviceInterface);
		this.AccLayoutControl.Controls.Add(this.standaloneBarDockControlDeviceParameter);
		this.AccLayoutControl.Controls.Add(this.spinEditDeviceParameterModbusAddress);
		this.AccLayoutControl.Controls.Add(this.textEditDeviceParameterHostAddress);
		this.AccLayoutControl.Controls.Add(this.propertyGridControlDeviceParameter);
		this.AccLayoutControl.Controls.Add(this.connectionImages);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditPcInterface);
		this.AccLayoutControl.Controls.Add(this.gatewayParameter);
		this.AccLayoutControl.Controls.Add(this.gatewayParameter2);
		this.AccLayoutControl.Controls.Add(this.spinEditDeviceParameterExternalIdentifier);
		this.AccLayoutControl.Controls.Add(this.gatewayParameter3);
		this.AccLayoutControl.Controls.Add(this.spinEditDeviceParameterHttpPort);
		this.AccLayoutControl.Controls.Add(this.imageComboBoxEditFindBleDevices);
		this.AccLayoutControl.Controls.Add(this.simpleButtonRefresh);
		resources.ApplyResources(this.AccLayoutControl, "AccLayoutControl");
		this.AccLayoutControl.Name = "AccLayoutControl";
		this.AccLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(630, 170, 563, 666);
		this.AccLayoutControl.Root = this.AccLayoutControlGroup;
		//
		// standaloneBarDockControl
		//
		this.standaloneBarDockControl.CausesValidation = false;
		resources.ApplyResources(this.standaloneBarDockControl, "standaloneBarDockControl");
		this.standaloneBarDockControl.Name = "standaloneBarDockControl";
		//
		// imageComboBoxEditDeviceParameterTcpProtocol
		//
		resources.ApplyResources(this.imageComboBoxEditDeviceParameterTcpProtocol, "imageComboBoxEditDeviceParameterTcpProtocol");
		this.imageComboBoxEditDeviceParameterTcpProtocol.MenuManager = this.barManager;
		this.imageComboBoxEditDeviceParameterTcpProtocol.Name = "imageComboBoxEditDeviceParameterTcpProtocol";
		this.imageComboBoxEditDeviceParameterTcpProtocol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditDeviceParameterTcpProtocol.Properties.Buttons"))))});
		this.imageComboBoxEditDeviceParameterTcpProtocol.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditDeviceParameterTcpProtocol.EditValueChanged += new System.EventHandler(this.imageComboBoxEditDeviceParameterTcpProtocol_EditValueChanged);
		//
		// barManager
		//
		this.barManager.AllowCustomization = false;
		this.barManager.AllowMoveBarOnToolbar = false;
		this.barManager.AllowQuickCustomization = false;
		this.barManager.AllowShowToolbarsPopup = false;
		this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {this.barDeviceSettings, this.barDeviceParameter});
		this.barManager.DockControls.Add(this.barDockControlTop);
		this.barManager.DockControls.Add(this.barDockControlBottom);
		this.barManager.DockControls.Add(this.barDockControlLeft);
		this.barManager.DockControls.Add(this.barDockControlRight);
		this.barManager.DockControls.Add(this.standaloneBarDockControlDeviceParameter);
		this.barManager.DockControls.Add(this.standaloneBarDockControl);
		this.barManager.DockControls.Add(this.standaloneBarDockControl1);
		this.barManager.DockControls.Add(this.standaloneBarDockControl2);
		this.barManager.Form = this;
		this.barManager.Images = this.imageCollectionLock;
		this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {this.barEditItemDeviceParameterRW, this.barButtonItemDeviceParameterAcceptChanges, this.barButtonItemDeviceParameterPing, this.barButtonItemUploadDeviceParameter, this.barButtonItemDeviceParameterDiscard, this.barButtonItemWebAdmin, this.barButtonItem1, this.barStaticItem1, this.barButtonItemPairEndDevice, this.barButtonItemUnPairEndDevice, this.barButtonItemReplaceEndDevice});
		this.barManager.MaxItemId = 17;
		this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {this.repositoryItemToggleSwitchDeviceParameter});
		this.barManager.TransparentEditors = true;
		//
		// barDeviceSettings
		//
		this.barDeviceSettings.BarName = "Tools";
		this.barDeviceSettings.DockCol = 0;
		this.barDeviceSettings.DockRow = 0;
		this.barDeviceSettings.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
		this.barDeviceSettings.FloatLocation = new System.Drawing.Point(2110, 467);
		this.barDeviceSettings.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeviceParameterPing), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemWebAdmin), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1), new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1)});
		this.barDeviceSettings.OptionsBar.AllowQuickCustomization = false;
		this.barDeviceSettings.OptionsBar.DisableClose = true;
		this.barDeviceSettings.OptionsBar.DisableCustomization = true;
		this.barDeviceSettings.OptionsBar.DrawBorder = false;
		this.barDeviceSettings.OptionsBar.DrawDragBorder = false;
		this.barDeviceSettings.OptionsBar.UseWholeRow = true;
		this.barDeviceSettings.StandaloneBarDockControl = this.standaloneBarDockControlDeviceParameter;
		resources.ApplyResources(this.barDeviceSettings, "barDeviceSettings");
		//
		// barButtonItemDeviceParameterPing
		//
		resources.ApplyResources(this.barButtonItemDeviceParameterPing, "barButtonItemDeviceParameterPing");
		this.barButtonItemDeviceParameterPing.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemDeviceParameterPing.Glyph")));
		this.barButtonItemDeviceParameterPing.Id = 2;
		this.barButtonItemDeviceParameterPing.Name = "barButtonItemDeviceParameterPing";
		this.barButtonItemDeviceParameterPing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDeviceParameterPing_ItemClick);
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
		// standaloneBarDockControlDeviceParameter
		//
		this.standaloneBarDockControlDeviceParameter.CausesValidation = false;
		resources.ApplyResources(this.standaloneBarDockControlDeviceParameter, "standaloneBarDockControlDeviceParameter");
		this.standaloneBarDockControlDeviceParameter.Name = "standaloneBarDockControlDeviceParameter";
		//
		// barDeviceParameter
		//
		this.barDeviceParameter.BarName = "Custom 3";
		this.barDeviceParameter.DockCol = 0;
		this.barDeviceParameter.DockRow = 0;
		this.barDeviceParameter.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
		this.barDeviceParameter.FloatLocation = new System.Drawing.Point(2102, 919);
		this.barDeviceParameter.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUploadDeviceParameter), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeviceParameterAcceptChanges), new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemDeviceParameterRW), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPairEndDevice), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUnPairEndDevice), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReplaceEndDevice), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeviceParameterDiscard)});
		this.barDeviceParameter.OptionsBar.AllowQuickCustomization = false;
		this.barDeviceParameter.OptionsBar.DisableClose = true;
		this.barDeviceParameter.OptionsBar.DisableCustomization = true;
		this.barDeviceParameter.OptionsBar.DrawBorder = false;
		this.barDeviceParameter.OptionsBar.DrawDragBorder = false;
		this.barDeviceParameter.OptionsBar.UseWholeRow = true;
		this.barDeviceParameter.StandaloneBarDockControl = this.standaloneBarDockControl;
		resources.ApplyResources(this.barDeviceParameter, "barDeviceParameter");
		//
		// barButtonItemUploadDeviceParameter
		//
		resources.ApplyResources(this.barButtonItemUploadDeviceParameter, "barButtonItemUploadDeviceParameter");
		this.barButtonItemUploadDeviceParameter.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUploadDeviceParameter.Glyph")));
		this.barButtonItemUploadDeviceParameter.Id = 8;
		this.barButtonItemUploadDeviceParameter.Name = "barButtonItemUploadDeviceParameter";
		this.barButtonItemUploadDeviceParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUploadDeviceParameter_ItemClick);
		//
		// barButtonItemDeviceParameterAcceptChanges
		//
		resources.ApplyResources(this.barButtonItemDeviceParameterAcceptChanges, "barButtonItemDeviceParameterAcceptChanges");
		this.barButtonItemDeviceParameterAcceptChanges.Enabled = false;
		this.barButtonItemDeviceParameterAcceptChanges.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemDeviceParameterAcceptChanges.Glyph")));
		this.barButtonItemDeviceParameterAcceptChanges.Id = 1;
		this.barButtonItemDeviceParameterAcceptChanges.Name = "barButtonItemDeviceParameterAcceptChanges";
		this.barButtonItemDeviceParameterAcceptChanges.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDeviceParameterAcceptChanges_ItemClick);
		//
		// barButtonItemDeviceParameterDiscard
		//
		resources.ApplyResources(this.barButtonItemDeviceParameterDiscard, "barButtonItemDeviceParameterDiscard");
		this.barButtonItemDeviceParameterDiscard.Enabled = false;
		this.barButtonItemDeviceParameterDiscard.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemDeviceParameterDiscard.Glyph")));
		this.barButtonItemDeviceParameterDiscard.Id = 9;
		this.barButtonItemDeviceParameterDiscard.Name = "barButtonItemDeviceParameterDiscard";
		this.barButtonItemDeviceParameterDiscard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDeviceParameterDiscard_ItemClick);
		//
		// barEditItemDeviceParameterRW
		//
		resources.ApplyResources(this.barEditItemDeviceParameterRW, "barEditItemDeviceParameterRW");
		this.barEditItemDeviceParameterRW.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.barEditItemDeviceParameterRW.Edit = this.repositoryItemToggleSwitchDeviceParameter;
		this.barEditItemDeviceParameterRW.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
		this.barEditItemDeviceParameterRW.EditValue = false;
		this.barEditItemDeviceParameterRW.Id = 0;
		this.barEditItemDeviceParameterRW.ImageIndex = 0;
		this.barEditItemDeviceParameterRW.ItemAppearance.Disabled.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemAppearance.Disabled.BackColor")));
		this.barEditItemDeviceParameterRW.ItemAppearance.Disabled.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemAppearance.Hovered.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemAppearance.Hovered.BackColor")));
		this.barEditItemDeviceParameterRW.ItemAppearance.Hovered.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemAppearance.Normal.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemAppearance.Normal.BackColor")));
		this.barEditItemDeviceParameterRW.ItemAppearance.Normal.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemAppearance.Pressed.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemAppearance.Pressed.BackColor")));
		this.barEditItemDeviceParameterRW.ItemAppearance.Pressed.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Hovered.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemInMenuAppearance.Hovered.BackColor")));
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Hovered.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Normal.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemInMenuAppearance.Normal.BackColor")));
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Normal.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Pressed.BackColor = ((System.Drawing.Color)(resources.GetObject("barEditItemDeviceParameterRW.ItemInMenuAppearance.Pressed.BackColor")));
		this.barEditItemDeviceParameterRW.ItemInMenuAppearance.Pressed.Options.UseBackColor = true;
		this.barEditItemDeviceParameterRW.Name = "barEditItemDeviceParameterRW";
		this.barEditItemDeviceParameterRW.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
		//
		// repositoryItemToggleSwitchDeviceParameter
		//
		this.repositoryItemToggleSwitchDeviceParameter.AllowFocused = false;
		this.repositoryItemToggleSwitchDeviceParameter.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("repositoryItemToggleSwitchDeviceParameter.Appearance.BackColor")));
		this.repositoryItemToggleSwitchDeviceParameter.Appearance.Options.UseBackColor = true;
		resources.ApplyResources(this.repositoryItemToggleSwitchDeviceParameter, "repositoryItemToggleSwitchDeviceParameter");
		this.repositoryItemToggleSwitchDeviceParameter.Name = "repositoryItemToggleSwitchDeviceParameter";
		this.repositoryItemToggleSwitchDeviceParameter.EditValueChanged += new System.EventHandler(this.repositoryItemToggleSwitchDeviceParameter_EditValueChanged);
		//
		// barButtonItemPairEndDevice
		//
		resources.ApplyResources(this.barButtonItemPairEndDevice, "barButtonItemPairEndDevice");
		this.barButtonItemPairEndDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemPairEndDevice.Glyph")));
		this.barButtonItemPairEndDevice.Id = 14;
		this.barButtonItemPairEndDevice.Name = "barButtonItemPairEndDevice";
		//
		// barButtonItemUnPairEndDevice
		//
		resources.ApplyResources(this.barButtonItemUnPairEndDevice, "barButtonItemUnPairEndDevice");
		this.barButtonItemUnPairEndDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUnPairEndDevice.Glyph")));
		this.barButtonItemUnPairEndDevice.Id = 15;
		this.barButtonItemUnPairEndDevice.Enabled = false;
		this.barButtonItemUnPairEndDevice.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
		this.barButtonItemUnPairEndDevice.Name = "barButtonItemUnPairEndDevice";
		//
		// barButtonItemReplaceEndDevice
		//
		resources.ApplyResources(this.barButtonItemReplaceEndDevice, "barButtonItemReplaceEndDevice");
		this.barButtonItemReplaceEndDevice.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReplaceEndDevice.Glyph")));
		this.barButtonItemReplaceEndDevice.Id = 16;
		this.barButtonItemReplaceEndDevice.Enabled = false;
		this.barButtonItemReplaceEndDevice.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
		this.barButtonItemReplaceEndDevice.Name = "barButtonItemReplaceEndDevice";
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
		// standaloneBarDockControl1
		//
		this.standaloneBarDockControl1.CausesValidation = false;
		resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
		this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
		//
		// standaloneBarDockControl2
		//
		this.standaloneBarDockControl2.CausesValidation = false;
		resources.ApplyResources(this.standaloneBarDockControl2, "standaloneBarDockControl2");
		this.standaloneBarDockControl2.Name = "standaloneBarDockControl2";
		//
		// imageCollectionLock
		//
		this.imageCollectionLock.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionLock.ImageStream")));
		this.imageCollectionLock.Images.SetKeyName(0, "Lock.png");
		this.imageCollectionLock.Images.SetKeyName(1, "unlock.png");
		//
		// spinEditDeviceParameterPort
		//
		resources.ApplyResources(this.spinEditDeviceParameterPort, "spinEditDeviceParameterPort");
		this.spinEditDeviceParameterPort.MenuManager = this.barManager;
		this.spinEditDeviceParameterPort.Name = "spinEditDeviceParameterPort";
		this.spinEditDeviceParameterPort.Properties.Appearance.Options.UseTextOptions = true;
		this.spinEditDeviceParameterPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.spinEditDeviceParameterPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditDeviceParameterPort.Properties.Buttons"))))});
		this.spinEditDeviceParameterPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditDeviceParameterPort.Properties.Mask.MaskType")));
		this.spinEditDeviceParameterPort.Properties.MaxValue = new decimal(new int[] {65535, 0, 0, 0});
		this.spinEditDeviceParameterPort.StyleController = this.AccLayoutControl;
		this.spinEditDeviceParameterPort.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
		this.spinEditDeviceParameterPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditDeviceParameterPort_KeyPress);
		this.spinEditDeviceParameterPort.Validated += new System.EventHandler(this.spinEditDeviceParameterPort_Validated);
		//
		// imageComboBoxEditDeviceParameterProtocol
		//
		resources.ApplyResources(this.imageComboBoxEditDeviceParameterProtocol, "imageComboBoxEditDeviceParameterProtocol");
		this.imageComboBoxEditDeviceParameterProtocol.MenuManager = this.barManager;
		this.imageComboBoxEditDeviceParameterProtocol.Name = "imageComboBoxEditDeviceParameterProtocol";
		this.imageComboBoxEditDeviceParameterProtocol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditDeviceParameterProtocol.Properties.Buttons"))))});
		this.imageComboBoxEditDeviceParameterProtocol.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditDeviceParameterProtocol.EditValueChanged += new System.EventHandler(this.imageComboBoxEditDeviceParameterProtocol_EditValueChanged);
		//
		// imageComboBoxEditDeviceParameterFormat
		//
		resources.ApplyResources(this.imageComboBoxEditDeviceParameterFormat, "imageComboBoxEditDeviceParameterFormat");
		this.imageComboBoxEditDeviceParameterFormat.MenuManager = this.barManager;
		this.imageComboBoxEditDeviceParameterFormat.Name = "imageComboBoxEditDeviceParameterFormat";
		this.imageComboBoxEditDeviceParameterFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditDeviceParameterFormat.Properties.Buttons"))))});
		this.imageComboBoxEditDeviceParameterFormat.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditDeviceParameterFormat.EditValueChanged += new System.EventHandler(this.imageComboBoxEditDeviceParameterFormat_EditValueChanged);
		//
		// imageComboBoxEditDeviceParameterBaudRate
		//
		resources.ApplyResources(this.imageComboBoxEditDeviceParameterBaudRate, "imageComboBoxEditDeviceParameterBaudRate");
		this.imageComboBoxEditDeviceParameterBaudRate.MenuManager = this.barManager;
		this.imageComboBoxEditDeviceParameterBaudRate.Name = "imageComboBoxEditDeviceParameterBaudRate";
		this.imageComboBoxEditDeviceParameterBaudRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditDeviceParameterBaudRate.Properties.Buttons"))))});
		this.imageComboBoxEditDeviceParameterBaudRate.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditDeviceParameterBaudRate.EditValueChanged += new System.EventHandler(this.imageComboBoxEditDeviceParameterBaudRate_EditValueChanged);
		//
		// propertyGridControlPcInterface
		//
		resources.ApplyResources(this.propertyGridControlPcInterface, "propertyGridControlPcInterface");
		this.propertyGridControlPcInterface.Name = "propertyGridControlPcInterface";
		//
		// spinEditDeviceParameterProfibusAddress
		//
		resources.ApplyResources(this.spinEditDeviceParameterProfibusAddress, "spinEditDeviceParameterProfibusAddress");
		this.spinEditDeviceParameterProfibusAddress.MenuManager = this.barManager;
		this.spinEditDeviceParameterProfibusAddress.Name = "spinEditDeviceParameterProfibusAddress";
		this.spinEditDeviceParameterProfibusAddress.Properties.Appearance.Options.UseTextOptions = true;
		this.spinEditDeviceParameterProfibusAddress.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.spinEditDeviceParameterProfibusAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditDeviceParameterProfibusAddress.Properties.Buttons"))))});
		this.spinEditDeviceParameterProfibusAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditDeviceParameterProfibusAddress.Properties.Mask.MaskType")));
		this.spinEditDeviceParameterProfibusAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditDeviceParameterProfibusAddress.Properties.Mask.ShowPlaceHolders")));
		this.spinEditDeviceParameterProfibusAddress.Properties.MaxValue = new decimal(new int[] {126, 0, 0, 0});
		this.spinEditDeviceParameterProfibusAddress.StyleController = this.AccLayoutControl;
		this.spinEditDeviceParameterProfibusAddress.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
		this.spinEditDeviceParameterProfibusAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditDeviceParameterProfibusAddress_KeyPress);
		this.spinEditDeviceParameterProfibusAddress.Validated += new System.EventHandler(this.spinEditDeviceParameterProfibusAddress_Validated);
		//
		// imageComboBoxEditDeviceParameterDeviceInterface
		//
		resources.ApplyResources(this.imageComboBoxEditDeviceParameterDeviceInterface, "imageComboBoxEditDeviceParameterDeviceInterface");
		this.imageComboBoxEditDeviceParameterDeviceInterface.MenuManager = this.barManager;
		this.imageComboBoxEditDeviceParameterDeviceInterface.Name = "imageComboBoxEditDeviceParameterDeviceInterface";
		this.imageComboBoxEditDeviceParameterDeviceInterface.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditDeviceParameterDeviceInterface.Properties.Buttons"))))});
		this.imageComboBoxEditDeviceParameterDeviceInterface.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditDeviceParameterDeviceInterface.EditValueChanged += new System.EventHandler(this.imageComboBoxEditDeviceParameterDeviceInterface_EditValueChanged);
		//
		// spinEditDeviceParameterModbusAddress
		//
		resources.ApplyResources(this.spinEditDeviceParameterModbusAddress, "spinEditDeviceParameterModbusAddress");
		this.spinEditDeviceParameterModbusAddress.Name = "spinEditDeviceParameterModbusAddress";
		this.spinEditDeviceParameterModbusAddress.Properties.Appearance.Options.UseTextOptions = true;
		this.spinEditDeviceParameterModbusAddress.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.spinEditDeviceParameterModbusAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditDeviceParameterModbusAddress.Properties.Buttons"))))});
		this.spinEditDeviceParameterModbusAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditDeviceParameterModbusAddress.Properties.Mask.MaskType")));
		this.spinEditDeviceParameterModbusAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditDeviceParameterModbusAddress.Properties.Mask.ShowPlaceHolders")));
		this.spinEditDeviceParameterModbusAddress.Properties.MaxValue = new decimal(new int[] {255, 0, 0, 0});
		this.spinEditDeviceParameterModbusAddress.Properties.MinValue = new decimal(new int[] {1, 0, 0, 0});
		this.spinEditDeviceParameterModbusAddress.StyleController = this.AccLayoutControl;
		this.spinEditDeviceParameterModbusAddress.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
		this.spinEditDeviceParameterModbusAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditDeviceParameterModbusAddress_KeyPress);
		this.spinEditDeviceParameterModbusAddress.Validated += new System.EventHandler(this.spinEditDeviceParameterModbusAddress_Validated);
		//
		// textEditDeviceParameterHostAddress
		//
		resources.ApplyResources(this.textEditDeviceParameterHostAddress, "textEditDeviceParameterHostAddress");
		this.textEditDeviceParameterHostAddress.Name = "textEditDeviceParameterHostAddress";
		this.textEditDeviceParameterHostAddress.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditDeviceParameterHostAddress.Properties.Mask.MaskType")));
		this.textEditDeviceParameterHostAddress.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("textEditDeviceParameterHostAddress.Properties.Mask.ShowPlaceHolders")));
		this.textEditDeviceParameterHostAddress.StyleController = this.AccLayoutControl;
		this.textEditDeviceParameterHostAddress.EditValueChanged += new System.EventHandler(this.textEditDeviceParameterHostAddress_EditValueChanged);
		this.textEditDeviceParameterHostAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditDeviceParameterHostAddress_KeyPress);
		this.textEditDeviceParameterHostAddress.Validated += new System.EventHandler(this.textEditDeviceParameterHostAddress_Validated);
		//
		// propertyGridControlDeviceParameter
		//
		resources.ApplyResources(this.propertyGridControlDeviceParameter, "propertyGridControlDeviceParameter");
		this.propertyGridControlDeviceParameter.Appearance.DisabledRow.BackColor = ((System.Drawing.Color)(resources.GetObject("propertyGridControlDeviceParameter.Appearance.DisabledRow.BackColor")));
		this.propertyGridControlDeviceParameter.Appearance.DisabledRow.Options.UseBackColor = true;
		this.propertyGridControlDeviceParameter.DefaultEditors.AddRange(new DevExpress.XtraVerticalGrid.Rows.DefaultEditor[] {new DevExpress.XtraVerticalGrid.Rows.DefaultEditor(typeof(int), this.repositoryItemTextEdit1)});
		this.propertyGridControlDeviceParameter.Name = "propertyGridControlDeviceParameter";
		this.propertyGridControlDeviceParameter.OptionsBehavior.Editable = false;
		this.propertyGridControlDeviceParameter.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
		this.propertyGridControlDeviceParameter.OptionsBehavior.ResizeRowHeaders = false;
		this.propertyGridControlDeviceParameter.CustomRecordCellEdit += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.propertyGridControlDeviceParameter_CustomRecordCellEdit);
		this.propertyGridControlDeviceParameter.CustomDrawRowValueCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventHandler(this.propertyGridControlDeviceParameter_CustomDrawRowValueCell);
		this.propertyGridControlDeviceParameter.CellValueChanging += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.propertyGridControlDeviceParameter_CellValueChanging);
		this.propertyGridControlDeviceParameter.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGridControlDeviceParameter_ValidatingEditor);
		//
		// connectionImages
		//
		this.connectionImages.BackColor = System.Drawing.Color.White;
		this.connectionImages.ConnectionReady = false;
		this.connectionImages.DeviceHandle = null;
		this.connectionImages.DeviceImageStart = 350;
		this.connectionImages.GatewayCount = 0;
		this.connectionImages.GatewayHandle1 = null;
		this.connectionImages.GatewayHandle2 = null;
		this.connectionImages.GatewayHandle3 = null;
		this.connectionImages.ImageBluetooth = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageBluetooth")));
		this.connectionImages.ImageCross = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageCross")));
		this.connectionImages.ImageDevice = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageDevice")));
		this.connectionImages.ImageEthernet = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageEthernet")));
		this.connectionImages.ImageGateway = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageGateway")));
		this.connectionImages.ImageGateway2 = null;
		this.connectionImages.ImageGateway3 = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageGateway3")));
		this.connectionImages.ImageLineGatewayToDevice = null;
		this.connectionImages.ImagePc = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImagePc")));
		this.connectionImages.ImageProfibus = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageProfibus")));
		this.connectionImages.ImageSerial = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageSerial")));
		this.connectionImages.ImageZigbee = ((System.Drawing.Image)(resources.GetObject("connectionImages.ImageZigbee")));
		this.connectionImages.IsGatewayPresent = true;
		this.connectionImages.IsTcp = false;
		resources.ApplyResources(this.connectionImages, "connectionImages");
		this.connectionImages.Name = "connectionImages";
		this.connectionImages.PcInterface = null;
		//
		// imageComboBoxEditPcInterface
		//
		resources.ApplyResources(this.imageComboBoxEditPcInterface, "imageComboBoxEditPcInterface");
		this.imageComboBoxEditPcInterface.Name = "imageComboBoxEditPcInterface";
		this.imageComboBoxEditPcInterface.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditPcInterface.Properties.Buttons"))))});
		this.imageComboBoxEditPcInterface.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditPcInterface.EditValueChanged += new System.EventHandler(this.imageComboBoxEditPcInterface_SelectedValueChanged);
		//
		// gatewayParameter
		//
		resources.ApplyResources(this.gatewayParameter, "gatewayParameter");
		this.gatewayParameter.GatewayHierarchyLevel = 1;
		this.gatewayParameter.Name = "gatewayParameter";
		this.gatewayParameter.BeforePing += new System.EventHandler<System.EventArgs>(this.gatewayParameter_BeforePing);
		this.gatewayParameter.BeforeSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter_BeforeSetGateway);
		this.gatewayParameter.AfterSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter_AfterSetGateway);
		this.gatewayParameter.RefreshGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter_RefreshGateway);
		this.gatewayParameter.ProtocolChanged += new System.EventHandler<System.EventArgs>(this.gatewayParameter_ProtocolChanged);
		//
		// gatewayParameter2
		//
		resources.ApplyResources(this.gatewayParameter2, "gatewayParameter2");
		this.gatewayParameter2.GatewayHierarchyLevel = 2;
		this.gatewayParameter2.Name = "gatewayParameter2";
		this.gatewayParameter2.BeforePing += new System.EventHandler<System.EventArgs>(this.gatewayParameter2_BeforePing);
		this.gatewayParameter2.BeforeSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter2_BeforeSetGateway);
		this.gatewayParameter2.AfterSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter2_AfterSetGateway);
		this.gatewayParameter2.RefreshGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter2_RefreshGateway);
		this.gatewayParameter2.ProtocolChanged += new System.EventHandler<System.EventArgs>(this.gatewayParameter2_ProtocolChanged);
		//
		// spinEditDeviceParameterExternalIdentifier
		//
		resources.ApplyResources(this.spinEditDeviceParameterExternalIdentifier, "spinEditDeviceParameterExternalIdentifier");
		this.spinEditDeviceParameterExternalIdentifier.Name = "spinEditDeviceParameterExternalIdentifier";
		this.spinEditDeviceParameterExternalIdentifier.Properties.Appearance.Options.UseTextOptions = true;
		this.spinEditDeviceParameterExternalIdentifier.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.spinEditDeviceParameterExternalIdentifier.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditDeviceParameterExternalIdentifier.Properties.Buttons"))))});
		this.spinEditDeviceParameterExternalIdentifier.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditDeviceParameterExternalIdentifier.Properties.Mask.MaskType")));
		this.spinEditDeviceParameterExternalIdentifier.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinEditDeviceParameterExternalIdentifier.Properties.Mask.ShowPlaceHolders")));
		this.spinEditDeviceParameterExternalIdentifier.Properties.MaxValue = new decimal(new int[] {247, 0, 0, 0});
		this.spinEditDeviceParameterExternalIdentifier.Properties.MinValue = new decimal(new int[] {1, 0, 0, 0});
		this.spinEditDeviceParameterExternalIdentifier.StyleController = this.AccLayoutControl;
		this.spinEditDeviceParameterExternalIdentifier.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
		this.spinEditDeviceParameterExternalIdentifier.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditDeviceParameterExternalIdentifier_KeyPress);
		this.spinEditDeviceParameterExternalIdentifier.Validating += new System.ComponentModel.CancelEventHandler(this.spinEditDeviceParameterExternalIdentifier_Validating);
		this.spinEditDeviceParameterExternalIdentifier.Validated += new System.EventHandler(this.spinEditDeviceParameterExternalIdentifier_Validated);
		//
		// gatewayParameter3
		//
		resources.ApplyResources(this.gatewayParameter3, "gatewayParameter3");
		this.gatewayParameter3.GatewayHierarchyLevel = 3;
		this.gatewayParameter3.Name = "gatewayParameter3";
		this.gatewayParameter3.BeforePing += new System.EventHandler<System.EventArgs>(this.gatewayParameter3_BeforePing);
		this.gatewayParameter3.BeforeSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter3_BeforeSetGateway);
		this.gatewayParameter3.AfterSetGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter3_AfterSetGateway);
		this.gatewayParameter3.RefreshGateway += new System.EventHandler<System.EventArgs>(this.gatewayParameter3_RefreshGateway);
		this.gatewayParameter3.ProtocolChanged += new System.EventHandler<System.EventArgs>(this.gatewayParameter3_ProtocolChanged);
		//
		// spinEditDeviceParameterHttpPort
		//
		resources.ApplyResources(this.spinEditDeviceParameterHttpPort, "spinEditDeviceParameterHttpPort");
		this.spinEditDeviceParameterHttpPort.MenuManager = this.barManager;
		this.spinEditDeviceParameterHttpPort.Name = "spinEditDeviceParameterHttpPort";
		this.spinEditDeviceParameterHttpPort.Properties.Appearance.Options.UseTextOptions = true;
		this.spinEditDeviceParameterHttpPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.spinEditDeviceParameterHttpPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEditDeviceParameterHttpPort.Properties.Buttons"))))});
		this.spinEditDeviceParameterHttpPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinEditDeviceParameterHttpPort.Properties.Mask.MaskType")));
		this.spinEditDeviceParameterHttpPort.Properties.MaxValue = new decimal(new int[] {65535, 0, 0, 0});
		this.spinEditDeviceParameterHttpPort.StyleController = this.AccLayoutControl;
		this.spinEditDeviceParameterHttpPort.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinEdit_EditValueChanging);
		this.spinEditDeviceParameterHttpPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinEditDeviceParameterHttpPort_KeyPress);
		this.spinEditDeviceParameterHttpPort.Validated += new System.EventHandler(this.spinEditDeviceParameterHttpPort_Validated);
		//
		// imageComboBoxEditFindBleDevices
		//
		resources.ApplyResources(this.imageComboBoxEditFindBleDevices, "imageComboBoxEditFindBleDevices");
		this.imageComboBoxEditFindBleDevices.Name = "imageComboBoxEditFindBleDevices";
		this.imageComboBoxEditFindBleDevices.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditFindBleDevices.Properties.Buttons"))))});
		this.imageComboBoxEditFindBleDevices.StyleController = this.AccLayoutControl;
		this.imageComboBoxEditFindBleDevices.EditValueChanged += new System.EventHandler(this.imageComboBoxEditFindBleDevices_EditValueChanged);
		//
		// simpleButtonRefresh
		//
		this.simpleButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonRefresh.Image")));
		this.simpleButtonRefresh.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
		resources.ApplyResources(this.simpleButtonRefresh, "simpleButtonRefresh");
		this.simpleButtonRefresh.Name = "simpleButtonRefresh";
		this.simpleButtonRefresh.StyleController = this.AccLayoutControl;
		this.simpleButtonRefresh.Click += new System.EventHandler(this.simpleButtonRefresh_Click);
		//
		// AccLayoutControlGroup
		//
		resources.ApplyResources(this.AccLayoutControlGroup, "AccLayoutControlGroup");
		this.AccLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.AccLayoutControlGroup.GroupBordersVisible = false;
		this.AccLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemConnectionImages, this.AccLayoutControlGroupDeviceParameter, this.AccLayoutControlGroupPcInterface, this.splitterItemGw2Device, this.AccLayoutControlGroupGatewayParameter, this.AccLayoutControlGroupGatewayParameter2, this.splitterItemGwGw2, this.splitterItemPcGw, this.emptySpaceItem, this.AccLayoutControlGroupGatewayParameter3, this.splitterItemGw3Device, this.AccLayoutControlGroupFindBleDevices});
		this.AccLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlGroup.Name = "Root";
		this.AccLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.AccLayoutControlGroup.Size = new System.Drawing.Size(932, 1450);
		this.AccLayoutControlGroup.TextVisible = false;
		//
		// AccLayoutControlItemConnectionImages
		//
		this.AccLayoutControlItemConnectionImages.Control = this.connectionImages;
		resources.ApplyResources(this.AccLayoutControlItemConnectionImages, "AccLayoutControlItemConnectionImages");
		this.AccLayoutControlItemConnectionImages.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemConnectionImages.MaxSize = new System.Drawing.Size(104, 0);
		this.AccLayoutControlItemConnectionImages.MinSize = new System.Drawing.Size(104, 24);
		this.AccLayoutControlItemConnectionImages.Name = "AccLayoutControlItemConnectionImages";
		this.AccLayoutControlItemConnectionImages.Size = new System.Drawing.Size(104, 1449);
		this.AccLayoutControlItemConnectionImages.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.AccLayoutControlItemConnectionImages.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemConnectionImages.TextVisible = false;
		//
		// AccLayoutControlGroupDeviceParameter
		//
		resources.ApplyResources(this.AccLayoutControlGroupDeviceParameter, "AccLayoutControlGroupDeviceParameter");
		this.AccLayoutControlGroupDeviceParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemDeviceParameterHostAddress, this.AccLayoutControlItemDeviceParameterModbusAddress, this.AccLayoutControlItemDeviceParameterBar, this.AccLayoutControlItemDeviceParameterProfibusAddress, this.AccLayoutControlItemDeviceParameterBaudRate, this.AccLayoutControlItemDeviceParameterFormat, this.AccLayoutControlItemDeviceParameterProtocol, this.simpleSeparator2, this.AccLayoutControlItemDeviceParameterPort, this.AccLayoutControlItemDeviceParameterTcpProtocol, this.AccLayoutControlGroupDeviceParameterParameter, this.AccLayoutControlItemDeviceParameterDeviceInterface, this.AccLayoutControlItemDeviceParameterExternalIdentifier, this.AccLayoutControlItemDeviceParameterHttpPort});
		this.AccLayoutControlGroupDeviceParameter.Location = new System.Drawing.Point(104, 767);
		this.AccLayoutControlGroupDeviceParameter.Name = "AccLayoutControlGroupDeviceParameter";
		this.AccLayoutControlGroupDeviceParameter.Size = new System.Drawing.Size(828, 682);
		//
		// AccLayoutControlItemDeviceParameterHostAddress
		//
		this.AccLayoutControlItemDeviceParameterHostAddress.Control = this.textEditDeviceParameterHostAddress;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterHostAddress, "AccLayoutControlItemDeviceParameterHostAddress");
		this.AccLayoutControlItemDeviceParameterHostAddress.Location = new System.Drawing.Point(0, 55);
		this.AccLayoutControlItemDeviceParameterHostAddress.MaxSize = new System.Drawing.Size(0, 24);
		this.AccLayoutControlItemDeviceParameterHostAddress.MinSize = new System.Drawing.Size(110, 24);
		this.AccLayoutControlItemDeviceParameterHostAddress.Name = "AccLayoutControlItemDeviceParameterHostAddress";
		this.AccLayoutControlItemDeviceParameterHostAddress.Size = new System.Drawing.Size(790, 24);
		this.AccLayoutControlItemDeviceParameterHostAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.AccLayoutControlItemDeviceParameterHostAddress.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterModbusAddress
		//
		this.AccLayoutControlItemDeviceParameterModbusAddress.Control = this.spinEditDeviceParameterModbusAddress;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterModbusAddress, "AccLayoutControlItemDeviceParameterModbusAddress");
		this.AccLayoutControlItemDeviceParameterModbusAddress.Location = new System.Drawing.Point(0, 207);
		this.AccLayoutControlItemDeviceParameterModbusAddress.Name = "AccLayoutControlItemDeviceParameterModbusAddress";
		this.AccLayoutControlItemDeviceParameterModbusAddress.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterModbusAddress.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterBar
		//
		this.AccLayoutControlItemDeviceParameterBar.Control = this.standaloneBarDockControlDeviceParameter;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterBar, "AccLayoutControlItemDeviceParameterBar");
		this.AccLayoutControlItemDeviceParameterBar.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemDeviceParameterBar.Name = "AccLayoutControlItemDeviceParameterBar";
		this.AccLayoutControlItemDeviceParameterBar.Size = new System.Drawing.Size(790, 52);
		this.AccLayoutControlItemDeviceParameterBar.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemDeviceParameterBar.TextVisible = false;
		//
		// AccLayoutControlItemDeviceParameterProfibusAddress
		//
		this.AccLayoutControlItemDeviceParameterProfibusAddress.Control = this.spinEditDeviceParameterProfibusAddress;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterProfibusAddress, "AccLayoutControlItemDeviceParameterProfibusAddress");
		this.AccLayoutControlItemDeviceParameterProfibusAddress.Location = new System.Drawing.Point(0, 335);
		this.AccLayoutControlItemDeviceParameterProfibusAddress.Name = "AccLayoutControlItemDeviceParameterProfibusAddress";
		this.AccLayoutControlItemDeviceParameterProfibusAddress.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterProfibusAddress.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterBaudRate
		//
		this.AccLayoutControlItemDeviceParameterBaudRate.Control = this.imageComboBoxEditDeviceParameterBaudRate;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterBaudRate, "AccLayoutControlItemDeviceParameterBaudRate");
		this.AccLayoutControlItemDeviceParameterBaudRate.Location = new System.Drawing.Point(0, 239);
		this.AccLayoutControlItemDeviceParameterBaudRate.Name = "AccLayoutControlItemDeviceParameterBaudRate";
		this.AccLayoutControlItemDeviceParameterBaudRate.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterBaudRate.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterFormat
		//
		this.AccLayoutControlItemDeviceParameterFormat.Control = this.imageComboBoxEditDeviceParameterFormat;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterFormat, "AccLayoutControlItemDeviceParameterFormat");
		this.AccLayoutControlItemDeviceParameterFormat.Location = new System.Drawing.Point(0, 271);
		this.AccLayoutControlItemDeviceParameterFormat.Name = "AccLayoutControlItemDeviceParameterFormat";
		this.AccLayoutControlItemDeviceParameterFormat.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterFormat.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterProtocol
		//
		this.AccLayoutControlItemDeviceParameterProtocol.Control = this.imageComboBoxEditDeviceParameterProtocol;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterProtocol, "AccLayoutControlItemDeviceParameterProtocol");
		this.AccLayoutControlItemDeviceParameterProtocol.Location = new System.Drawing.Point(0, 303);
		this.AccLayoutControlItemDeviceParameterProtocol.Name = "AccLayoutControlItemDeviceParameterProtocol";
		this.AccLayoutControlItemDeviceParameterProtocol.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterProtocol.TextSize = new System.Drawing.Size(124, 19);
		//
		// simpleSeparator2
		//
		this.simpleSeparator2.AllowHotTrack = false;
		resources.ApplyResources(this.simpleSeparator2, "simpleSeparator2");
		this.simpleSeparator2.Location = new System.Drawing.Point(0, 52);
		this.simpleSeparator2.Name = "simpleSeparator2";
		this.simpleSeparator2.Size = new System.Drawing.Size(790, 3);
		//
		// AccLayoutControlItemDeviceParameterPort
		//
		this.AccLayoutControlItemDeviceParameterPort.Control = this.spinEditDeviceParameterPort;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterPort, "AccLayoutControlItemDeviceParameterPort");
		this.AccLayoutControlItemDeviceParameterPort.Location = new System.Drawing.Point(0, 175);
		this.AccLayoutControlItemDeviceParameterPort.Name = "AccLayoutControlItemDeviceParameterPort";
		this.AccLayoutControlItemDeviceParameterPort.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterPort.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterTcpProtocol
		//
		this.AccLayoutControlItemDeviceParameterTcpProtocol.Control = this.imageComboBoxEditDeviceParameterTcpProtocol;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterTcpProtocol, "AccLayoutControlItemDeviceParameterTcpProtocol");
		this.AccLayoutControlItemDeviceParameterTcpProtocol.Location = new System.Drawing.Point(0, 111);
		this.AccLayoutControlItemDeviceParameterTcpProtocol.Name = "AccLayoutControlItemDeviceParameterTcpProtocol";
		this.AccLayoutControlItemDeviceParameterTcpProtocol.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterTcpProtocol.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlGroupDeviceParameterParameter
		//
		resources.ApplyResources(this.AccLayoutControlGroupDeviceParameterParameter, "AccLayoutControlGroupDeviceParameterParameter");
		this.AccLayoutControlGroupDeviceParameterParameter.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
		this.AccLayoutControlGroupDeviceParameterParameter.ExpandButtonVisible = true;
		this.AccLayoutControlGroupDeviceParameterParameter.ExpandOnDoubleClick = true;
		this.AccLayoutControlGroupDeviceParameterParameter.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
		this.AccLayoutControlGroupDeviceParameterParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemDeviceParameterProperties, this.layoutControlItemToolbarDeviceParameter, this.simpleSeparator1});
		this.AccLayoutControlGroupDeviceParameterParameter.Location = new System.Drawing.Point(0, 399);
		this.AccLayoutControlGroupDeviceParameterParameter.Name = "AccLayoutControlGroupDeviceParameterParameter";
		this.AccLayoutControlGroupDeviceParameterParameter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.AccLayoutControlGroupDeviceParameterParameter.Size = new System.Drawing.Size(790, 218);
		//
		// AccLayoutControlItemDeviceParameterProperties
		//
		this.AccLayoutControlItemDeviceParameterProperties.Control = this.propertyGridControlDeviceParameter;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterProperties, "AccLayoutControlItemDeviceParameterProperties");
		this.AccLayoutControlItemDeviceParameterProperties.Location = new System.Drawing.Point(0, 55);
		this.AccLayoutControlItemDeviceParameterProperties.MinSize = new System.Drawing.Size(104, 1);
		this.AccLayoutControlItemDeviceParameterProperties.Name = "AccLayoutControlItemDeviceParameterProperties";
		this.AccLayoutControlItemDeviceParameterProperties.Size = new System.Drawing.Size(780, 126);
		this.AccLayoutControlItemDeviceParameterProperties.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.AccLayoutControlItemDeviceParameterProperties.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemDeviceParameterProperties.TextVisible = false;
		//
		// layoutControlItemToolbarDeviceParameter
		//
		this.layoutControlItemToolbarDeviceParameter.Control = this.standaloneBarDockControl;
		resources.ApplyResources(this.layoutControlItemToolbarDeviceParameter, "layoutControlItemToolbarDeviceParameter");
		this.layoutControlItemToolbarDeviceParameter.Location = new System.Drawing.Point(0, 0);
		this.layoutControlItemToolbarDeviceParameter.Name = "layoutControlItemToolbarDeviceParameter";
		this.layoutControlItemToolbarDeviceParameter.Size = new System.Drawing.Size(780, 52);
		this.layoutControlItemToolbarDeviceParameter.TextSize = new System.Drawing.Size(0, 0);
		this.layoutControlItemToolbarDeviceParameter.TextVisible = false;
		//
		// simpleSeparator1
		//
		this.simpleSeparator1.AllowHotTrack = false;
		resources.ApplyResources(this.simpleSeparator1, "simpleSeparator1");
		this.simpleSeparator1.Location = new System.Drawing.Point(0, 52);
		this.simpleSeparator1.Name = "simpleSeparator1";
		this.simpleSeparator1.Size = new System.Drawing.Size(780, 3);
		//
		// AccLayoutControlItemDeviceParameterDeviceInterface
		//
		this.AccLayoutControlItemDeviceParameterDeviceInterface.Control = this.imageComboBoxEditDeviceParameterDeviceInterface;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterDeviceInterface, "AccLayoutControlItemDeviceParameterDeviceInterface");
		this.AccLayoutControlItemDeviceParameterDeviceInterface.Location = new System.Drawing.Point(0, 79);
		this.AccLayoutControlItemDeviceParameterDeviceInterface.Name = "AccLayoutControlItemDeviceParameterDeviceInterface";
		this.AccLayoutControlItemDeviceParameterDeviceInterface.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterDeviceInterface.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterExternalIdentifier
		//
		this.AccLayoutControlItemDeviceParameterExternalIdentifier.Control = this.spinEditDeviceParameterExternalIdentifier;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterExternalIdentifier, "AccLayoutControlItemDeviceParameterExternalIdentifier");
		this.AccLayoutControlItemDeviceParameterExternalIdentifier.Location = new System.Drawing.Point(0, 367);
		this.AccLayoutControlItemDeviceParameterExternalIdentifier.Name = "AccLayoutControlItemDeviceParameterExternalIdentifier";
		this.AccLayoutControlItemDeviceParameterExternalIdentifier.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterExternalIdentifier.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlItemDeviceParameterHttpPort
		//
		this.AccLayoutControlItemDeviceParameterHttpPort.Control = this.spinEditDeviceParameterHttpPort;
		resources.ApplyResources(this.AccLayoutControlItemDeviceParameterHttpPort, "AccLayoutControlItemDeviceParameterHttpPort");
		this.AccLayoutControlItemDeviceParameterHttpPort.Location = new System.Drawing.Point(0, 143);
		this.AccLayoutControlItemDeviceParameterHttpPort.Name = "AccLayoutControlItemDeviceParameterHttpPort";
		this.AccLayoutControlItemDeviceParameterHttpPort.Size = new System.Drawing.Size(790, 32);
		this.AccLayoutControlItemDeviceParameterHttpPort.TextSize = new System.Drawing.Size(124, 19);
		//
		// AccLayoutControlGroupPcInterface
		//
		resources.ApplyResources(this.AccLayoutControlGroupPcInterface, "AccLayoutControlGroupPcInterface");
		this.AccLayoutControlGroupPcInterface.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemPcInterface, this.layoutControlGroupPcParameter});
		this.AccLayoutControlGroupPcInterface.Location = new System.Drawing.Point(104, 0);
		this.AccLayoutControlGroupPcInterface.Name = "AccLayoutControlGroupPcInterface";
		this.AccLayoutControlGroupPcInterface.Size = new System.Drawing.Size(828, 179);
		//
		// AccLayoutControlItemPcInterface
		//
		this.AccLayoutControlItemPcInterface.Control = this.imageComboBoxEditPcInterface;
		resources.ApplyResources(this.AccLayoutControlItemPcInterface, "AccLayoutControlItemPcInterface");
		this.AccLayoutControlItemPcInterface.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemPcInterface.MaxSize = new System.Drawing.Size(0, 24);
		this.AccLayoutControlItemPcInterface.MinSize = new System.Drawing.Size(54, 24);
		this.AccLayoutControlItemPcInterface.Name = "AccLayoutControlItemPcInterface";
		this.AccLayoutControlItemPcInterface.Size = new System.Drawing.Size(790, 24);
		this.AccLayoutControlItemPcInterface.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.AccLayoutControlItemPcInterface.TextSize = new System.Drawing.Size(124, 19);
		//
		// layoutControlGroupPcParameter
		//
		resources.ApplyResources(this.layoutControlGroupPcParameter, "layoutControlGroupPcParameter");
		this.layoutControlGroupPcParameter.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
		this.layoutControlGroupPcParameter.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
		this.layoutControlGroupPcParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemPcInterfaceProperties});
		this.layoutControlGroupPcParameter.Location = new System.Drawing.Point(0, 24);
		this.layoutControlGroupPcParameter.Name = "layoutControlGroupPcParameter";
		this.layoutControlGroupPcParameter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.layoutControlGroupPcParameter.Size = new System.Drawing.Size(790, 90);
		this.layoutControlGroupPcParameter.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.layoutControlGroupPcParameter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		//
		// AccLayoutControlItemPcInterfaceProperties
		//
		this.AccLayoutControlItemPcInterfaceProperties.Control = this.propertyGridControlPcInterface;
		resources.ApplyResources(this.AccLayoutControlItemPcInterfaceProperties, "AccLayoutControlItemPcInterfaceProperties");
		this.AccLayoutControlItemPcInterfaceProperties.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemPcInterfaceProperties.Name = "AccLayoutControlItemPcInterfaceProperties";
		this.AccLayoutControlItemPcInterfaceProperties.Size = new System.Drawing.Size(786, 59);
		this.AccLayoutControlItemPcInterfaceProperties.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemPcInterfaceProperties.TextVisible = false;
		//
		// splitterItemGw2Device
		//
		this.splitterItemGw2Device.AllowHotTrack = true;
		resources.ApplyResources(this.splitterItemGw2Device, "splitterItemGw2Device");
		this.splitterItemGw2Device.Location = new System.Drawing.Point(104, 653);
		this.splitterItemGw2Device.Name = "splitterItemGw2Device";
		this.splitterItemGw2Device.Size = new System.Drawing.Size(828, 8);
		//
		// AccLayoutControlGroupGatewayParameter
		//
		resources.ApplyResources(this.AccLayoutControlGroupGatewayParameter, "AccLayoutControlGroupGatewayParameter");
		this.AccLayoutControlGroupGatewayParameter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemGateway});
		this.AccLayoutControlGroupGatewayParameter.Location = new System.Drawing.Point(104, 284);
		this.AccLayoutControlGroupGatewayParameter.Name = "AccLayoutControlGroupGatewayParameter";
		this.AccLayoutControlGroupGatewayParameter.Size = new System.Drawing.Size(828, 182);
		//
		// AccLayoutControlItemGateway
		//
		this.AccLayoutControlItemGateway.Control = this.gatewayParameter;
		resources.ApplyResources(this.AccLayoutControlItemGateway, "AccLayoutControlItemGateway");
		this.AccLayoutControlItemGateway.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemGateway.Name = "AccLayoutControlItemGateway";
		this.AccLayoutControlItemGateway.Size = new System.Drawing.Size(790, 117);
		this.AccLayoutControlItemGateway.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemGateway.TextVisible = false;
		//
		// AccLayoutControlGroupGatewayParameter2
		//
		resources.ApplyResources(this.AccLayoutControlGroupGatewayParameter2, "AccLayoutControlGroupGatewayParameter2");
		this.AccLayoutControlGroupGatewayParameter2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemGatewayParameter2});
		this.AccLayoutControlGroupGatewayParameter2.Location = new System.Drawing.Point(104, 474);
		this.AccLayoutControlGroupGatewayParameter2.Name = "AccLayoutControlGroupGatewayParameter2";
		this.AccLayoutControlGroupGatewayParameter2.Size = new System.Drawing.Size(828, 179);
		//
		// AccLayoutControlItemGatewayParameter2
		//
		this.AccLayoutControlItemGatewayParameter2.Control = this.gatewayParameter2;
		resources.ApplyResources(this.AccLayoutControlItemGatewayParameter2, "AccLayoutControlItemGatewayParameter2");
		this.AccLayoutControlItemGatewayParameter2.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemGatewayParameter2.Name = "AccLayoutControlItemGatewayParameter2";
		this.AccLayoutControlItemGatewayParameter2.Size = new System.Drawing.Size(790, 114);
		this.AccLayoutControlItemGatewayParameter2.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemGatewayParameter2.TextVisible = false;
		//
		// splitterItemGwGw2
		//
		this.splitterItemGwGw2.AllowHotTrack = true;
		resources.ApplyResources(this.splitterItemGwGw2, "splitterItemGwGw2");
		this.splitterItemGwGw2.Location = new System.Drawing.Point(104, 466);
		this.splitterItemGwGw2.Name = "splitterItemGwGw2";
		this.splitterItemGwGw2.Size = new System.Drawing.Size(828, 8);
		//
		// splitterItemPcGw
		//
		this.splitterItemPcGw.AllowHotTrack = true;
		resources.ApplyResources(this.splitterItemPcGw, "splitterItemPcGw");
		this.splitterItemPcGw.Location = new System.Drawing.Point(104, 276);
		this.splitterItemPcGw.Name = "splitterItemPcGw";
		this.splitterItemPcGw.Size = new System.Drawing.Size(828, 8);
		//
		// emptySpaceItem
		//
		this.emptySpaceItem.AllowHotTrack = false;
		this.emptySpaceItem.BestFitWeight = 0;
		resources.ApplyResources(this.emptySpaceItem, "emptySpaceItem");
		this.emptySpaceItem.Location = new System.Drawing.Point(0, 1449);
		this.emptySpaceItem.MaxSize = new System.Drawing.Size(0, 1);
		this.emptySpaceItem.MinSize = new System.Drawing.Size(10, 1);
		this.emptySpaceItem.Name = "emptySpaceItem";
		this.emptySpaceItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.emptySpaceItem.Size = new System.Drawing.Size(932, 1);
		this.emptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
		//
		// AccLayoutControlGroupGatewayParameter3
		//
		resources.ApplyResources(this.AccLayoutControlGroupGatewayParameter3, "AccLayoutControlGroupGatewayParameter3");
		this.AccLayoutControlGroupGatewayParameter3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.AccLayoutControlItemGatewayParameter3});
		this.AccLayoutControlGroupGatewayParameter3.Location = new System.Drawing.Point(104, 661);
		this.AccLayoutControlGroupGatewayParameter3.Name = "AccLayoutControlGroupGatewayParameter3";
		this.AccLayoutControlGroupGatewayParameter3.Size = new System.Drawing.Size(828, 98);
		//
		// AccLayoutControlItemGatewayParameter3
		//
		this.AccLayoutControlItemGatewayParameter3.Control = this.gatewayParameter3;
		this.AccLayoutControlItemGatewayParameter3.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemGatewayParameter3.Name = "AccLayoutControlItemGatewayParameter3";
		this.AccLayoutControlItemGatewayParameter3.Size = new System.Drawing.Size(790, 33);
		this.AccLayoutControlItemGatewayParameter3.TextSize = new System.Drawing.Size(0, 0);
		this.AccLayoutControlItemGatewayParameter3.TextVisible = false;
		//
		// splitterItemGw3Device
		//
		this.splitterItemGw3Device.AllowHotTrack = true;
		this.splitterItemGw3Device.Location = new System.Drawing.Point(104, 759);
		this.splitterItemGw3Device.Name = "splitterItemGw3Device";
		this.splitterItemGw3Device.Size = new System.Drawing.Size(828, 8);
		//
		// AccLayoutControlGroupFindBleDevices
		//
		resources.ApplyResources(this.AccLayoutControlGroupFindBleDevices, "AccLayoutControlGroupFindBleDevices");
		this.AccLayoutControlGroupFindBleDevices.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {this.layoutControlItemRefreshButton, this.AccLayoutControlItemFindBleDevices});
		this.AccLayoutControlGroupFindBleDevices.Location = new System.Drawing.Point(104, 179);
		this.AccLayoutControlGroupFindBleDevices.Name = "AccLayoutControlGroupFindBleDevices";
		this.AccLayoutControlGroupFindBleDevices.Size = new System.Drawing.Size(828, 97);
		//
		// layoutControlItemRefreshButton
		//
		this.layoutControlItemRefreshButton.Control = this.simpleButtonRefresh;
		this.layoutControlItemRefreshButton.Location = new System.Drawing.Point(714, 0);
		this.layoutControlItemRefreshButton.MaxSize = new System.Drawing.Size(76, 0);
		this.layoutControlItemRefreshButton.MinSize = new System.Drawing.Size(76, 25);
		this.layoutControlItemRefreshButton.Name = "layoutControlItemRefreshButton";
		this.layoutControlItemRefreshButton.Size = new System.Drawing.Size(76, 32);
		this.layoutControlItemRefreshButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.layoutControlItemRefreshButton.TextSize = new System.Drawing.Size(0, 0);
		this.layoutControlItemRefreshButton.TextVisible = false;
		//
		// AccLayoutControlItemFindBleDevices
		//
		this.AccLayoutControlItemFindBleDevices.Control = this.imageComboBoxEditFindBleDevices;
		resources.ApplyResources(this.AccLayoutControlItemFindBleDevices, "AccLayoutControlItemFindBleDevices");
		this.AccLayoutControlItemFindBleDevices.Location = new System.Drawing.Point(0, 0);
		this.AccLayoutControlItemFindBleDevices.Name = "AccLayoutControlItemFindBleDevices";
		this.AccLayoutControlItemFindBleDevices.Size = new System.Drawing.Size(714, 32);
		this.AccLayoutControlItemFindBleDevices.TextSize = new System.Drawing.Size(124, 19);
		//
		// layoutControlItemGatewayParameter
		//
		this.layoutControlItemGatewayParameter.Control = this.gatewayParameter;
		resources.ApplyResources(this.layoutControlItemGatewayParameter, "layoutControlItemGatewayParameter");
		this.layoutControlItemGatewayParameter.Location = new System.Drawing.Point(0, 0);
		this.layoutControlItemGatewayParameter.Name = "layoutControlItemGatewayParameter";
		this.layoutControlItemGatewayParameter.Size = new System.Drawing.Size(411, 286);
		this.layoutControlItemGatewayParameter.TextSize = new System.Drawing.Size(0, 0);
		this.layoutControlItemGatewayParameter.TextVisible = false;
		//
		// layoutControlItem6
		//
		resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
		this.layoutControlItem6.Location = new System.Drawing.Point(0, 133);
		this.layoutControlItem6.MinSize = new System.Drawing.Size(180, 40);
		this.layoutControlItem6.Name = "layoutControlItem6";
		this.layoutControlItem6.Size = new System.Drawing.Size(180, 121);
		this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
		this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Right;
		this.layoutControlItem6.TextSize = new System.Drawing.Size(406, 13);
		//
		// repositoryItemImageComboBox1
		//
		resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
		this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
		this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
		//
		// repositoryItemImageComboBox2
		//
		resources.ApplyResources(this.repositoryItemImageComboBox2, "repositoryItemImageComboBox2");
		this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox2.Buttons"))))});
		this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
		//
		// repositoryItemSpinEdit1
		//
		resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
		this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEdit1.Buttons"))))});
		this.repositoryItemSpinEdit1.IsFloatValue = false;
		this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
		this.repositoryItemSpinEdit1.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit1.Mask.MaskType")));
		this.repositoryItemSpinEdit1.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit1.Mask.ShowPlaceHolders")));
		this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {247, 0, 0, 0});
		this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {1, 0, 0, 0});
		this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
		//
		// imageCollectionPing
		//
		this.imageCollectionPing.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionPing.ImageStream")));
		this.imageCollectionPing.Images.SetKeyName(0, "OK.png");
		this.imageCollectionPing.Images.SetKeyName(1, "Fail2.png");
		//
		// $this
		//
		resources.ApplyResources(this, "$this");
		this.Controls.Add(this.AccLayoutControl);
		this.Controls.Add(this.barDockControlLeft);
		this.Controls.Add(this.barDockControlRight);
		this.Controls.Add(this.barDockControlBottom);
		this.Controls.Add(this.barDockControlTop);
		this.Name = "CommunicationDisplayControl";
		this.ShowTitle = false;
		this.TitleHeight = 0;
		this.Resize += new System.EventHandler(this.CommunicationDisplayControl_Resize);
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditIpAddress)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControl)).EndInit();
		this.AccLayoutControl.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterTcpProtocol.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemToggleSwitchDeviceParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageCollectionLock)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterPort.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterProtocol.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterFormat.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterBaudRate.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.propertyGridControlPcInterface)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterProfibusAddress.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditDeviceParameterDeviceInterface.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterModbusAddress.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.textEditDeviceParameterHostAddress.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.propertyGridControlDeviceParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditPcInterface.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterExternalIdentifier.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.spinEditDeviceParameterHttpPort.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditFindBleDevices.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroup)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemConnectionImages)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupDeviceParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterHostAddress)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterModbusAddress)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterBar)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProfibusAddress)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterBaudRate)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterFormat)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProtocol)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterPort)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterTcpProtocol)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupDeviceParameterParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterProperties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemToolbarDeviceParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterDeviceInterface)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterExternalIdentifier)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemDeviceParameterHttpPort)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupPcInterface)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPcInterface)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPcParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemPcInterfaceProperties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGw2Device)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGateway)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGatewayParameter2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGwGw2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemPcGw)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupGatewayParameter3)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemGatewayParameter3)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.splitterItemGw3Device)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlGroupFindBleDevices)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRefreshButton)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.AccLayoutControlItemFindBleDevices)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGatewayParameter)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.imageCollectionPing)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	/// <summary>
	/// Holds the bar manager and both image collections, which were created with this container.
	/// </summary>
	private System.ComponentModel.Container components;
	/// <summary>
	/// This is the only spin editor that has a Validating handler as well as Validated, so its
	/// handler can stop focus from leaving the field.
	/// </summary>
	private DevExpress.XtraEditors.SpinEdit spinEditDeviceParameterExternalIdentifier;
	private DevExpress.XtraEditors.SpinEdit spinEditDeviceParameterProfibusAddress;
	private DevExpress.XtraEditors.SpinEdit spinEditDeviceParameterModbusAddress;
	/// <summary>
	/// Port and HTTP port are both capped at 65535. All five spin editors send EditValueChanging to
	/// the shared spinEdit_EditValueChanging handler, so editing that handler affects every numeric
	/// field.
	/// </summary>
	private DevExpress.XtraEditors.SpinEdit spinEditDeviceParameterPort;
	private DevExpress.XtraEditors.SpinEdit spinEditDeviceParameterHttpPort;
	private DevExpress.XtraEditors.TextEdit textEditDeviceParameterHostAddress;
	/// <summary>
	/// The TCP protocol picker sits at y = 111 in the device group, between the device interface
	/// and HTTP port rows.
	/// </summary>
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditDeviceParameterTcpProtocol;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditDeviceParameterProtocol;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditDeviceParameterFormat;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditDeviceParameterDeviceInterface;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditDeviceParameterBaudRate;
	private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditIpAddress;
	private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
	/// <summary>
	/// This is the root layout host. Customization is off, so users cannot rearrange the items
	/// whose positions are set in InitializeComponent.
	/// </summary>
	private DevExpress.XtraLayout.LayoutControl AccLayoutControl;
	private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl;
	/// <summary>
	/// The highest item id assigned here is 16 (Replace) and MaxItemId is 17, so 17 is the next
	/// free id for a new bar item.
	/// </summary>
	private DevExpress.XtraBars.BarManager barManager;
	private DevExpress.XtraBars.Bar barDeviceSettings;
	private DevExpress.XtraBars.BarButtonItem barButtonItemDeviceParameterPing;
	private DevExpress.XtraBars.BarButtonItem barButtonItemWebAdmin;
	private DevExpress.XtraBars.BarButtonItem barButtonItem1;
	private DevExpress.XtraBars.BarStaticItem barStaticItem1;
	private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlDeviceParameter;
	private DevExpress.XtraBars.Bar barDeviceParameter;
	private DevExpress.XtraBars.BarButtonItem barButtonItemUploadDeviceParameter;
	private DevExpress.XtraBars.BarButtonItem barButtonItemDeviceParameterAcceptChanges;
	private DevExpress.XtraBars.BarButtonItem barButtonItemDeviceParameterDiscard;
	/// <summary>
	/// The toggle draws from imageCollectionLock through barManager.Images, starting at index 0.
	/// Its value changes are handled by the repository item's EditValueChanged rather than by the
	/// bar item. The editor opens on mouse down.
	/// </summary>
	private DevExpress.XtraBars.BarEditItem barEditItemDeviceParameterRW;
	private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch repositoryItemToggleSwitchDeviceParameter;
	private DevExpress.XtraBars.BarButtonItem barButtonItemPairEndDevice;
	private DevExpress.XtraBars.BarButtonItem barButtonItemUnPairEndDevice;
	private DevExpress.XtraBars.BarButtonItem barButtonItemReplaceEndDevice;
	private DevExpress.XtraBars.BarDockControl barDockControlTop;
	private DevExpress.XtraBars.BarDockControl barDockControlBottom;
	private DevExpress.XtraBars.BarDockControl barDockControlLeft;
	private DevExpress.XtraBars.BarDockControl barDockControlRight;
	private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
	private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl2;
	/// <summary>
	/// Index 0 is keyed Lock.png and index 1 is unlock.png. ImageIndex values on bar items refer to
	/// these positions.
	/// </summary>
	private DevExpress.Utils.ImageCollection imageCollectionLock;
	private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControlPcInterface;
	/// <summary>
	/// This grid is read-only (Editable false) and lists properties unsorted. Int rows default to
	/// repositoryItemTextEdit1, and custom-edit, custom-draw, value-changing and editor-validation
	/// handlers attach to it.
	/// </summary>
	private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControlDeviceParameter;
	/// <summary>
	/// It fills a column fixed at 104 pixels wide and 1449 high. It starts with GatewayCount 0,
	/// ConnectionReady false and no device or gateway handles.
	/// </summary>
	private ConnectionImages connectionImages;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditPcInterface;
	/// <summary>
	/// The three gateway panels differ only by GatewayHierarchyLevel 1, 2 and 3. Each has its own
	/// BeforePing, BeforeSetGateway, AfterSetGateway, RefreshGateway and ProtocolChanged handlers.
	/// </summary>
	private GatewayParameter gatewayParameter;
	private GatewayParameter gatewayParameter2;
	private GatewayParameter gatewayParameter3;
	private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditFindBleDevices;
	private DevExpress.XtraEditors.SimpleButton simpleButtonRefresh;
	/// <summary>
	/// The right column stacks vertically: PC interface at 0–179, FindBleDevices at 179–276,
	/// gateway 1 at 284–466, gateway 2 at 474–653, gateway 3 at 661–759 and device parameters at
	/// 767–1449, with 8-pixel splitters between them. A 1-pixel empty item brings the total height
	/// to 1450.
	/// </summary>
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroup;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemConnectionImages;
	/// <summary>
	/// Rows from the top are: toolbar, separator, host address, device interface, TCP protocol,
	/// HTTP port, port, Modbus, baud rate, format, protocol, Profibus and external identifier. The
	/// collapsible property section follows at y = 399.
	/// </summary>
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupDeviceParameter;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterHostAddress;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterModbusAddress;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterBar;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterProfibusAddress;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterBaudRate;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterFormat;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterProtocol;
	private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterPort;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterTcpProtocol;
	/// <summary>
	/// This group puts the second toolbar above the property grid. Its inverted expand button sits
	/// before the caption, and a double-click also toggles it.
	/// </summary>
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupDeviceParameterParameter;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterProperties;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItemToolbarDeviceParameter;
	private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterDeviceInterface;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterExternalIdentifier;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemDeviceParameterHttpPort;
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupPcInterface;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemPcInterface;
	/// <summary>
	/// Visibility is Never, so the PC interface property grid stays hidden unless code changes this
	/// setting.
	/// </summary>
	private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupPcParameter;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemPcInterfaceProperties;
	private DevExpress.XtraLayout.SplitterItem splitterItemGw2Device;
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupGatewayParameter;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemGateway;
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupGatewayParameter2;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemGatewayParameter2;
	private DevExpress.XtraLayout.SplitterItem splitterItemGwGw2;
	private DevExpress.XtraLayout.SplitterItem splitterItemPcGw;
	/// <summary>
	/// A BestFitWeight of 0 and a maximum height of 1 stop this filler from taking spare space.
	/// </summary>
	private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupGatewayParameter3;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemGatewayParameter3;
	private DevExpress.XtraLayout.SplitterItem splitterItemGw3Device;
	private DevExpress.XtraLayout.LayoutControlGroup AccLayoutControlGroupFindBleDevices;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRefreshButton;
	private DevExpress.XtraLayout.LayoutControlItem AccLayoutControlItemFindBleDevices;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGatewayParameter;
	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
	private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
	private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
	private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
	/// <summary>
	/// Indices 0 and 1 are keyed OK.png and Fail2.png.
	/// </summary>
	private DevExpress.Utils.ImageCollection imageCollectionPing;
}
}
