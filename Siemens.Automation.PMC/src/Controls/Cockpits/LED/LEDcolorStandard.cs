using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.LED
{
    /// <summary>
    /// Drop-down of the standard LED colors, shown over the edited row: a click picks a color and
    /// closes; closing otherwise keeps the color it was opened with.
    /// </summary>
    public class LEDcolorStandard : Form
    {
        private static readonly Color[] s_Colors = { Color.Red, Color.Yellow, Color.Orange, Color.Green, Color.Cyan, Color.Blue, Color.Purple, Color.White };

        public LEDcolorStandard(Color color)
        {
            SelectedColor = color;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(0), Margin = new Padding(0) };
            foreach (Color standardColor in s_Colors)
            {
                var button = new Button { BackColor = standardColor, Width = 20, Margin = new Padding(1), FlatStyle = FlatStyle.Flat, Tag = standardColor };
                button.FlatAppearance.BorderColor = standardColor.ToArgb() == color.ToArgb() ? Color.Black : Color.Gray;
                button.Click += (s, e) =>
                {
                    SelectedColor = (Color)((Button)s).Tag;
                    Close();
                };
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
            Deactivate += (s, e) => Close();
        }

        public Color SelectedColor { get; private set; }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            foreach (Control button in Controls[0].Controls)
            {
                button.Height = ClientSize.Height - 2;
            }
        }
    }
}
