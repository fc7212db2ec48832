/*
 * Holds the settings of one menu or toolbar command: key, shortcut, position, image, text, and its
 * checked, enabled and visible state, together with the module controller it belongs to. BaseEntry
 * keeps this shared state behind plain get and set accessors. MenuEntry adds a parent string, and
 * ToolbarEntry adds a tooltip text and an image index that starts at 0. The public
 * EntryCommandType is translated into the Janus command-bar CommandType, which only code inside
 * the assembly can read. Both subclasses offer Clone, which copies an entry shallowly under a new
 * key.
 */
using System;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Client.Base
{
    public abstract class BaseEntry
    {
        /// <summary>
        /// Public choices for Type; each maps one-to-one onto the command-bar CommandType of the
        /// same name.
        /// </summary>
        public enum EntryCommandType { 
            Command,
            Separator,
            ToggleButton
        };
        /// <summary>
        /// Null until set; besides the Key setter, Clone is the only shown code that changes it.
        /// </summary>
        protected string key = null;
        protected Shortcut shortcut = Shortcut.None;
        protected BaseModulController baseModulController = null;
        protected bool isChecked = false;
        protected string position = "";
        protected Janus.Windows.UI.CommandBars.CommandType commandType = Janus.Windows.UI.CommandBars.CommandType.Command;
        /// <summary>
        /// -1 here; ToolbarEntry replaces it with 0 in its constructor.
        /// </summary>
        protected int imageIndex = -1;
        protected string localizedText = "";
        protected bool isEnabled = true;
        protected bool isVisible = true;

        /// <summary>
        /// The controller is fixed here; the property exposes no setter for changing it afterwards.
        /// </summary>
        public BaseEntry(BaseModulController baseModulController)
        {
            this.baseModulController = baseModulController;
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }
        public bool Enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
        public bool Visible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public BaseModulController BaseModulController
        {
            get
            {
                return baseModulController;
            }

        }
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }
        public Shortcut Shortcut
        {
            get
            {
                return shortcut;
            }
            set
            {
                shortcut = value;
            }
        }
        public string Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        /// <summary>
        /// Internal read side of Type; it is Command when Type was never set.
        /// </summary>
        internal Janus.Windows.UI.CommandBars.CommandType CommandType
        {
            get
            {
                return commandType;
            }
        }
        /// <summary>
        /// Write-only: the value is kept only as the translated commandType, so an enum value
        /// outside the three cases leaves the previous type unchanged.
        /// </summary>
        public EntryCommandType Type
        {
            set
            {
                switch (value)
                {
                    case EntryCommandType.Command:
                        commandType = Janus.Windows.UI.CommandBars.CommandType.Command;
                        break;
                    case EntryCommandType.Separator:
                        commandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
                        break;
                    case EntryCommandType.ToggleButton:
                        commandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
                        break;
                }
            }
        }
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; }
        }
        public string LocalizedText
        {
            get
            {
                return localizedText;
            }
            set
            {
                localizedText = value;
            }
        }
    }


    public class MenuEntry : BaseEntry
    {
        private string parent = null;
        public MenuEntry(BaseModulController baseModulController)
            : base(baseModulController)
        {
        }
        public string Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        /// <summary>
        /// Clone a MenuEntry. Attention: delegates will be copied too.
        /// </summary>
        /// <param name="key">new Key</param>
        public MenuEntry Clone(string key)
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the controller reference
            // and every other field value; only the key is replaced afterwards.
            MenuEntry clone = MemberwiseClone() as MenuEntry;
            clone.key = key;
            return clone;
        }
    }


    public class ToolbarEntry : BaseEntry
    {
        protected string localizedToolTipText = "";
        public ToolbarEntry(BaseModulController baseModulController)
            : base(baseModulController)
        {
            // Toolbar entries start with the first image instead of the base default of -1.
            imageIndex = 0;
        }

        public string LocalizedToolTipText
        {
            get
            {
                return localizedToolTipText;
            }
            set
            {
                localizedToolTipText = value;
            }
        }
        /// <summary>
        /// Clone a ToolbarEntry. Attention: delegates will be copied too.
        /// </summary>
        /// <param name="key">new Key</param>
        public ToolbarEntry Clone(string key)
        {
            // Shallow copy as in MenuEntry.Clone; the tooltip text is carried over along with the
            // base fields.
            ToolbarEntry clone = MemberwiseClone() as ToolbarEntry;
            clone.key = key;
            return clone;
        }
    }
}
