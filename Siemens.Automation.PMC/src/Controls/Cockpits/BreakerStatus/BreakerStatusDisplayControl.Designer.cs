namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DevExpress.XtraBars;

    partial class BreakerStatusDisplayControl
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = (System.ComponentModel.IContainer)new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(BreakerStatusDisplayControl));
            breakerControl = new BreakerControl();
            barManager = new BarManager(components);
            barRight = new Bar();
            barButtonItemAcknowledge = new BarButtonItem();
            barButtonItemSwitchOff = new BarButtonItem();
            barButtonItemSwitchOn = new BarButtonItem();
            barButtonItemSwitchClear = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
            SuspendLayout();
            componentResourceManager.ApplyResources((object)breakerControl, "breakerControl");
            breakerControl.BackColor = Color.White;
            breakerControl.DisplayStatus = CBStatus.StatusEmpty;
            breakerControl.DisplayStatusTextVisible = true;
            breakerControl.Name = "breakerControl";
            breakerControl.UseBackColor = true;
            barManager.Bars.AddRange(new Bar[] {
            barRight});
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] {
            barButtonItemSwitchOff,
            barButtonItemSwitchOn,
            barButtonItemSwitchClear,
            barButtonItemAcknowledge});
            barManager.MaxItemId = 4;
            barRight.BarName = "Tools";
            barRight.DockCol = 0;
            barRight.DockRow = 0;
            barRight.DockStyle = BarDockStyle.Top;
            barRight.FloatLocation = new Point(2316, 123);
            barRight.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo((BarItem)barButtonItemAcknowledge),
            new LinkPersistInfo((BarItem)barButtonItemSwitchOff),
            new LinkPersistInfo((BarItem)barButtonItemSwitchOn),
            new LinkPersistInfo((BarItem)barButtonItemSwitchClear)});
            componentResourceManager.ApplyResources((object)barRight, "barRight");
            barButtonItemAcknowledge.Alignment = BarItemLinkAlignment.Right;
            componentResourceManager.ApplyResources((object)barButtonItemAcknowledge, "barButtonItemAcknowledge");
            barButtonItemAcknowledge.Enabled = false;
            barButtonItemAcknowledge.Glyph = (Image)componentResourceManager.GetObject("barButtonItemAcknowledge.Glyph");
            barButtonItemAcknowledge.Id = 3;
            barButtonItemAcknowledge.Name = "barButtonItemAcknowledge";
            barButtonItemAcknowledge.ItemClick += new ItemClickEventHandler(barButtonItemAcknowledge_ItemClick);
            componentResourceManager.ApplyResources((object)barButtonItemSwitchOff, "barButtonItemSwitchOff");
            barButtonItemSwitchOff.Alignment = BarItemLinkAlignment.Right;
            barButtonItemSwitchOff.Enabled = false;
            barButtonItemSwitchOff.Glyph = (Image)componentResourceManager.GetObject("barButtonItemSwitchOff.Glyph");
            barButtonItemSwitchOff.Id = 0;
            barButtonItemSwitchOff.Name = "barButtonItemSwitchOff";
            barButtonItemSwitchOff.ItemClick += new ItemClickEventHandler(barButtonItemSwitchOff_ItemClick);
            componentResourceManager.ApplyResources((object)barButtonItemSwitchOn, "barButtonItemSwitchOn");
            barButtonItemSwitchOn.Alignment = BarItemLinkAlignment.Right;
            barButtonItemSwitchOn.Enabled = false;
            barButtonItemSwitchOn.Glyph = (Image)componentResourceManager.GetObject("barButtonItemSwitchOn.Glyph");
            barButtonItemSwitchOn.Id = 1;
            barButtonItemSwitchOn.Name = "barButtonItemSwitchOn";
            barButtonItemSwitchOn.ItemClick += new ItemClickEventHandler(barButtonItemSwitchOn_ItemClick);
            componentResourceManager.ApplyResources((object)barButtonItemSwitchClear, "barButtonItemSwitchClear");
            barButtonItemSwitchClear.Alignment = BarItemLinkAlignment.Right;
            barButtonItemSwitchClear.Enabled = false;
            barButtonItemSwitchClear.Glyph = (Image)componentResourceManager.GetObject("barButtonItemSwitchClear.Glyph");
            barButtonItemSwitchClear.Id = 2;
            barButtonItemSwitchClear.Name = "barButtonItemSwitchClear";
            barButtonItemSwitchClear.ItemClick += new ItemClickEventHandler(barButtonItemSwitchClear_ItemClick);
            barDockControlTop.CausesValidation = false;
            componentResourceManager.ApplyResources((object)barDockControlTop, "barDockControlTop");
            barDockControlBottom.CausesValidation = false;
            componentResourceManager.ApplyResources((object)barDockControlBottom, "barDockControlBottom");
            barDockControlLeft.CausesValidation = false;
            componentResourceManager.ApplyResources((object)barDockControlLeft, "barDockControlLeft");
            barDockControlRight.CausesValidation = false;
            componentResourceManager.ApplyResources((object)barDockControlRight, "barDockControlRight");
            componentResourceManager.ApplyResources(this, "$this");
            Controls.Add(breakerControl);
            Controls.Add((Control)barDockControlLeft);
            Controls.Add((Control)barDockControlRight);
            Controls.Add((Control)barDockControlBottom);
            Controls.Add((Control)barDockControlTop);
            Name = "BreakerStatusDisplayControl";
            ((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private BreakerControl breakerControl;
        private BreakerStatusLogic m_BreakerStatusLogic;
        private BarManager barManager;
        private DevExpress.XtraBars.Bar barRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemSwitchOff;
        private BarButtonItem barButtonItemSwitchOn;
        private BarButtonItem barButtonItemSwitchClear;
        private BarButtonItem barButtonItemAcknowledge;
    }
}
