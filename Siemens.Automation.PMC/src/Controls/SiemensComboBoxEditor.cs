using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Drop-down editor of the property grid; FinishEditing is raised when a choice is committed
    /// or the editor is left.
    /// </summary>
    public class SiemensComboBoxEditor : ComboBox
    {
        public event EventHandler FinishEditing;

        public bool ShowBorder { get; set; }

        /// <summary>
        /// The editor offers the line's list only: it drops down by its button and takes a choice
        /// by mouse, arrow keys and typed first letters, whatever text style the designer names.
        /// </summary>
        public new ComboBoxStyle DropDownStyle
        {
            get { return base.DropDownStyle; }
            set { base.DropDownStyle = ComboBoxStyle.DropDownList; }
        }

        public Color BorderColor { get; set; }

        public Color ButtonBackColor { get; set; }

        public int ControlHeight
        {
            get { return ItemHeight; }
            set { ItemHeight = Math.Max(1, value - 6); }
        }

        public bool IsDroppedDown
        {
            get { return DroppedDown; }
            set { DroppedDown = value; }
        }

        public void SetFocus()
        {
            Focus();
        }

        public void ProcessSysCommand(SysCommand cmd)
        {
            if (cmd == SysCommand.Copy && SelectedItem != null)
            {
                Clipboard.SetText(Text);
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            FinishEditing?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            FinishEditing?.Invoke(this, EventArgs.Empty);
        }
    }
}
