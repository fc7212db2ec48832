#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;

#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    /// <summary>
    /// Owns the legend items and the stripe images drawn beside them. Disposing the tree releases
    /// the image list.
    /// </summary>
    public class LegendTree : IDisposable
    {
        private readonly List<LegendItem> m_Items = new List<LegendItem>();

        internal IEnumerable<LegendItem> Items
        {
            get
            {
                return m_Items;
            }
        }

        private readonly ImageList m_ImageList = new ImageList();

        internal ImageList ImageList
        {
            get
            {
                return m_ImageList;
            }
        }

        #region Ctor

        /// <summary>
        /// Adds the three images (white, red and green) at the beginning of the image list.
        /// </summary>
        public LegendTree()
        {
            // Do not change the order of these entries! The GetImageIndex methods depend on it.
            m_ImageList.Images.Add(CreateStripeImage(Color.White));
            // Index 1 is the import colour and index 2 the export colour. This matches the return
            // values of GetImageIndex and GetColor.
            m_ImageList.Images.Add(CreateStripeImage(PMC.Utils.SiemensColor.LoadProfileImport));
            m_ImageList.Images.Add(CreateStripeImage(PMC.Utils.SiemensColor.LoadProfileExport));
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose the ImageList to prevent GdiException.
        /// </summary>
        public void Dispose()
        {
            // Only the image list is released here. The items keep their reference to this tree.
            this.m_ImageList.Dispose();
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Sets the item's back-reference, so that ImageIndex can call back into this tree. For
        /// LegendItem.Empty the assignment is ignored.
        /// </summary>
        internal void Add(LegendItem item)
        {
            item.Tree = this;
            m_Items.Add(item);
        }

        /// <summary>
        /// This method belongs to the GUI.
        /// To keep this logic in one place, a LoadProfileChannel can be passed.
        /// </summary>
        public Color GetColor(LoadProfileChannel channel)
        {
            // Only channels that are coloured leaves get the import or export colour. Folders and
            // min/max entries stay white.
            if (!channel.IsLegendLeafToColor())
            {
                return Color.White;
            }
            // Any channel whose name does not contain "Export" is treated as import.
            if (channel.IsImport())
            {
                return PMC.Utils.SiemensColor.LoadProfileImport;
            }
            return PMC.Utils.SiemensColor.LoadProfileExport;
        }

        /// <summary>
        /// Follows the same rules as GetColor, but returns positions in the image list built in the
        /// constructor.
        /// </summary>
        public int GetImageIndex(LoadProfileChannel channel)
        {
            if (!channel.IsLegendLeafToColor())
            {
                return 0; // white stripe
            }
            if (channel.IsImport())
            {
                return 1; // red stripe
            }
            return 2; // green stripe
        }

        /// <summary>
        /// This method is called if the language of the application has been changed.
        /// </summary>
        public void RefreshTexts()
        {
            this.Items.ForEach(x => x.RefreshText());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Draws a 10x10 bitmap with a horizontal stripe 5 pixels high, from y=2 to y=6. The rest
        /// of the bitmap stays transparent.
        /// </summary>
        private Bitmap CreateStripeImage(Color color)
        {
            var bitmap = new Bitmap(10, 10);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, 0, 2, 10, 5);
            }
            return bitmap;
        }

        #endregion
    }

    [DebuggerDisplay("{Text}, Checked={Checked}, Parent={Parent}")]
    public class LegendItem
    {
        /// <summary>
        /// Shared sentinel item. Its setters ignore writes, so the singleton cannot be changed.
        /// </summary>
        public static readonly LegendItem Empty = new LegendItem(LoadProfileChannel.Undefined, false);

        private bool m_Checked;

        public bool Checked
        {
            get
            {
                return m_Checked;
            }
            set
            {
                if (IsEmpty)
                    return;

                m_Checked = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Compares by reference, so only the static Empty instance counts as empty.
                // Another item with an Undefined id does not.
                return this == Empty;
            }
        }

        private LoadProfileChannel m_ParentId;

        public LoadProfileChannel ParentId
        {
            get
            {
                return m_ParentId;
            }
            set
            {
                if (IsEmpty)
                    return;

                m_ParentId = value;
            }
        }

        public LoadProfileChannel Id { get; private set; }

        public int ImageIndex
        {
            get
            {
                // Requires the item to have been added to a LegendTree first. Otherwise m_Tree is
                // null.
                return m_Tree.GetImageIndex(Id);
            }
        }

        private bool m_HasCheckbox;

        public bool HasCheckbox
        {
            get
            {
                return m_HasCheckbox;
            }
            set
            {
                if (IsEmpty)
                    return;

                m_HasCheckbox = value;
            }
        }

        public string Text { get; private set; }

        private LegendTree m_Tree;

        internal LegendTree Tree
        {
            get
            {
                return m_Tree;
            }
            set
            {
                if (IsEmpty)
                    return;

                m_Tree = value;
            }
        }

        protected LegendItem(LoadProfileChannel id, bool hasCheckbox)
        {
            // Every item starts as a root. LegendTreeBuilder later sets the parent only while it
            // is still Undefined.
            ParentId = LoadProfileChannel.Undefined;
            Id = id;
            HasCheckbox = hasCheckbox;
            // Text is fixed at construction time in the current language. It is recomputed only
            // when RefreshText is called.
            RefreshText();
        }

        /// <summary>
        /// This method is called when the language of the legend tree will be changed.
        /// </summary>
        public void RefreshText()
        {
            // Throws ArgumentOutOfRangeException for any channel that GetLegendText has no case
            // for.
            Text = Id.GetLegendText();
        }
    }

    /// <summary>
    /// A legend leaf that is tied to a specific load-profile channel.
    /// </summary>
    [DebuggerDisplay("{Text}, LoadProfileChannel={LoadProfileChannel}, Parent={Parent}")]
    public class LegendItemChannel : LegendItem
    {
        internal LoadProfileChannel LoadProfileChannel { get; private set; }

        internal LegendItemChannel(LoadProfileChannel loadProfileChannel, bool hasCheckbox)
            : base(loadProfileChannel, hasCheckbox)
        {
            this.LoadProfileChannel = loadProfileChannel;
        }
    }

    internal class LegendTreeBuilder
    {
        internal LegendTree Tree { get; private set; }

        internal LegendTreeBuilder()
        {
            Tree = new LegendTree();
        }

        /// <summary>
        /// Adds a folder with the given node id and its children.
        /// The parent of all child nodes, which have no parent node, is set to the parent folder.
        /// </summary>
        internal LegendTreeBuilder Add(LoadProfileChannel loadProfileChannel, LegendTreeBuilder childTree)
        {
            // The folder item is added before its children, so in Items each parent comes before
            // its descendants.
            var folder = new LegendItemFolder(loadProfileChannel, true);
            Tree.Add(folder);
            foreach (LegendItem item in childTree.Tree.Items)
            {
                // Only top-level children are re-parented onto the folder. Items that already have
                // a parent keep their nested structure.
                if (item.ParentId == LoadProfileChannel.Undefined)
                {
                    item.ParentId = folder.Id;
                }
                Tree.Add(item);
            }
            return this;
        }

        /// <summary>
        /// A folder will containe one or two leaves
        /// We assume that on the second level of the legend tree can find only leaves.
        /// </summary>
        internal LegendTreeBuilder Add(LoadProfileChannel loadProfileChannel, bool hasCheckbox=true)
        {
            // Undefined is skipped without adding anything, so callers can pass optional channels
            // and still chain calls.
            if (loadProfileChannel != LoadProfileChannel.Undefined)
            {
                var item = new LegendItemChannel(loadProfileChannel, hasCheckbox);
                Tree.Add(item);
            }
            return this;
        }
    }
}
