/*
 * A serializable tree node. Each item owns a child ItemCollection and keeps unserialized links to
 * its ItemTree and Parent. Under the default strategy, its name is its key in the tree's
 * dictionary. ConnectItems and DisconnectItems walk a subtree to register it with a tree or
 * unregister it; ItemCollection calls them on insert and remove. Renaming through Name updates the
 * dictionary, calls the ChangeName hook and raises a notification, while InternalName only sets
 * the field. GetLeaf, GetPath and ReplaceLeafPath work on slash-separated names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;



namespace Siemens.Automation.PMC.Business
{
    // XmlSerializer can read and write a derived type under the Item element only when it knows
    // that type, and these XmlInclude entries supply that list.
    [DebuggerDisplay("Name = {Name}"),
     Serializable(),
     XmlInclude(typeof(ParameterSetItem)),
     XmlInclude(typeof(Category)),
     XmlInclude(typeof(Properties.PropertyGroup)),
     XmlInclude(typeof(Properties.Property)),
     XmlInclude(typeof(DeviceProperty)),
     XmlInclude(typeof(ExternalDevicePropertyLink)),
     XmlInclude(typeof(CompoundProperty)),
     XmlInclude(typeof(ExternalCompoundPropertyLink)),
     XmlInclude(typeof(CompoundStatus)),
     XmlInclude(typeof(ExternalCompoundStatusLink)),
     XmlInclude(typeof(Properties.Event)),
     XmlInclude(typeof(Crumb)),
     XmlInclude(typeof(BitCrumb)),
     XmlInclude(typeof(ExternalCrumbLink)),
     XmlInclude(typeof(ExternalBitCrumbLink)),
     XmlInclude(typeof(BitCrumbLink)),
     XmlInclude(typeof(DropDownCollection)),
     XmlInclude(typeof(DropDownListItem)),
     XmlInclude(typeof(Channel)),
     XmlInclude(typeof(ComputedValueChannel)),
     XmlInclude(typeof(StatusChannel)),
     XmlInclude(typeof(ChannelGroup)),
     XmlInclude(typeof(ChannelLink)),
     XmlInclude(typeof(ExternalChannelLink)),
     XmlInclude(typeof(PropertyByte)),
     XmlInclude(typeof(Command)),
     XmlInclude(typeof(CommandGroup)),
     XmlInclude(typeof(DeviceCommand)),
     XmlInclude(typeof(Cockpit)),
     XmlInclude(typeof(Display)),
     XmlInclude(typeof(TableDisplay)),
     XmlInclude(typeof(TableCell)),
     XmlInclude(typeof(Properties.Cockpits.TableCellProgressBar)),
     XmlInclude(typeof(TableRow)),
     XmlInclude(typeof(TableColumn)),
     XmlInclude(typeof(Separator)),
     XmlInclude(typeof(PropertyDisplay)),
     XmlInclude(typeof(ValueTreeDisplay)),
     XmlInclude(typeof(ColumnDisplay)),
     XmlInclude(typeof(ValueColumn)),
     XmlInclude(typeof(ValueSpike)),
     XmlInclude(typeof(ControlDisplay)),
     XmlInclude(typeof(ToolbarDisplay)),
     XmlInclude(typeof(Properties.Cockpits.ToolbarDisplayItem)),
     XmlInclude(typeof(BdsOverviewDisplay)),
     XmlInclude(typeof(CdcOverviewDisplay)),
     XmlInclude(typeof(BreakerStatusDisplay)),
     XmlInclude(typeof(BreakerCurrentBarDisplay)),
     XmlInclude(typeof(TdBreakerTestsDisplay)),
     XmlInclude(typeof(ConditionMonitoringDisplay)),
     XmlInclude(typeof(EnergyFlowDisplay)),
     XmlInclude(typeof(Sentron3WABreakerTestsDisplay)),
     XmlInclude(typeof(ErrorDisplay))]
    public class Item : IItem
    {
        // Ordinal, case-sensitive order of the raw names, so "B" (66) sorts before "a" (97).
        public class ComparerName : Comparer<Item>
        {
            public override int Compare(Item x, Item y)
            {
                return string.CompareOrdinal(x.m_Name, y.m_Name);
            }
        }

        // The constructors leave this at its default value; NewItem and ReplaceLeafPath assign a
        // new Guid.
        [Category("Common")]
        [ReadOnly(true)]
        [XmlAttribute]
        public virtual Guid ID { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public virtual string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                // Setting the same name again does nothing, so no dictionary update and no
                // notification happen.
                if (this.m_Name == value)
                {
                    return;
                }
                // The old name is kept because the dictionary entry is stored under it.
                string previousName = m_Name;
                this.m_Name = value;
                if (Tree != null)
                {
                    // UpdateItemName uses Dictionary.Add, so it throws ArgumentException when
                    // another item in the tree already has the new name; m_Name is already changed
                    // at that point.
                    Tree.UpdateItemName(this, previousName);
                }
                ChangeName(previousName, value);
                Tree.Trigger(x => x.TriggerAfterItemNameChanged(new ItemNameChangedEventArgs(this)));
            }
        }


        // The serialized name attribute. It writes the field directly, with no dictionary update,
        // hook or notification.
        [XmlAttribute("Name")]
        [Category("Common")]
        [DisplayName("Name")]
        public string InternalName
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [XmlIgnore]
        [Category("Common")]
        public virtual string Text { get; set; }

        // The runtime type name, e.g. "EditItem" for an EditItem.
        [XmlIgnore]
        [Category("Common")]
        [ReadOnly(true)]
        [DisplayName("Item Type")]
        public string DefaultText
        {
            get
            {
                return GetType().Name;
            }
        }

        [XmlIgnore]
        [Category("Common")]
        [ReadOnly(true)]
        [DisplayName("Image Index")]
        public int ImageIndex { get; set; }

        // Serialized as repeated Item elements. The collection's Tag points back at this item,
        // which is how it finds the tree.
        [XmlElement(Type = typeof(Item), ElementName = "Item", IsNullable = true)]
        public ItemCollection Items;

        [Browsable(false)]
        [XmlIgnore]
        public TreeNode TreeNode
        {
            get
            {
                return this.m_TreeNode;
            }
            set
            {
                this.m_TreeNode = value;
            }
        }

        // Neither Tree nor Parent is serialized; ConnectItems restores both. Parent is null for
        // top-level items.
        [NonSerialized]
        [XmlIgnore]
        public ItemTree Tree;

        [NonSerialized]
        [XmlIgnore]
        public Item Parent;

        public Item() : this(DefaultImageIndex)
        {
        }

        protected Item(int imageIndex)
        {
            this.ImageIndex = imageIndex;
            this.Items = new ItemCollection(this);
        }

        public static Item NewItem()
        {
            return new Item { ID = Guid.NewGuid() };
        }

        public virtual void StoreSpecialData()
        {
        }

        public virtual void IsolateSpecialData()
        {
        }

        public virtual void InsertSpecialData()
        {
        }

        public virtual void CompleteDefaultItem()
        {
        }

        // Works top-down: Tree and Parent are set before tree.InitializeItem, so the strategy sees
        // a linked item, and then each child is connected with this item as parent. The child
        // collection's Tag is set to this item so its GetItemTree resolves through it.
        public void ConnectItems(ItemTree tree, Item parent)
        {
            Tree = tree;
            Parent = parent;
            Items.Tag = this;
            if (tree != null)
            {
                tree.InitializeItem(this);
            }
            foreach (var childItem in Items)
            {
                ((Item)childItem).ConnectItems(tree, this);
            }
        }

        // Works bottom-up: children are unregistered before this item. Tree and Parent are left as
        // they are.
        public void DisconnectItems(ItemTree tree)
        {
            foreach (var childItem in Items)
            {
                ((Item)childItem).DisconnectItems(tree);
            }
            if (tree != null)
            {
                tree.UninitializeItem(this);
            }
        }

        // Depth-first pre-order over descendants, excluding this item. For A with children B
        // (which has child C) and D, it yields B, C, D.
        public IEnumerable<Item> GetAllItems()
        {
            foreach (Item item in Items)
            {
                yield return item;
                foreach (Item childItem in item.GetAllItems())
                {
                    yield return childItem;
                }
            }
        }

        // Top-level items have no Parent and live in Tree.Items.
        public ItemCollection GetContainer()
        {
            return Parent == null ? Tree.Items : Parent.Items;
        }

        public string GetLeaf()
        {
            // pos > 0 means a name starting with "/" is returned whole. "a/b/c" gives "c", and
            // "abc" gives "abc".
            int pos = Name.LastIndexOf("/", StringComparison.Ordinal);
            if (pos > 0)
            {
                return Name.Substring(pos + 1);
            }
            return Name;
        }

        // Prefixes the ancestors' names, e.g. root "A", child "B", item "C" gives "A/B/C".
        public string GetPath()
        {
            Item item = this;
            string ret = item.Name;

            while (item.Parent != null)
            {
                item = item.Parent;
                ret = StringExtensions.FormatString("{0}/{1}", item.Name, ret);
            }
            return ret;
        }

        public static void ReplaceLeafPath(Item item, int oldPathLength, string newPath)
        {
            ReplaceLeafPath(item, oldPathLength, newPath, true);
        }

        public virtual bool ResourceNameExist(string name)
        {
            return false;
        }

        protected virtual void ChangeName(string oldName, string name)
        {
        }

        // Gives each item in the subtree a new ID and replaces its first oldPathLength characters
        // with newPath. For name "a/b", oldPathLength 2 and newPath "x/", the leaf is "b" and the
        // name becomes "x/b". The length grows by the old leaf length plus one (1 + 1 = 4), so
        // child "a/b/c" keeps "c" and becomes "x/b/c".
        private static void ReplaceLeafPath(Item item, int oldPathLength, string newPath, bool withResources)
        {
            item.ID = Guid.NewGuid();
            string leaf = item.Name.Substring(oldPathLength);
            // Read before the rename, so the length comes from the old leaf.
            oldPathLength += item.GetLeaf().Length + 1;

            if (!withResources)
            {
                item.m_Name = newPath + leaf;
            }
            else
            {
                item.Name = newPath + leaf;
            }
            string pos = item.Name + "/";
            foreach (Item childItem in item.Items)
            {
                // Goes through the public overload, so children are renamed through the Name
                // setter.
                ReplaceLeafPath(childItem, oldPathLength, pos);
            }
        }

        protected string m_Name;
        protected string m_Text;

        [NonSerialized]
        private TreeNode m_TreeNode;

        // Image index used by the parameterless constructor.
        public const int DefaultImageIndex = -1;
    }

    public static class ItemExtensions
    {
        /// <summary>
        /// Returns only direct children of type T, not deeper descendants.
        /// </summary>
        public static IEnumerable<T> GetItems<T>(this Item items)
        {
            return items.Items.OfType<T>();
        }
    }
}
