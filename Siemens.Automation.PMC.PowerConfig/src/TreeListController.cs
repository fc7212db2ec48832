/*
 * Base class for tree-list controllers, supplying drawing and styling helpers for nodes bound to
 * project items. OnCustomDrawNodeImages draws an edit-status overlay beside the node icon.
 * OnNodeCellStyle switches between cached bold and regular fonts and colors marked nodes. Static
 * helpers map items to image indexes and build an address preview text. Subclasses pass the
 * TreeList through the constructor and can release their own resources by overriding
 * Dispose(bool).
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.PowerConfig
{
    public abstract class TreeListController : IDisposable
    {
        private readonly TreeList m_TreeList;
        /// <summary>
        /// Fonts cached by GetStyledFont across cell-style events, one per style, and rebuilt only
        /// when the base font changes.
        /// </summary>
        private Font m_BoldFont;
        private Font m_RegularFont;

        internal TreeList TreeList
        {
            get { return m_TreeList; }
        }

        internal TreeListNode FocusedNode
        {
            get { return m_TreeList.FocusedNode; }
        }

        protected TreeListController(TreeList treeList)
        {
            m_TreeList = treeList;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empty here; the public Dispose always calls it with true, so overrides can release their
        /// own resources there.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        internal static void OnCustomDrawNodeImages(CustomDrawNodeImagesEventArgs e, ImageList imageListEditStatus)
        {
            // Library items keep None even if they also expose a handle, so they get no overlay
            // and the tree draws them itself.
            EditStatusEnum editStatus = EditStatusEnum.None;
            if (e.Node.GetItem<LibraryItem>() == null)
            {
                var handle = e.Node.GetItem<IProjectItemHandle>();
                if (handle != null)
                {
                    editStatus = handle.EditStatus;
                }
            }
            if (editStatus != EditStatusEnum.None)
            {
                const int overlayMargin = 3;
                int overlayWidth = imageListEditStatus.ImageSize.Width;
                // The overlay is placed left of the node image and shifted right by the margin.
                // With the image at X 40 and an overlay width of 16, xOverlay is 40 - 16 + 3 = 27;
                // for a row from 10 to 30, yOverlay is 20 - 4 = 16.
                int xOverlay = e.SelectImageLocation.X - overlayWidth + overlayMargin;
                int yOverlay = (e.SelectRect.Top + e.SelectRect.Bottom) / 2 - 4;
                var pointOverlay = new Point(xOverlay, yOverlay);

                // The node image is drawn here because setting Handled below suppresses the tree's
                // own image drawing.
                e.Graphics.DrawImageUnscaled(
                    StaticImageList.Instance.GlobalImageList.Images[e.SelectImageIndex],
                    e.SelectImageLocation.X,
                    e.SelectImageLocation.Y);

                if (editStatus == EditStatusEnum.New)
                {
                    e.Graphics.DrawImageUnscaled(imageListEditStatus.Images[1], pointOverlay);
                }
                else if (editStatus == EditStatusEnum.Altered)
                {
                    e.Graphics.DrawImageUnscaled(imageListEditStatus.Images[0], pointOverlay);
                }
                // Statuses other than New and Altered still get the base image but no overlay.
                e.Handled = true;
            }
        }

        internal void OnNodeCellStyle(GetCustomNodeCellStyleEventArgs e, HashSet<ObjectId> markedItemIds)
        {
            IProjectItemHandle handle = e.Node.GetItem<IProjectItemHandle>();
            if (handle == null)
            {
                return;
            }


            // Both branches assign a font, so every item row gets an explicit bold or regular
            // style.
            if (handle.IsModified)
            {
                e.Appearance.Font = GetStyledFont(e.Appearance.Font, FontStyle.Bold, ref m_BoldFont);
            }
            else // View item text was not Altered
            {
                e.Appearance.Font = GetStyledFont(e.Appearance.Font, FontStyle.Regular, ref m_RegularFont);
            }

            // The focused node is left out so its focus appearance stays visible.
            if (markedItemIds.Contains(handle.ObjectId) && !e.Node.Focused)
            {
                e.Appearance.BackColor = Color.FromArgb(203, 219, 239);
            }
        }

        private static Font GetStyledFont(Font baseFont, FontStyle style, ref Font cache)
        {
            // Style is not compared because each cache field holds only one style. A change in
            // name, size, unit or character set builds a new font; for example, a base font going
            // from 8.25 to 10 points replaces the cached one.
            if (cache == null || cache.Name != baseFont.Name || cache.Size != baseFont.Size
                || cache.Unit != baseFont.Unit || cache.GdiCharSet != baseFont.GdiCharSet)
            {
                cache = new Font(baseFont, style);
            }
            return cache;
        }

        /// <summary>
        /// Based on image-index with the given correct default order.
        /// </summary>
        internal static int GetDeviceImageIndex(LibraryItem libraryItem)
        {
            // Sub definitions
            if (libraryItem is LibraryItemFolder)
            {
                // Folders get the fixed index 1; a null item or any other kind falls through to
                // -1.
                return 1;
            }

            var item = libraryItem as LibraryItemTypeId;
            if (item != null)
            {
                return item.TypeId.GetDefaultImageIndex();
            }
            return -1;
        }

        internal static int GetDeviceImageIndex(IProjectItemHandle handle)
        {
            // Returns -1 for a null handle, otherwise the type's default image index.
            return handle == null ? -1 : handle.TypeId.GetDefaultImageIndex();
        }

        internal static string GetPreviewText(IProjectItemHandle handle)
        {
            // Stays null for a null handle, for an interface type without a case, and for the
            // first type id tested in the Modbus cases, so callers can get no preview text.
            string address = null;

            if (handle.IsNotNull())
            {
                switch (handle.Communication.DeviceInterface)
                {
                    case DeviceInterfaceType.EthernetCenter9000:
                    case DeviceInterfaceType.TcpPmc:
                        // TCP-based interfaces show host and port through the Hostname resource
                        // format.
                        address = Resource.Hostname.FormatString(handle.Communication.Tcp.HostAddress.ToDisplayString(), handle.Communication.Tcp.Port);
                        break;
                    case DeviceInterfaceType.Modbus:
                    case DeviceInterfaceType.ModbusCenter9000:
                    case DeviceInterfaceType.ModbusThreePhaseMeasurement:
                        // In the Modbus cases, the first type id leaves no address, the next one
                        // uses the breaker wording, and every other type uses the Modbus address
                        // wording.
                        if (handle.TypeId == TypeId.TD500)
                            break;
                        else if (handle.TypeId == TypeId.Sentron3VA)
                        {
                            address = Resource.BreakerAddressWithAddress.FormatString(handle.Communication.ModbusAddress);
                            break;
                        }
                        address = Resource.ModbusAddressWithAddress.FormatString(handle.Communication.ModbusAddress);
                        break;

                    case DeviceInterfaceType.Profibus:
                        // Profibus devices show their Profibus address through the matching
                        // resource format.
                        address = Resource.ProfibusAddressWithAddress.FormatString(handle.Communication.Profibus.Address);
                        break;
                }
            }
            return address;
        }
    }
}
