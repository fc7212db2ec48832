/*
 * Describes library entries as a flat list. Hierarchy is expressed only through each item's Parent
 * text, which names the folder or entry it belongs under. LibraryTreeBuilder builds the list with
 * chained Add calls: each returns the builder, and a sub-builder's items can be merged in as a
 * folder. Entries are folders, type ids with an optional help link, OSS types or settings types.
 * LibraryItemSerializer keeps a type id only in its byte storage form.
 */
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Items keep insertion order. Parents come before their children because the builder adds a
    /// folder before its contents.
    /// </summary>
    public class LibraryTree
    {
        private readonly List<LibraryItem> m_Items = new List<LibraryItem>();

        public IEnumerable<LibraryItem> Items
        {
            get { return m_Items; }
        }

        public void Add(LibraryItem item) { m_Items.Add(item); }

        public int NodeCount { get { return m_Items.Count; } }
    }

    [Serializable]
    public class LibraryItemSerializer
    {
        /// <summary>
        /// Only the byte storage id is kept. GetTypeId converts it back on demand.
        /// </summary>
        private readonly byte m_StorageTypeId;

        public LibraryItemSerializer(LibraryItemTypeId libraryItem)
        {
            m_StorageTypeId = libraryItem.TypeId.ToStorageId();
        }

        public TypeId GetTypeId()
        {
            return TypeId.FromStorageId(m_StorageTypeId);
        }
    }

    [DebuggerDisplay("{Text}, Parent={Parent}")]
    public class LibraryItem
    {
        public LibraryItem(string text)
        {
            // An empty Parent means a top-level entry.
            Parent = "";
            Text = text;
        }

        public string Parent { get; set; }
        public string Text { get; private set; }
    }

    [DebuggerDisplay("{Text}, Parent={Parent}")]
    public class LibraryItemFolder : LibraryItem
    {
        public LibraryItemFolder(string text)
            : base(text)
        {
        }
    }

    [DebuggerDisplay("{Text}, TypeId={TypeId}, Parent={Parent}")]
    public class LibraryItemTypeId : LibraryItem
    {
        public LibraryItemTypeId(TypeId typeId, string link = null)
            : base(typeId.GetDefaultText())
        {
            TypeId = typeId;
            Link = link;
        }

        public TypeId TypeId { get; private set; }

        public string Link { get; private set; }

        /// <summary>
        /// True only when a link is set and a matching file exists in the UI culture's folder or
        /// the fallback "en" folder.
        /// </summary>
        public bool LinkExists
        {
            get { return Link.IsNotNullOrEmpty() && GetLinkUri(Link) != null; }
        }

        public static Uri GetLinkUri(string link)
        {
            // The link is appended directly to the parent culture's name. With UI culture de-DE
            // and link "\help.htm", the candidate is "de\help.htm" under the current directory;
            // the fallback is "en\help.htm".
            string path = Path.Combine(PowerManagement.GetCurrentDirectory(), System.Globalization.CultureInfo.CurrentUICulture.Parent.Name + link);
            string defaultPath = Path.Combine(PowerManagement.GetCurrentDirectory(), "en" + link);
            Uri uri = null;
            if (File.Exists(path)) uri = new Uri(string.Format("file:///{0}", path));
            else if (File.Exists(defaultPath)) uri = new Uri(string.Format("file:///{0}", defaultPath));
            // Null when neither file exists.
            return uri;
        }
    }

    [DebuggerDisplay("{Text}, Parent={Parent}")]
    public class LibraryItemOSSType : LibraryItem
    {
        public LibraryItemOSSType(OSSTypes ossType)
            : base(ossType.Text)
        {
            OSSType = ossType;
        }

        public OSSTypes OSSType { get; private set; }
    }

    [DebuggerDisplay("{Text}, Parent={Parent}")]
    public class LibraryItemOptionsType : LibraryItem
    {
        public LibraryItemOptionsType(SettingsTypes settingsType)
            : base(settingsType.Text)
        {
            SettingsType = settingsType;
        }

        public SettingsTypes SettingsType { get; private set; }
    }

    internal class LibraryTreeBuilder
    {
        public LibraryTree Tree { get; private set; }

        public LibraryTreeBuilder()
        {
            Tree = new LibraryTree();
        }

        /// <summary>
        /// Unsupported types are skipped silently. Returning the builder keeps chained calls going
        /// either way.
        /// </summary>
        public LibraryTreeBuilder Add(TypeId typeId, string link = null, bool isSupported = true)
        {
            if (isSupported)
            {
                var item = new LibraryItemTypeId(typeId, link);
                Tree.Add(item);
            }
            return this;
        }

        public LibraryTreeBuilder Add(OSSTypes ossType)
        {
            var item = new LibraryItemOSSType(ossType);
            Tree.Add(item);
            return this;
        }

        public LibraryTreeBuilder Add(OSSTypes ossType, bool isSupported = true)
        {
            if (isSupported)
            {
                var item = new LibraryItemOSSType(ossType);
                Tree.Add(item);
            }
            return this;
        }

        public LibraryTreeBuilder Add(SettingsTypes settingsType)
        {
            var item = new LibraryItemOptionsType(settingsType);
            Tree.Add(item);
            return this;
        }

        /// <summary>
        /// Adds a folder and then the sub-builder's items. Items without a parent are re-parented
        /// to the folder, while nested items keep their own parent, so deeper levels survive. The
        /// sub-builder's item objects are shared, not copied, so their Parent changes are visible
        /// there too.
        /// </summary>
        public LibraryTreeBuilder Add(string text, LibraryTreeBuilder childTree)
        {
            var item = new LibraryItemFolder(text);
            Tree.Add(item);

            foreach (LibraryItem childItem in childTree.Tree.Items)
            {
                if (childItem.Parent.IsNullOrEmpty()) childItem.Parent = item.Text;
                Tree.Add(childItem);
            }

            return this;
        }

        public LibraryTreeBuilder AddChild(OSSTypes parent, OSSTypes child)
        {
            // The parent is found by display text among the items added so far. If no item has
            // that text, the child is not added.
            if (Tree.Items.FirstOrDefault(item => item.Text == parent.Text) == null) return this;

            var item = new LibraryItemOSSType(child);
            item.Parent = parent.Text;
            Tree.Add(item);
            return this;
        }
    }
}
