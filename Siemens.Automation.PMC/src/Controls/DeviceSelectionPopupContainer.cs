using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Lets the user check project items in a popup. On OK, BeforeAccepted gets the checked
    /// handles, the popup closes and AfterAccepted follows.
    /// </summary>
    public class DeviceSelectionPopupContainer : XtraUserControl
    {
        private readonly CheckedListBox m_CheckedListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
        private readonly Button m_ButtonOk = new Button { Dock = DockStyle.Bottom, Text = "OK" };
        private PopupControlContainer m_PopupControlContainer;

        public event EventHandler<BeforeAcceptedEventArgs> BeforeAccepted;
        public event EventHandler<EventArgs> AfterAccepted;
        public event EventHandler<QueryHasCheckBoxEventArgs> QueryHasCheckBox;

        public ProjectHandler ProjectHandler { get; set; }

        /// <summary>
        /// Hides the gateway view, so FilterProject selects the items instead of FilterGateway.
        /// </summary>
        public bool HideGWTab { get; set; }

        public string FilterGateway { get; set; }

        public string FilterProject { get; set; }

        /// <summary>
        /// 0 means no limit.
        /// </summary>
        public int MaximumCheckCount { get; set; }

        public PopupControlContainer PopupControlContainer
        {
            get { return m_PopupControlContainer; }
            set
            {
                if (m_PopupControlContainer != null)
                {
                    m_PopupControlContainer.Popup -= OnPopup;
                }
                m_PopupControlContainer = value;
                if (m_PopupControlContainer != null)
                {
                    m_PopupControlContainer.Popup += OnPopup;
                }
            }
        }

        public DeviceSelectionPopupContainer()
        {
            Controls.Add(m_CheckedListBox);
            Controls.Add(m_ButtonOk);
            m_CheckedListBox.ItemCheck += (s, e) =>
            {
                if (MaximumCheckCount > 0 && e.NewValue == CheckState.Checked && m_CheckedListBox.CheckedItems.Count >= MaximumCheckCount)
                {
                    e.NewValue = CheckState.Unchecked;
                }
            };
            m_ButtonOk.Click += OnOk;
        }

        /// <summary>
        /// Only item names and a culture-neutral OK are shown, so there is nothing to translate.
        /// </summary>
        public void ChangeCulture(CultureInfo cultureInfo)
        {
        }

        private void OnPopup(object sender, EventArgs e)
        {
            m_CheckedListBox.Items.Clear();
            if (ProjectHandler == null || ProjectHandler.Project == null)
            {
                return;
            }
            string filter = HideGWTab ? FilterProject : FilterGateway;
            foreach (IProjectItemHandle handle in ProjectHandler.Project.Index.Items)
            {
                var args = new QueryHasCheckBoxEventArgs(handle);
                QueryHasCheckBox?.Invoke(this, args);
                if (args.HasCheckBox && IsInFilter(filter, handle))
                {
                    m_CheckedListBox.Items.Add(handle);
                }
            }
        }

        private static bool IsInFilter(string filter, IProjectItemHandle handle)
        {
            return String.IsNullOrEmpty(filter) || String.Equals(filter, "true", StringComparison.OrdinalIgnoreCase)
                   || (bool)new ExpressionEvaluator(TypeDescriptor.GetProperties(handle), CriteriaOperator.Parse(filter), false).Evaluate(handle);
        }

        private void OnOk(object sender, EventArgs e)
        {
            BeforeAccepted?.Invoke(this, new BeforeAcceptedEventArgs(m_CheckedListBox.CheckedItems.Cast<IProjectItemHandle>().ToArray()));
            m_PopupControlContainer?.HidePopup();
            AfterAccepted?.Invoke(this, EventArgs.Empty);
        }
    }
}
