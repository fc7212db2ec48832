/*
 * Keeps the main window's menus, document tab headers and online status in step with the runtime
 * state and the devices shown in the workspace. UpdateDynamicallyAddedMenus refreshes the online
 * caption, the add-device and language menus together, and UpdateLanguageMenuItems ticks the entry
 * for the current UI culture. UpdateOnlineDevices hands the devices currently selected in the
 * workspace tabs to the runtime, and the header methods style each tab by whether its device is
 * polling. Further handlers show and clear the consistency-check warning, apply mass operation
 * options and release designer components.
 */
namespace Siemens.Automation.PMC.PowerConfig
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraBars.Docking2010.Views;
    using DevExpress.XtraBars.Docking2010.Views.Tabbed;
    using DevExpress.XtraEditors;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Notification;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Cockpits;
    using Siemens.Automation.PMC.Controls.Dialogs;
    using Siemens.Automation.PMC.Controls.Dialogs.Factories;
    using Siemens.Automation.PMC.Controls.Dialogs.Repositories;
    using Siemens.Automation.PMC.Controls.Navigation;
    using Siemens.Automation.PMC.Ipc;
    using Siemens.Automation.PMC.PowerConfig.Properties;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;
    using Resource = Siemens.Automation.PMC.Properties.Resource;

    public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf,
                                    INavigationContext
    {
        private void UpdateDynamicallyAddedMenus()
        {
            // Passes the runtime's current running flag, so the go-online/go-offline caption
            // matches the state before the other menus are rebuilt.
            this.UpdateOnlineText(Runtime.Running);
            this.CreateAddDeviceMenuItems(this.m_ProjectHandler.GetLibraryTree());
            this.CreateAdditionalLanguageMenuItems();
            this.UpdateLanguageMenuItems(Languages.GetCurrentLanguage());
        }

        private void UpdateLanguageMenuItems(Language language)
        {
            this.documentWorkspace.Caption = Resource.Workspace;

            this.barCheckItemEnglish.Caption = Language.EN.CultureInfoUi.NativeName;
            this.barCheckItemGerman.Caption = Language.DE.CultureInfoUi.NativeName;

            // Every link in the language submenu is expected to be a BarCheckItemLink whose item
            // Tag is a culture name string, such as the English or German UI culture name.
            foreach (BarCheckItemLink itemLink in this.barSubItemLanguage.ItemLinks)
            {
                if ((string)itemLink.Item.Tag == language.CultureInfoUi.Name)
                {
                    // Only the first link whose tag matches is checked, and the loop stops there;
                    // if no tag matches, nothing is checked here.
                    itemLink.Item.Checked = true;
                    return;
                }
            }
        }

        private void UpdateOnlineDevices()
        {
            // The action is registered under a fixed key with a delay of 500 and the handle is
            // kept in the field, so the collection runs through the notification handler rather
            // than inline.
            this.m_DelayUpdateOnlineDevices =
                NotificationHandler.Instance.RegisterDelayDo("FormMain.UpdateOnlineDevices", 500, () =>
                {
                    // While a document is floating, the runtime's selection is left unchanged.
                    if (!this.m_IsDocumentFloating)
                    {
                        // Takes the selected tab of each document group plus every floating
                        // document, then keeps the device selected in each workspace control. For
                        // example, two groups showing devices A and B and one floating window
                        // showing C give [A, B, C]; a tab whose selection is not a Device adds
                        // nothing.
                        Device[] onlineDevices =
                            this.tabbedViewWorkspace
                                .DocumentGroups
                                .Select(x => x.SelectedDocument)
                                .Concat<BaseDocument>(this.tabbedViewWorkspace.FloatDocuments)
                                .Select(x => x.Control)
                                .OfType<WorkspaceControl>()
                                .Select(x => x.SelectedItem)
                                .OfType<Device>()
                                .ToArray();

                        Runtime.Instance.SetSelectedItems(onlineDevices);
                    }
                });

            this.m_DelayUpdateOnlineDevices.Do();
        }

        private void UpdateDocumentHeaders()
        {
            // Only documents hosting a WorkspaceControl are restyled; a workspace whose selection
            // is not a Device passes null, which leaves that header untouched.
            foreach (Document document in this.documentManager.GetAllDocuments())
            {
                var workspaceControl = document.Control as WorkspaceControl;
                if (workspaceControl != null)
                {
                    var device = workspaceControl.SelectedItem as Device;
                    UpdateDocumentHeader(document, device);
                }
            }
        }

        private static void UpdateDocumentHeader(Document document, Device device)
        {
            if (device != null)
            {
                document.Caption = device.Name;
                // A polling device gets the online tab image, the online frame colour and a bold
                // copy of the current header font; otherwise the image is swapped and the
                // appearance reset drops that colour and font.
                if (device.IsPolling)
                {
                    document.Image = SetTabImage(device.Handle, true);
                    document.Appearance.Header.ForeColor = SiemensColor.Online_FrameColor;
                    document.Appearance.Header.Font = new Font(document.Appearance.Header.Font, FontStyle.Bold);
                }
                else
                {
                    document.Image = SetTabImage(device.Handle, false);
                    document.Appearance.Reset();
                }
            }
        }

        private void UpdateOnlineText(Boolean isRunning)
        {
            // Defaults describe the offline state: go-online label, empty status text and no
            // status glyph.
            String goLabel = Properties.Resources.FormMain_GoOnline;
            String stateText = "";
            Image state = null;
            if (isRunning)
            {
                goLabel = Properties.Resources.FormMain_GoOffline;
                stateText = Properties.Resources.OnlineStateMessage;
                state = Properties.Resources.StateOnline;
            }

            // The caption is set on the toolbar link found by the check item's name, so if the
            // item is not on the toolbar the caption stays as it is.
            BarItemLink onlineLinkContainer = this.barTools.ItemLinks.FindItemLinkByName(this.barCheckItemActivateOnlineView.Name);
            if (onlineLinkContainer != null)
            {
                onlineLinkContainer.UserCaption = goLabel;
            }

            this.barStaticItemOnlineState.Caption = stateText;
            this.barStaticItemOnlineState.Glyph = state;
        }

        private Bitmap GetSmallWarningIcon()
        {
            // The exclamation icon is scaled down to the system small-icon size with bicubic
            // interpolation; the bitmap itself is returned, so no icon handle is left behind.
            Size size = SystemInformation.SmallIconSize;
            var bitmap = new Bitmap(size.Width, size.Height);

            using (Graphics g = Graphics.FromImage(bitmap))
            using (Bitmap exclamation = SystemIcons.Exclamation.ToBitmap())
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Drawing into the full target rectangle stretches the icon to that size; for
                // example, a 32x32 exclamation bitmap drawn into a 16x16 small-icon size is
                // halved.
                g.DrawImage(exclamation, new Rectangle(Point.Empty, size));
            }

            return bitmap;
        }

        private void NewConsistencyCheckerMessageAdded(Object sender, EventArgs args)
        {
            // Each new consistency message makes the warning button visible again, whatever its
            // earlier state.
            this.barCheckItemOfflineCheckWarning.Visibility = BarItemVisibility.Always;
        }

        private void barCheckItemOfflineWarning_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button stays hidden until the next consistency message shows it again.
            this.barCheckItemOfflineCheckWarning.Visibility = BarItemVisibility.Never;

            // simple hack to flush reset docking panel size

            this.dockPanelChecks.Visibility = DockVisibility.Hidden;
            this.dockPanelChecks.Visibility = DockVisibility.Visible;
        }

        private void barButtonItemMassOperationOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            IMassOperationOptionsDialog f =
                new DialogFactory().CreateMassOperationOptionsDialog(new MassOperationOptionsDialogRepository());
            // Both comparison options are written to the kernel settings only when the dialog ends
            // with OK; any other result leaves them unchanged.
            if (f.ShowDialog() == DialogResult.OK)
            {
                KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate =
                    f.CompareConfigurationBeforeUpdate;
                KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate =
                    f.CompareConfigurationAfterUpdate;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // The designer component container may be null when no components were created, so it
            // is only disposed when present and managed disposal is requested.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
