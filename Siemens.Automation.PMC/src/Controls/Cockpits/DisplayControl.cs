using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Base of the cockpit controls: one control per Display of a cockpit. It draws the display's
    /// frame and title and leaves the content area (ContentX/Y/Width/Height) to the subclasses.
    /// </summary>
    public class DisplayControl : UserControl, IPaintable
    {
        private readonly Display m_Display;
        private readonly bool m_ConfigurationMode;
        private WorkspaceControl m_Workbench;
        private bool m_ShowTitle = true;
        private int m_TitleHeight = 20;
        private Color m_FrameColor = Color.FromArgb(125, 151, 176);
        private int m_FrameWidth = 1;
        private bool m_ShowFrame = true;

        public DisplayControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public DisplayControl(Display display, bool configurationMode)
            : this()
        {
            m_Display = display;
            m_ConfigurationMode = configurationMode;
            if (display != null)
            {
                m_ShowTitle = display.ShowTitle;
                m_ShowFrame = display.ShowFrame;
                m_FrameColor = display.FrameColor;
                m_FrameWidth = display.FrameWidth;
                BackColor = display.BackColor;
                Bounds = display.Area;
            }
        }

        public Display Display
        {
            get { return m_Display; }
        }

        public bool ConfigurationMode
        {
            get { return m_ConfigurationMode; }
        }

        /// <summary>
        /// The cockpit page hosting this control.
        /// </summary>
        public CockpitControl CockpitFrame { get; set; }

        public virtual WorkspaceControl Workbench
        {
            get { return m_Workbench; }
            set { m_Workbench = value; }
        }

        public bool ShowTitle
        {
            get { return m_ShowTitle; }
            set { m_ShowTitle = value; Invalidate(); }
        }

        public int TitleHeight
        {
            get { return m_ShowTitle ? m_TitleHeight : 0; }
            set { m_TitleHeight = value; Invalidate(); }
        }

        /// <summary>
        /// Background of the title bar; Color.Empty leaves the control's background.
        /// </summary>
        public Color TitleBackColor { get; set; }

        public Color FrameColor
        {
            get { return m_FrameColor; }
            set { m_FrameColor = value; Invalidate(); }
        }

        public bool ShowFrame
        {
            get { return m_ShowFrame; }
            set { m_ShowFrame = value; Invalidate(); }
        }

        public int FrameWidth
        {
            get { return m_FrameWidth; }
            set { m_FrameWidth = value; Invalidate(); }
        }

        private int VisibleFrameWidth
        {
            get { return m_ShowFrame ? m_FrameWidth : 0; }
        }

        public int ContentX
        {
            get { return VisibleFrameWidth; }
        }

        public int ContentY
        {
            get { return VisibleFrameWidth + TitleHeight; }
        }

        public int ContentWidth
        {
            get { return ClientSize.Width - 2 * VisibleFrameWidth; }
        }

        public int ContentHeight
        {
            get { return ClientSize.Height - 2 * VisibleFrameWidth - TitleHeight; }
        }

        public Rectangle ContentRectangle
        {
            get { return new Rectangle(ContentX, ContentY, ContentWidth, ContentHeight); }
        }

        /// <summary>
        /// Shows the device or project item the cockpit was opened for.
        /// </summary>
        public virtual void ShowItem(ProjectItem item)
        {
        }

        public virtual void RefreshData()
        {
            Invalidate();
        }

        public virtual void ChangeCulture(CultureInfo culture)
        {
            Invalidate();
        }

        public virtual void Close()
        {
        }

        /// <summary>
        /// The runtime channels the control has checked in.
        /// </summary>
        public virtual IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
        {
            firstIsKeepAliveChannel = false;
            return Enumerable.Empty<IRuntimeInfo>();
        }

        /// <summary>
        /// Lets the cockpit's channel checker note the checked-in channels that report a
        /// communication fault.
        /// </summary>
        public void CheckCommunicationError()
        {
            if (CockpitFrame == null)
            {
                return;
            }
            bool firstIsKeepAliveChannel;
            foreach (IRuntimeInfo channel in GetCheckedInChannels(out firstIsKeepAliveChannel))
            {
                if (channel != null && channel.LastValueEventArgs != null)
                {
                    CockpitFrame.ChannelChecker.CheckChannelError(channel);
                }
            }
        }

        public void SuspendDrawing()
        {
            Utils.Graphic.SuspendDrawing(this);
        }

        public void ResumeDrawing()
        {
            Utils.Graphic.ResumeDrawing(this);
        }

        /// <summary>
        /// Paints the control into a foreign Graphics (print, report), in its own coordinates.
        /// </summary>
        public virtual void Painting(PaintEventArgs e)
        {
            Draw(e);
        }

        /// <summary>
        /// Draws background, frame and title.
        /// </summary>
        protected virtual void Draw(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (m_ShowTitle && m_Display != null)
            {
                Rectangle title = new Rectangle(ContentX, VisibleFrameWidth, ContentWidth, TitleHeight);
                if (TitleBackColor != Color.Empty)
                {
                    using (Brush brush = new SolidBrush(TitleBackColor))
                    {
                        e.Graphics.FillRectangle(brush, title);
                    }
                }
                TextRenderer.DrawText(e.Graphics, m_Display.Text, Font, title, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            int frameWidth = VisibleFrameWidth;
            if (frameWidth > 0 && m_FrameColor != Color.Transparent)
            {
                using (Pen pen = new Pen(m_FrameColor, frameWidth))
                {
                    e.Graphics.DrawRectangle(pen, frameWidth / 2, frameWidth / 2, Width - frameWidth, Height - frameWidth);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e);
            base.OnPaint(e);
        }
    }
}
