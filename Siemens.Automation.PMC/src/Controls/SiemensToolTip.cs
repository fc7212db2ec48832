/*
 * Windows Forms extender component that adds tooltip title, content, location and icon properties
 * to every Control and ToolStripItem in the designer. It keeps no tooltip data of its own: each
 * getter reads, and each setter writes, the dictionary of the shared ToolTipController singleton,
 * so all instances of this component see the same entries. Setters also record their target in a
 * local set. Dispose hands that set to the controller, so the items this instance configured lose
 * their tooltips and event handlers. The remaining public methods forward directly to the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;



namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// The designer matches each ProvideProperty name to a Get and Set method pair carrying that
    /// name after the prefix, for example ToolStripItemToolTipTitle to GetToolStripItemToolTipTitle
    /// and SetToolStripItemToolTipTitle.
    /// </summary>
    [ProvideProperty("SiemensToolTipContent", typeof(Control))]
    [ProvideProperty("SiemensToolTipTitle", typeof(Control))]
    [ProvideProperty("SiemensToolTipLocation", typeof(Control))]
    [ProvideProperty("SiemensToolTipIcon", typeof(Control))]
    [ProvideProperty("ToolStripItemToolTipContent", typeof(ToolStripItem))]
    [ProvideProperty("ToolStripItemToolTipTitle", typeof(ToolStripItem))]
    [ProvideProperty("ToolStripItemToolTipLocation", typeof(ToolStripItem))]
    [ProvideProperty("ToolStripItemToolTipIcon", typeof(ToolStripItem))]
    public class SiemensToolTip : Component, IExtenderProvider
    {
        #region Local variables
        /// <summary>
        /// Location returned for objects with no entry in the controller's dictionary; no shown
        /// code assigns it, so it keeps the enum's default value.
        /// </summary>
        private ToolTipLocationEnum m_DefaultLocationEnum;
        private IContainer components;
        /// <summary>
        /// Every object passed to a setter, so that Dispose can remove exactly those entries from
        /// the shared controller.
        /// </summary>
        private readonly HashSet<object> m_Controls = new HashSet<object>();
        #endregion

        #region Public properties

        /// <summary>
        /// Both constructors set this to the controller singleton; replacing it redirects all
        /// getters, setters and Dispose to another controller.
        /// </summary>
        public ToolTipController ToolTip { get; set; }

        #endregion

        #region Constructor
        public SiemensToolTip()
        {
            InitializeComponent();
            ToolTip = ToolTipController.Instance;
        }

        public SiemensToolTip(IContainer container)
        {
            // Adding itself to the container makes the container's disposal dispose this
            // component, which in turn clears the tooltips it configured.
            container.Add(this);
            InitializeComponent();
            ToolTip = ToolTipController.Instance;
        }
        #endregion

        #region Implementation of IExtenderProvider

        /// <summary>
        /// Limits the extended properties to Controls and ToolStripItems, the same two types
        /// ToolTipController accepts before it throws an ArgumentException.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is Control || extendee is ToolStripItem;
        }

        #endregion

        #region Properties for both Controls and ToolStripItems
        /// <summary>
        /// Gets or sets the content of the tooltip.
        /// </summary>
        /// <value>The content.</value>
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor)), Localizable(true)]
        public string GetSiemensToolTipContent(Control control)
        {
            // Returns an empty string rather than null when the control has no entry.
            return GetToolTipContentImplementation(control);
        }

        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor)), Localizable(true)]
        public string GetToolStripItemToolTipContent(ToolStripItem item)
        {
            return GetToolTipContentImplementation(item);
        }

        /// <summary>
        /// Gets or sets the title of the tooltip.
        /// </summary>
        /// <value>The title.</value>
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor)), Localizable(true)]
        public string GetSiemensToolTipTitle(Control control)
        {
            return GetToolTipTitleImplementation(control);
        }

        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor)), Localizable(true)]
        public string GetToolStripItemToolTipTitle(ToolStripItem item)
        {
            return GetToolTipTitleImplementation(item);
        }

        /// <summary>
        /// Gets or sets the location of the tooltip
        /// </summary>
        /// <value>The location.</value>
        public ToolTipLocationEnum GetSiemensToolTipLocation(Control control)
        {
            return GetToolTipLocationImplementation(control);
        }

        /// <summary>
        /// Gets or sets the content icon
        /// </summary>
        /// <value>The contenticon.</value>
        public Image GetSiemensToolTipIcon(Control control)
        {
            return GetToolTipIconImplementation(control);
        }

        public ToolTipLocationEnum GetToolStripItemToolTipLocation(ToolStripItem item)
        {
            return GetToolTipLocationImplementation(item);
        }

        public Image GetToolStripItemToolTipImage(ToolStripItem item)
        {
            return GetToolTipIconImplementation(item);
        }

        public Image GetToolStripItemToolTipIcon(ToolStripItem item)
        {
            return GetToolTipIconImplementation(item);
        }

        #endregion

        #region ToolStripItem
        /// <summary>
        /// Each setter records the item before storing the value. The controller then re-registers
        /// the item, detaching its old handlers first, so calling setters repeatedly does not stack
        /// event subscriptions.
        /// </summary>
        public void SetToolStripItemToolTipContent(ToolStripItem item, string content)
        {
            Add(item);
            ToolTip.SetToolTipContentImplementation(item, content);
        }

        public void SetToolStripItemToolTipTitle(ToolStripItem item, string content)
        {
            Add(item);
            ToolTip.SetToolTipTitleImplementation(item, content);
        }

        public void SetToolStripItemToolTipLocation(ToolStripItem item, ToolTipLocationEnum locationEnum)
        {
            Add(item);
            ToolTip.SetToolTipLocationImplementation(item, locationEnum);
        }

        public void SetToolStripItemToolTipIcon(ToolStripItem item, Image icon)
        {
            Add(item);
            ToolTip.SetToolTipIconImplementation(item, icon);
        }
        #endregion

        #region Controls settings
        /// <summary>
        /// A null or empty content or title and a null icon leave an existing stored value
        /// untouched, while the location is always overwritten, as the controller's Set methods do.
        /// </summary>
        public void SetSiemensToolTipContent(Control control, string content)
        {
            Add(control);
            ToolTip.SetToolTipContentImplementation(control, content);
        }

        public void SetSiemensToolTipLocation(Control control, ToolTipLocationEnum locationEnum)
        {
            Add(control);
            ToolTip.SetToolTipLocationImplementation(control, locationEnum);
        }

        public void SetSiemensToolTipTitle(Control control, string content)
        {
            Add(control);
            ToolTip.SetToolTipTitleImplementation(control, content);
        }

        public void SetSiemensToolTipIcon(Control control, Image icon)
        {
            Add(control);
            ToolTip.SetToolTipIconImplementation(control, icon);
        }
        #endregion

        #region Common ones

        /// <summary>
        /// Each lookup returns a fallback when the object was never configured: a null icon, an
        /// empty title or content, or the default location field.
        /// </summary>
        private Image GetToolTipIconImplementation(Object control)
        {
            return !ToolTip.DataDictionary.ContainsKey(control) ? null : ToolTip.DataDictionary[control].TipIcon;
        }

        private string GetToolTipContentImplementation(Object control)
        {
            return !ToolTip.DataDictionary.ContainsKey(control) ? string.Empty : ToolTip.DataDictionary[control].Content;
        }

        private string GetToolTipTitleImplementation(Object control)
        {
            return !ToolTip.DataDictionary.ContainsKey(control) ? string.Empty : ToolTip.DataDictionary[control].Title;
        }

        private ToolTipLocationEnum GetToolTipLocationImplementation(Object control)
        {
            return !ToolTip.DataDictionary.ContainsKey(control) ? m_DefaultLocationEnum : ToolTip.DataDictionary[control].Location;
        }


        #endregion

        #region Public methods 

        /// <summary>
        /// Changes the text of the tooltip now on screen; the controller ignores objects without an
        /// entry and throws for types other than Control or ToolStripItem.
        /// </summary>
        public void UpdateToolTipContent(Object control, string content)
        {
            this.ToolTip.UpdateContent(control, content);
        }

        public void UpdateToolTip(Object control, string title, string content)
        {
            this.ToolTip.UpdateToolTip(control, title, content);
        }

        public void Hide()
        {
            ToolTip.HideTooltip();
        }

        /// <summary>
        /// Drops the control's data and detaches its handlers; the control stays in the local set,
        /// which Dispose later passes back to the controller.
        /// </summary>
        public void RemoveToolTip(Control ctrl)
        {
            ToolTip.Remove(ctrl);
        }
        #endregion


        #region Toast and fixed tooltips

        /// <summary>
        /// Shows the tip at a fixed screen point and hides it after duration milliseconds,
        /// independent of any registered control.
        /// </summary>
        public void ShowToast(Point p, string content, string title, Image icon, int duration)
        {
            ToolTip.ShowToast(p, content, title, icon, duration);
        }

        public void ShowFixToolTip(Point p, string content, string title, Image icon, ToolTipLocationEnum locationEnum)
        {
            ToolTip.ShowFixToolTip(p, content, title, icon, locationEnum);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PMC.Utils.Disposer.Dispose(components);
                // HashSet<object> is an IEnumerable<object>, so this call binds to the controller
                // overload that removes each recorded item in turn.
                ToolTip.Remove(m_Controls);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Duplicates are ignored, so an item configured through several setters is recorded only
        /// once.
        /// </summary>
        private void Add(Object item)
        {
            if (!m_Controls.Contains(item))
                m_Controls.Add(item);
        }

        private void InitializeComponent()
        {
        }
    }
}
