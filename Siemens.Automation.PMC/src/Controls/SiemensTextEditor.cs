using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Text editor of the property grid: a borderless text box of fixed height with an optional
    /// frame in BorderColor.
    /// </summary>
    public class SiemensTextEditor : UserControl
    {
        private readonly TextBox m_TextBox;
        private bool m_ShowBorder;

        public SiemensTextEditor()
        {
            m_TextBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            m_TextBox.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(m_TextBox);
            BorderColor = Color.Gray;
        }

        public override string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value; }
        }

        public bool Readonly
        {
            get { return m_TextBox.ReadOnly; }
            set { m_TextBox.ReadOnly = value; }
        }

        public int MaximumLength
        {
            get { return m_TextBox.MaxLength; }
            set { m_TextBox.MaxLength = value; }
        }

        public int ControlHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public bool ShowBorder
        {
            get { return m_ShowBorder; }
            set { m_ShowBorder = value; Padding = value ? new Padding(1) : Padding.Empty; Invalidate(); }
        }

        public Color BorderColor { get; set; }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; if (m_TextBox != null) m_TextBox.BackColor = value; }
        }

        public void SetFocus()
        {
            m_TextBox.Focus();
            m_TextBox.SelectAll();
        }

        public void ProcessSysCommand(SysCommand cmd)
        {
            SiemensEditors.Process(m_TextBox, cmd);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_ShowBorder)
            {
                using (var pen = new Pen(BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }

    internal static class SiemensEditors
    {
        /// <summary>
        /// Cut, copy or paste on a text box.
        /// </summary>
        internal static void Process(TextBoxBase textBox, SysCommand cmd)
        {
            switch (cmd)
            {
                case SysCommand.Cut:
                    textBox.Cut();
                    break;
                case SysCommand.Copy:
                    textBox.Copy();
                    break;
                case SysCommand.Paste:
                    textBox.Paste();
                    break;
            }
        }
    }
}
