/*
 * Internal zoom contract for views, with ZoomIn and ZoomOut taking no arguments.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    interface IZoomView
    {
        void ZoomIn();

        void ZoomOut();
    }
}
