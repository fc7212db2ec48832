using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Date editor of the property grid; FinishEditing is raised when the calendar closes or the
    /// editor is left.
    /// </summary>
    public class SiemensDateEditor : DateTimePicker
    {
        private DateFormat m_Format = DateFormat.Short;

        public event EventHandler FinishEditing;

        public new DateFormat Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                base.Format = value == DateFormat.Long ? DateTimePickerFormat.Long : value == DateFormat.Custom ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short;
            }
        }

        public bool ShowBorder { get; set; }

        public Color BorderColor { get; set; }

        public Color ButtonBackColor { get; set; }

        public int ControlHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public int DropDownWidth { get; set; }

        public int DropDownHeight { get; set; }

        public bool IsDroppedDown { get; set; }

        public void ProcessSysCommand(SysCommand cmd)
        {
            if (cmd == SysCommand.Copy)
            {
                Clipboard.SetText(Text);
            }
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
            FinishEditing?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            FinishEditing?.Invoke(this, EventArgs.Empty);
        }
    }
}
