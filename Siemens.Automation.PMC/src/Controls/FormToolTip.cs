using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// The single borderless tooltip window of the ToolTipController: optional icon, a bold title
    /// and the content text on the body the Painter draws. It sizes itself to its text on layout
    /// and never takes the focus.
    /// </summary>
    public class FormToolTip : Form
    {
        private readonly Painter m_Painter = new Painter();
        private readonly PictureBox m_Icon;
        private readonly Label m_Title;
        private readonly Label m_Content;

        public FormToolTip()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = PMC.Utils.SiemensColor.Tooltip_BackGround;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(4);
            var layout = new TableLayoutPanel { BackColor = Color.Transparent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ColumnCount = 2, RowCount = 2, Location = new Point(4, 4) };
            m_Icon = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Visible = false };
            m_Title = new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            m_Content = new Label { AutoSize = true, MaximumSize = new Size(400, 0) };
            layout.Controls.Add(m_Icon, 0, 0);
            layout.SetRowSpan(m_Icon, 2);
            layout.Controls.Add(m_Title, 1, 0);
            layout.Controls.Add(m_Content, 1, 1);
            Controls.Add(layout);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public string Title
        {
            get { return m_Title.Text; }
            set { m_Title.Text = value; m_Title.Visible = !string.IsNullOrEmpty(value); }
        }

        public string Content
        {
            get { return m_Content.Text; }
            set { m_Content.Text = value; }
        }

        public Image TipIcon
        {
            get { return m_Icon.Image; }
            set { m_Icon.Image = value; m_Icon.Visible = value != null; }
        }

        public ToolTipLocationEnum ToolTipType
        {
            get { return m_Painter.ToolTipType; }
            set { m_Painter.ToolTipType = value; }
        }

        /// <summary>
        /// How far the tip was moved left of its anchor to stay on the screen.
        /// </summary>
        public int XOffset
        {
            get { return m_Painter.XOffset; }
            set { m_Painter.XOffset = value; }
        }

        /// <summary>
        /// 1 when the tip was moved vertically to stay on the screen, else 0.
        /// </summary>
        public int YOffset
        {
            get { return m_Painter.YOffset; }
            set { m_Painter.YOffset = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_Painter.Bounds = ClientRectangle;
            m_Painter.DrawOn(e.Graphics);
        }

        /// <summary>
        /// Shows the tip where it was placed; a changed size repaints it.
        /// </summary>
        public void ShowIt(bool sizeChanged)
        {
            if (ToolTipType == ToolTipLocationEnum.None)
            {
                return;
            }
            if (!Visible)
            {
                Show();
            }
            else if (sizeChanged)
            {
                Invalidate(true);
            }
        }

        public void ShowItFix(bool sizeChanged)
        {
            ShowIt(sizeChanged);
        }

        public void HideFix()
        {
            if (Visible)
            {
                Hide();
            }
        }
    }
}
