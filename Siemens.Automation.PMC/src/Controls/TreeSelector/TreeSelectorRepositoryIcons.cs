/*
 * Handler signature for image list panel events, which carry PanelEventArgs.
 */
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls.TreeSelector
{
    public delegate void ImageListPanelEventHandler(object sender, PanelEventArgs ilpea);
}
