using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// The page of the workspace that shows one cockpit: a DisplayControl per visible Display of the
    /// cockpit, placed at the display's area (or filling the page when the display is maximized).
    /// </summary>
    public class CockpitControl : Panel
    {
        private readonly ChannelChecker m_ChannelChecker = new ChannelChecker();
        private Cockpit m_Cockpit;

        public CockpitControl()
        {
            AutoScroll = true;
            DesignModeBackColor = Color.LightGoldenrodYellow;
            StandardBackColor = Color.White;
        }

        public event EventHandler CockpitIsSet;

        public ChannelChecker ChannelChecker
        {
            get { return m_ChannelChecker; }
        }

        public Cockpit Cockpit
        {
            get { return m_Cockpit; }
        }

        public WorkspaceControl Workbench { get; set; }

        public bool ConfigurationMode { get; set; }

        public bool DisplayContentConfiguration { get; set; }

        public Color DesignModeBackColor { get; set; }

        public Color StandardBackColor { get; set; }

        public void SetCockpit(ProjectItem item, Cockpit cockpit)
        {
            CloseDisplays();
            m_Cockpit = cockpit;
            m_ChannelChecker.ClearErrors();
            BackColor = ConfigurationMode ? DesignModeBackColor : StandardBackColor;
            if (cockpit != null && cockpit.Items != null)
            {
                foreach (Display display in cockpit.Items.OfType<Display>().Where(d => d.Visible))
                {
                    DisplayControl control = display.CreateControl(ConfigurationMode);
                    control.CockpitFrame = this;
                    control.Workbench = Workbench;
                    if (display.Maximized && control.Dock == DockStyle.None)
                    {
                        control.Dock = DockStyle.Fill;
                    }
                    Controls.Add(control);
                    if (control.Dock == DockStyle.Fill)
                    {
                        // laid out after the docked bars, so it fills the room they leave
                        control.BringToFront();
                    }
                    control.ShowItem(item);
                    // the trip curve view shows its values, with the edits it kept from its last showing, in ShowItem; its ChangeCulture
                    // would build them again from the device
                    if (!(control is TripCurve.TripCurveDisplayControl))
                    {
                        control.ChangeCulture(CultureInfo.CurrentUICulture);
                    }
                }
            }
            CockpitIsSet?.Invoke(this, EventArgs.Empty);
        }

        public void RefreshData()
        {
            foreach (DisplayControl control in GetChildren<DisplayControl>())
            {
                control.RefreshData();
            }
        }

        /// <summary>
        /// Formats the displays again for the current culture and units.
        /// </summary>
        public void FormatDisplays()
        {
            foreach (DisplayControl control in GetChildren<DisplayControl>())
            {
                control.ChangeCulture(CultureInfo.CurrentUICulture);
            }
        }

        public void CloseProject()
        {
            CloseDisplays();
            m_Cockpit = null;
        }

        /// <summary>
        /// Cut, copy and paste go to the focused editor of the cockpit.
        /// </summary>
        public void ProcessSysCommand(SysCommand cmd)
        {
            Form form = FindForm();
            Control active = form != null ? form.ActiveControl : null;
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
            {
                active = ((ContainerControl)active).ActiveControl;
            }
            SiemensFloatEditor editor = active as SiemensFloatEditor;
            if (editor != null)
            {
                editor.ProcessSysCommand(cmd);
            }
        }

        public T GetChild<T>() where T : Control
        {
            return GetChildren<T>().FirstOrDefault();
        }

        public IEnumerable<T> GetChildren<T>() where T : Control
        {
            return Controls.OfType<T>();
        }

        private void CloseDisplays()
        {
            List<DisplayControl> controls = GetChildren<DisplayControl>().ToList();
            Controls.Clear();
            foreach (DisplayControl control in controls)
            {
                control.Close();
                if (!control.IsDisposed)
                {
                    control.Dispose();
                }
            }
        }
    }
}
