using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using System.Text;
using System.Reflection;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Siemens item management grid control.
    /// </summary>
    public partial class ItemGrid : UserControl, IPaintable
    {
        #region Attributes

        /// <summary>
        /// These brushes are static, so all grid instances share them.
        /// </summary>
        private static System.Drawing.Brush m_TextBrush = new SolidBrush(SystemColors.WindowText);
        private static System.Drawing.Brush m_ReadOnlyTextBrush = new SolidBrush(SystemColors.GrayText);
        private static System.Drawing.Brush m_DifferentBrush = new SolidBrush(SiemensColor.PropertyGrid_Different_Value_ForeGround);
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemGrid));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.pBLock = new System.Windows.Forms.PictureBox();
            this.siemensCloseBtn2 = new Siemens.Automation.PMC.Controls.SiemensHotKeyBtn();
            this.m_FloatBox = new Siemens.Automation.PMC.Controls.SiemensFloatEditor();
            this.m_TextBox = new Siemens.Automation.PMC.Controls.SiemensTextEditor();
            this.DescriptionTextbox = new Siemens.Automation.PMC.Controls.SiemensRichEditText();
            this.m_TimeBox = new Siemens.Automation.PMC.Controls.SiemensTimeBox();
            this.m_IPAddressBox = new Siemens.Automation.PMC.Controls.SiemensIPAddressEditor();
            this.m_DateBox = new Siemens.Automation.PMC.Controls.SiemensDateEditor();
            this.m_DropDownBox = new Siemens.Automation.PMC.Controls.SiemensComboBoxEditor();
            this.siemensCloseBtn3 = new Siemens.Automation.PMC.Controls.SiemensHotKeyBtn();
            this.siemensCloseBtn4 = new Siemens.Automation.PMC.Controls.SiemensHotKeyBtn();
            this.contextMenuLeft = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ExpandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CollapseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vScrollBar = new DevExpress.XtraEditors.VScrollBar();
            this.toolTip = new Siemens.Automation.PMC.Controls.SiemensToolTip(this.components);
            this.m_MLFBEditor = new Siemens.Automation.PMC.Controls.SiemensMLFBEditor();
            this.NumericEdit = new DevExpress.XtraEditors.SpinEdit();
            this.contextMenuEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTipTimer = new System.Windows.Forms.Timer(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.imageList5 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn4)).BeginInit();
            this.contextMenuLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Channel.PNG");
            this.imageList1.Images.SetKeyName(1, "icon76.bmp");
            this.imageList1.Images.SetKeyName(2, "Folder.PNG");
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyMenuItem,
            this.CutMenuItem,
            this.PasteMenuItem});
            this.contextMenu.Name = "m_ContextMenu";
            this.toolTip.SetSiemensToolTipContent(this.contextMenu, resources.GetString("contextMenu.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.contextMenu, null);
            this.toolTip.SetSiemensToolTipLocation(this.contextMenu, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.contextMenu, resources.GetString("contextMenu.SiemensToolTipTitle"));
            // 
            // CopyMenuItem
            // 
            resources.ApplyResources(this.CopyMenuItem, "CopyMenuItem");
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.toolTip.SetToolStripItemToolTipContent(this.CopyMenuItem, resources.GetString("CopyMenuItem.ToolStripItemToolTipContent"));
            this.toolTip.SetToolStripItemToolTipLocation(this.CopyMenuItem, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetToolStripItemToolTipTitle(this.CopyMenuItem, resources.GetString("CopyMenuItem.ToolStripItemToolTipTitle"));
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // CutMenuItem
            // 
            resources.ApplyResources(this.CutMenuItem, "CutMenuItem");
            this.CutMenuItem.Name = "CutMenuItem";
            this.toolTip.SetToolStripItemToolTipContent(this.CutMenuItem, resources.GetString("CutMenuItem.ToolStripItemToolTipContent"));
            this.toolTip.SetToolStripItemToolTipLocation(this.CutMenuItem, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetToolStripItemToolTipTitle(this.CutMenuItem, resources.GetString("CutMenuItem.ToolStripItemToolTipTitle"));
            this.CutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // PasteMenuItem
            // 
            resources.ApplyResources(this.PasteMenuItem, "PasteMenuItem");
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.toolTip.SetToolStripItemToolTipContent(this.PasteMenuItem, resources.GetString("PasteMenuItem.ToolStripItemToolTipContent"));
            this.toolTip.SetToolStripItemToolTipLocation(this.PasteMenuItem, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetToolStripItemToolTipTitle(this.PasteMenuItem, resources.GetString("PasteMenuItem.ToolStripItemToolTipTitle"));
            this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "SplittHorz0.png");
            this.imageList2.Images.SetKeyName(1, "SplittHorz1.png");
            // 
            // pBLock
            // 
            this.pBLock.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pBLock, "pBLock");
            this.pBLock.Name = "pBLock";
            this.toolTip.SetSiemensToolTipContent(this.pBLock, resources.GetString("pBLock.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.pBLock, null);
            this.toolTip.SetSiemensToolTipLocation(this.pBLock, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.pBLock, resources.GetString("pBLock.SiemensToolTipTitle"));
            this.pBLock.TabStop = false;
            // 
            // siemensCloseBtn2
            // 
            this.siemensCloseBtn2.BackColor = System.Drawing.Color.Transparent;
            this.siemensCloseBtn2.DefaultImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn2.DefaultImage")));
            this.siemensCloseBtn2.DownImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn2.DownImage")));
            this.siemensCloseBtn2.HoverImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn2.HoverImage")));
            resources.ApplyResources(this.siemensCloseBtn2, "siemensCloseBtn2");
            this.siemensCloseBtn2.Name = "siemensCloseBtn2";
            this.toolTip.SetSiemensToolTipContent(this.siemensCloseBtn2, resources.GetString("siemensCloseBtn2.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.siemensCloseBtn2, null);
            this.toolTip.SetSiemensToolTipLocation(this.siemensCloseBtn2, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.siemensCloseBtn2, resources.GetString("siemensCloseBtn2.SiemensToolTipTitle"));
            this.siemensCloseBtn2.TabStop = false;
            this.siemensCloseBtn2.Tag = "2";
            this.siemensCloseBtn2.Click += new System.EventHandler(this.siemensCloseBtn_Click);
            // 
            // m_FloatBox
            // 
            this.m_FloatBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_FloatBox.IsFloat = true;
            resources.ApplyResources(this.m_FloatBox, "m_FloatBox");
            this.m_FloatBox.Name = "m_FloatBox";
            this.m_FloatBox.NumValue = 0D;
            this.toolTip.SetSiemensToolTipContent(this.m_FloatBox, resources.GetString("m_FloatBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_FloatBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_FloatBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_FloatBox, resources.GetString("m_FloatBox.SiemensToolTipTitle"));
            // 
            // m_TextBox
            // 
            this.m_TextBox.BackColor = System.Drawing.Color.White;
            this.m_TextBox.BorderColor = System.Drawing.Color.Empty;
            this.m_TextBox.ControlHeight = 16;
            resources.ApplyResources(this.m_TextBox, "m_TextBox");
            this.m_TextBox.MaximumLength = 5;
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.Readonly = false;
            this.m_TextBox.ShowBorder = true;
            this.toolTip.SetSiemensToolTipContent(this.m_TextBox, resources.GetString("m_TextBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_TextBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_TextBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_TextBox, resources.GetString("m_TextBox.SiemensToolTipTitle"));
            // 
            // DescriptionTextbox
            // 
            this.DescriptionTextbox.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.DescriptionTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.DescriptionTextbox, "DescriptionTextbox");
            this.DescriptionTextbox.Name = "DescriptionTextbox";
            this.DescriptionTextbox.ReadOnly = true;
            this.DescriptionTextbox.ShortcutsEnabled = false;
            this.toolTip.SetSiemensToolTipContent(this.DescriptionTextbox, resources.GetString("DescriptionTextbox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.DescriptionTextbox, null);
            this.toolTip.SetSiemensToolTipLocation(this.DescriptionTextbox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.DescriptionTextbox, resources.GetString("DescriptionTextbox.SiemensToolTipTitle"));
            this.DescriptionTextbox.TabStop = false;
            // 
            // m_TimeBox
            // 
            this.m_TimeBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_TimeBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_TimeBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_TimeBox.LeadingZero = true;
            resources.ApplyResources(this.m_TimeBox, "m_TimeBox");
            this.m_TimeBox.Name = "m_TimeBox";
            this.m_TimeBox.ShowSeconds = true;
            this.toolTip.SetSiemensToolTipContent(this.m_TimeBox, resources.GetString("m_TimeBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_TimeBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_TimeBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_TimeBox, resources.GetString("m_TimeBox.SiemensToolTipTitle"));
            // 
            // m_IPAddressBox
            // 
            this.m_IPAddressBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_IPAddressBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_IPAddressBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_IPAddressBox.LeadingZero = false;
            resources.ApplyResources(this.m_IPAddressBox, "m_IPAddressBox");
            this.m_IPAddressBox.Name = "m_IPAddressBox";
            this.toolTip.SetSiemensToolTipContent(this.m_IPAddressBox, resources.GetString("m_IPAddressBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_IPAddressBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_IPAddressBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_IPAddressBox, resources.GetString("m_IPAddressBox.SiemensToolTipTitle"));
            // 
            // m_DateBox
            // 
            this.m_DateBox.BackColor = System.Drawing.Color.White;
            this.m_DateBox.BorderColor = System.Drawing.Color.Empty;
            this.m_DateBox.ButtonBackColor = System.Drawing.Color.Empty;
            this.m_DateBox.ControlHeight = 15;
            this.m_DateBox.CustomFormat = "";
            this.m_DateBox.DropDownHeight = 200;
            this.m_DateBox.DropDownWidth = 93;
            this.m_DateBox.Format = Siemens.Automation.PMC.Controls.DateFormat.Short;
            this.m_DateBox.IsDroppedDown = false;
            resources.ApplyResources(this.m_DateBox, "m_DateBox");
            this.m_DateBox.Name = "m_DateBox";
            this.m_DateBox.ShowBorder = false;
            this.toolTip.SetSiemensToolTipContent(this.m_DateBox, resources.GetString("m_DateBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_DateBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_DateBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_DateBox, resources.GetString("m_DateBox.SiemensToolTipTitle"));
            this.m_DateBox.Value = new System.DateTime(2018, 3, 21, 0, 0, 0, 0);
            this.m_DateBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_DateBox_KeyDown);
            // 
            // m_DropDownBox
            // 
            this.m_DropDownBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_DropDownBox.BorderColor = System.Drawing.Color.Empty;
            this.m_DropDownBox.ButtonBackColor = System.Drawing.Color.Empty;
            this.m_DropDownBox.ControlHeight = 20;
            this.m_DropDownBox.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.m_DropDownBox.DropDownHeight = 200;
            this.m_DropDownBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.m_DropDownBox.DropDownWidth = 60;
            this.m_DropDownBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_DropDownBox.IsDroppedDown = false;
            resources.ApplyResources(this.m_DropDownBox, "m_DropDownBox");
            this.m_DropDownBox.MaxDropDownItems = 16;
            this.m_DropDownBox.Name = "m_DropDownBox";
            this.m_DropDownBox.SelectedIndex = -1;
            this.m_DropDownBox.SelectedItem = null;
            this.m_DropDownBox.ShowBorder = false;
            this.toolTip.SetSiemensToolTipContent(this.m_DropDownBox, resources.GetString("m_DropDownBox.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_DropDownBox, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_DropDownBox, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_DropDownBox, resources.GetString("m_DropDownBox.SiemensToolTipTitle"));
            this.m_DropDownBox.Sorted = false;
            this.m_DropDownBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_DropDownBox_KeyDown);
            // 
            // siemensCloseBtn3
            // 
            this.siemensCloseBtn3.BackColor = System.Drawing.Color.Transparent;
            this.siemensCloseBtn3.DefaultImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn3.DefaultImage")));
            this.siemensCloseBtn3.DownImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn3.DownImage")));
            this.siemensCloseBtn3.HoverImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn3.HoverImage")));
            resources.ApplyResources(this.siemensCloseBtn3, "siemensCloseBtn3");
            this.siemensCloseBtn3.Name = "siemensCloseBtn3";
            this.toolTip.SetSiemensToolTipContent(this.siemensCloseBtn3, resources.GetString("siemensCloseBtn3.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.siemensCloseBtn3, null);
            this.toolTip.SetSiemensToolTipLocation(this.siemensCloseBtn3, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.siemensCloseBtn3, resources.GetString("siemensCloseBtn3.SiemensToolTipTitle"));
            this.siemensCloseBtn3.TabStop = false;
            this.siemensCloseBtn3.Tag = "3";
            this.siemensCloseBtn3.Click += new System.EventHandler(this.siemensCloseBtn_Click);
            // 
            // siemensCloseBtn4
            // 
            this.siemensCloseBtn4.BackColor = System.Drawing.Color.Transparent;
            this.siemensCloseBtn4.DefaultImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn4.DefaultImage")));
            this.siemensCloseBtn4.DownImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn4.DownImage")));
            this.siemensCloseBtn4.HoverImage = ((System.Drawing.Image)(resources.GetObject("siemensCloseBtn4.HoverImage")));
            resources.ApplyResources(this.siemensCloseBtn4, "siemensCloseBtn4");
            this.siemensCloseBtn4.Name = "siemensCloseBtn4";
            this.toolTip.SetSiemensToolTipContent(this.siemensCloseBtn4, resources.GetString("siemensCloseBtn4.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.siemensCloseBtn4, null);
            this.toolTip.SetSiemensToolTipLocation(this.siemensCloseBtn4, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.siemensCloseBtn4, resources.GetString("siemensCloseBtn4.SiemensToolTipTitle"));
            this.siemensCloseBtn4.TabStop = false;
            this.siemensCloseBtn4.Tag = "4";
            this.siemensCloseBtn4.Click += new System.EventHandler(this.siemensCloseBtn_Click);
            // 
            // contextMenuLeft
            // 
            resources.ApplyResources(this.contextMenuLeft, "contextMenuLeft");
            this.contextMenuLeft.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExpandAllMenuItem,
            this.CollapseAllMenuItem});
            this.contextMenuLeft.Name = "m_ContextMenu";
            this.toolTip.SetSiemensToolTipContent(this.contextMenuLeft, resources.GetString("contextMenuLeft.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.contextMenuLeft, null);
            this.toolTip.SetSiemensToolTipLocation(this.contextMenuLeft, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.contextMenuLeft, resources.GetString("contextMenuLeft.SiemensToolTipTitle"));
            // 
            // ExpandAllMenuItem
            // 
            resources.ApplyResources(this.ExpandAllMenuItem, "ExpandAllMenuItem");
            this.ExpandAllMenuItem.Name = "ExpandAllMenuItem";
            this.toolTip.SetToolStripItemToolTipContent(this.ExpandAllMenuItem, resources.GetString("ExpandAllMenuItem.ToolStripItemToolTipContent"));
            this.toolTip.SetToolStripItemToolTipLocation(this.ExpandAllMenuItem, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetToolStripItemToolTipTitle(this.ExpandAllMenuItem, resources.GetString("ExpandAllMenuItem.ToolStripItemToolTipTitle"));
            this.ExpandAllMenuItem.Click += new System.EventHandler(this.ExpandAllMenuItem_Click);
            // 
            // CollapseAllMenuItem
            // 
            resources.ApplyResources(this.CollapseAllMenuItem, "CollapseAllMenuItem");
            this.CollapseAllMenuItem.Name = "CollapseAllMenuItem";
            this.toolTip.SetToolStripItemToolTipContent(this.CollapseAllMenuItem, resources.GetString("CollapseAllMenuItem.ToolStripItemToolTipContent"));
            this.toolTip.SetToolStripItemToolTipLocation(this.CollapseAllMenuItem, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetToolStripItemToolTipTitle(this.CollapseAllMenuItem, resources.GetString("CollapseAllMenuItem.ToolStripItemToolTipTitle"));
            this.CollapseAllMenuItem.Click += new System.EventHandler(this.CollapseAllMenuItem_Click);
            // 
            // vScrollBar
            // 
            resources.ApplyResources(this.vScrollBar, "vScrollBar");
            this.vScrollBar.LookAndFeel.SkinName = "Siemens";
            this.vScrollBar.Name = "vScrollBar";
            this.toolTip.SetSiemensToolTipContent(this.vScrollBar, resources.GetString("vScrollBar.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.vScrollBar, null);
            this.toolTip.SetSiemensToolTipLocation(this.vScrollBar, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.vScrollBar, resources.GetString("vScrollBar.SiemensToolTipTitle"));
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ItemGrid_Scroll);
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            this.vScrollBar.MouseEnter += new System.EventHandler(this.vScrollBar_MouseEnter);
            // 
            // m_MLFBEditor
            // 
            this.m_MLFBEditor.BackColor = System.Drawing.Color.White;
            this.m_MLFBEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_MLFBEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.m_MLFBEditor, "m_MLFBEditor");
            this.m_MLFBEditor.MLFBProvider = null;
            this.m_MLFBEditor.Name = "m_MLFBEditor";
            this.toolTip.SetSiemensToolTipContent(this.m_MLFBEditor, resources.GetString("m_MLFBEditor.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.m_MLFBEditor, null);
            this.toolTip.SetSiemensToolTipLocation(this.m_MLFBEditor, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.m_MLFBEditor, resources.GetString("m_MLFBEditor.SiemensToolTipTitle"));
            // 
            // NumericEdit
            // 
            resources.ApplyResources(this.NumericEdit, "NumericEdit");
            this.NumericEdit.Name = "NumericEdit";
            this.NumericEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.NumericEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.NumericEdit.Properties.AutoHeight = ((bool)(resources.GetObject("NumericEdit.Properties.AutoHeight")));
            this.NumericEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.NumericEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("NumericEdit.Properties.Buttons"))))});
            this.NumericEdit.Properties.ContextMenuStrip = this.contextMenuEmpty;
            this.NumericEdit.Properties.IsFloatValue = false;
            this.NumericEdit.Properties.Mask.EditMask = resources.GetString("NumericEdit.Properties.Mask.EditMask");
            this.NumericEdit.Properties.ValidateOnEnterKey = true;
            this.toolTip.SetSiemensToolTipContent(this.NumericEdit, resources.GetString("NumericEdit.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.NumericEdit, null);
            this.toolTip.SetSiemensToolTipLocation(this.NumericEdit, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.NumericEdit, resources.GetString("NumericEdit.SiemensToolTipTitle"));
            // 
            // contextMenuEmpty
            // 
            this.contextMenuEmpty.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuEmpty.Name = "contextMenuEmpty";
            this.toolTip.SetSiemensToolTipContent(this.contextMenuEmpty, resources.GetString("contextMenuEmpty.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this.contextMenuEmpty, null);
            this.toolTip.SetSiemensToolTipLocation(this.contextMenuEmpty, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this.contextMenuEmpty, resources.GetString("contextMenuEmpty.SiemensToolTipTitle"));
            resources.ApplyResources(this.contextMenuEmpty, "contextMenuEmpty");
            // 
            // toolTipTimer
            // 
            this.toolTipTimer.Tick += new System.EventHandler(this.toolTipTimer_Tick);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "ErrorItemgrid.png");
            // 
            // imageList4
            // 
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4.Images.SetKeyName(0, "Plus");
            this.imageList4.Images.SetKeyName(1, "Minus");
            // 
            // imageList5
            // 
            this.imageList5.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList5.ImageStream")));
            this.imageList5.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList5.Images.SetKeyName(0, "CallBrowser.png");
            this.imageList5.Images.SetKeyName(1, "email.png");
            this.imageList5.Images.SetKeyName(2, "CockpitCommunication");
            this.imageList5.Images.SetKeyName(3, "CockpitSecurity");
            // 
            // ItemGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.NumericEdit);
            this.Controls.Add(this.m_MLFBEditor);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.pBLock);
            this.Controls.Add(this.siemensCloseBtn2);
            this.Controls.Add(this.siemensCloseBtn3);
            this.Controls.Add(this.siemensCloseBtn4);
            this.Controls.Add(this.m_FloatBox);
            this.Controls.Add(this.m_TextBox);
            this.Controls.Add(this.DescriptionTextbox);
            this.Controls.Add(this.m_TimeBox);
            this.Controls.Add(this.m_IPAddressBox);
            this.Controls.Add(this.m_DateBox);
            this.Controls.Add(this.m_DropDownBox);
            this.DoubleBuffered = true;
            this.Name = "ItemGrid";
            this.toolTip.SetSiemensToolTipContent(this, resources.GetString("$this.SiemensToolTipContent"));
            this.toolTip.SetSiemensToolTipIcon(this, null);
            this.toolTip.SetSiemensToolTipLocation(this, Siemens.Automation.PMC.Controls.ToolTipLocationEnum.None);
            this.toolTip.SetSiemensToolTipTitle(this, resources.GetString("$this.SiemensToolTipTitle"));
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ItemGrid_Scroll);
            this.Enter += new System.EventHandler(this.ItemGrid_Enter);
            this.Leave += new System.EventHandler(this.ItemGrid_Leave);
            this.MouseLeave += new System.EventHandler(this.ItemGrid_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ItemGrid_MouseMove);
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.siemensCloseBtn4)).EndInit();
            this.contextMenuLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumericEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// create the accessibility object of the grid
        /// </summary>
        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
            return new ItemGridAccessibleObject(this);
        }

        #region Inner Class

        private partial class ItemGridAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
        {
            public ItemGridAccessibleObject(System.Windows.Forms.Control control)
                : base(control)
            { }

            public override int GetChildCount()
            {
                // Must match the number of cases handled in GetChild; indexes 0 to 4 are valid.
                return 5;
            }

            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                // Owner is always the ItemGrid this object was created for in
                // CreateAccessibilityInstance.
                ItemGrid itemGrid = (ItemGrid)this.Owner;
                switch (index)
                {
                    case 0:
                        // Each call creates a new child object, so callers get a different
                        // instance every time.
                        return new ItemGridCommandAccessibleObject(itemGrid);
                    case 1:
                        return new ItemGridHeaderAccessibleObject(itemGrid);
                    case 2:
                        return new ItemGridItemsAccessibleObject(itemGrid);
                    case 3:
                        return new ItemGridDescriptionAccessibleObject(itemGrid);
                    case 4:
                        return new ItemGridDevicesAccessibleObject(itemGrid);
                    default:
                        // Any index outside 0 to 4 is rejected rather than returning null.
                        throw new ArgumentOutOfRangeException("index");
                }
            }

            /// <summary>
            /// Returns the screen rectangle of the row at realIndex, measured from the first
            /// visible row. Example: row height 20, first visible 3, realIndex 5 gives Y = top +
            /// 2*20 + 1, height 19. Rows above the first visible one get a negative offset.
            /// </summary>
            internal static Rectangle GetLineBounds(ItemGrid itemGrid, int realIndex)
            {
                Point screenPoint = itemGrid.PointToScreen(Point.Empty);
                // When the scroll bar is shown, 18 pixels are taken off the width so the row
                // bounds leave out the bar.
                int w = itemGrid.vScrollBar.Visible ? itemGrid.Width - 18 : itemGrid.Width;
                return new Rectangle(screenPoint.X, screenPoint.Y + (realIndex - itemGrid.m_FirstVisibleItem) * itemGrid.m_GridItemHeight + 1, w, itemGrid.m_GridItemHeight - 1);
            }
        }

        #endregion
    }
}
