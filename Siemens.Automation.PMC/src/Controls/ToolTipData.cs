/*
 * Holds one tooltip's title, content, icon and placement, plus the Control or ToolStripItem it
 * belongs to.
 */
using System.Drawing;

namespace Siemens.Automation.PMC.Controls
{
    public class ToolTipData
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public object Owner { get; set; }
        public ToolTipLocationEnum Location { get; set; }
        public Image TipIcon { get; set; }
    }
}
