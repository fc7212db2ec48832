using DevExpress.XtraTreeList;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Represents a hierarchical data in a tabular format, 
    /// where each row corresponds to an individual data source record
    /// </summary>
    public class MeasuredValuesTree : TreeList
    {
        /// <summary>
        /// Creates a new instance of MeasuredValuesTree
        /// <para>Sets OptionsView.ShowIndicator to false</para>
        /// </summary>
        public MeasuredValuesTree()
        {
            // Hides the row indicator column, so the indent math in MVTreeListViewInfo gets a
            // zero-width indicator.
            OptionsView.ShowIndicator = false;
        }

        public bool IsFindPanelVisible
        {
            // FindPanel is null until the panel is first shown, so the null check must come before
            // Visible.
            get { return FindPanel != null && FindPanel.Visible; }
        }

        /// <summary>
        /// Creates a new instance of MVTreeListViewInfo
        /// <para>Overrides TreeList.CreateViewInfo()</para>
        /// </summary>
        /// <returns>A new instance of MVTreeListViewInfo</returns>
        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {
            return new MVTreeListViewInfo(this);
        }

        /// <summary>
        /// Handles the KeyDown event by colleapsing/expanding nodes
        /// based on the Left/Right keys pressed by the user
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    // Left and Right with no focused node do nothing here; the base handler still
                    // runs afterwards.
                    if (FocusedNode != null)
                        FocusedNode.Expanded = false;
                    break;

                case Keys.Right:
                    if (FocusedNode != null)
                        FocusedNode.Expanded = true;
                    break;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Handles the KeyPress event
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            Char ch = e.KeyChar;
            // Whitespace, control keys, '+' and '-' are left to the base tree so its own key
            // handling keeps working.
            if (!Char.IsControl(ch) && !Char.IsWhiteSpace(ch) && ch != '+' && ch != '-')
            {
                if (Char.IsLetterOrDigit(ch) || Char.IsPunctuation(ch) || Char.IsSeparator(ch) || Char.IsSymbol(ch))
                {
                    ShowFindPanel();
                    // The typed character seeds the search text, since the key press itself is
                    // marked handled.
                    FindPanel.FindEdit.Text = e.KeyChar.ToString(CultureInfo.InvariantCulture);
                    e.Handled = true;
                    // Moves the caret after the seeded character so the next keystroke appends
                    // instead of replacing it.
                    SendKeys.Send("{END}");
                }
            }
            base.OnKeyPress(e);
        }

        protected override void RaiseAfterExpand(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // Only Shift alone or Control alone triggers expand-all; Shift+Control together does
            // not.
            if (ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control)
            {
                node.ExpandAll();
            }

            base.RaiseAfterExpand(node);
        }

        protected override void RaiseAfterCollapse(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control)
            {
                // Collapses every descendant, so a later plain expand shows only the direct
                // children.
                NodesIterator.DoOperation(new BaseTreeList.CollapseAllChildrenOperation(node));
            }

            base.RaiseAfterCollapse(node);
        }
    }
}
