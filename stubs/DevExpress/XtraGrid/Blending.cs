// Stands in for DevExpress.XtraGrid.Blending.XtraGridBlending (DevExpress WinForms suite): a component that would make
// a grid's views translucent; here it only keeps the grid it belongs to.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Blending
{
    public class XtraGridBlending : Component
    {
        public XtraGridBlending() { }
        public GridControl GridControl { get; set; }
        public bool Enabled { get; set; } = true;
    }
}
