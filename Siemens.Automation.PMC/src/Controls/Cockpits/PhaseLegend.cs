using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Legend of the phase columns: one colored label per phase, texts after the phase mode
    /// (L1-N..., L1-L2..., L1...).
    /// </summary>
    public class PhaseLegend : UserControl
    {
        private static readonly Dictionary<PhaseModes, string[]> s_Texts = new Dictionary<PhaseModes, string[]>
        {
            { PhaseModes.LN, new[] { "L1-N", "L2-N", "L3-N" } },
            { PhaseModes.LL, new[] { "L1-L2", "L2-L3", "L3-L1" } },
            { PhaseModes.L, new[] { "L1", "L2", "L3" } }
        };

        private readonly List<PhaseLabel> m_Labels = new List<PhaseLabel>();
        private PhaseModes m_PhaseMode;

        public PhaseLegend()
        {
            for (int i = 0; i < 3; i++)
            {
                var label = new PhaseLabel { Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleCenter };
                m_Labels.Add(label);
            }
            for (int i = m_Labels.Count - 1; i >= 0; i--)
            {
                Controls.Add(m_Labels[i]);
            }
            PhaseMode = PhaseModes.LN;
        }

        public IEnumerable<PhaseLabel> Labels
        {
            get { return m_Labels; }
        }

        public PhaseModes PhaseMode
        {
            get { return m_PhaseMode; }
            set
            {
                m_PhaseMode = value;
                string[] texts = s_Texts[value];
                for (int i = 0; i < m_Labels.Count; i++)
                {
                    m_Labels[i].Text = texts[i];
                }
            }
        }

        public void SetColor(int index, Color color)
        {
            if (index >= 0 && index < m_Labels.Count)
            {
                m_Labels[index].Color = color;
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            foreach (PhaseLabel label in m_Labels)
            {
                label.Width = Width / m_Labels.Count;
            }
        }

        public class PhaseLabel : Label
        {
            public Color Color
            {
                get { return BackColor; }
                set { BackColor = value; }
            }
        }
    }
}
