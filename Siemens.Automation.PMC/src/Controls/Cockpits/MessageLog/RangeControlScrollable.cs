/*
 * Changes the mouse wheel of the range control. With only Ctrl held, it scales the visible range
 * by a factor of 1.5 per notch, and once the client's scale limit stops any change, it zooms the
 * attached ZoomView instead. Without Ctrl, each notch is turned into a Right or Left key press.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class RangeControlScrollable : RangeControl
    {
        internal IZoomView ZoomView { get; set; }

        protected override void OnMouseWheelCore(MouseEventArgs e)
        {
            // The check requires Ctrl alone; Ctrl together with Shift or Alt takes the scroll
            // branch.
            if (ModifierKeys == Keys.Control)
            {

                // value correction
                var toScaleView = e.Delta > 0 ? (this.VisibleRangeScaleFactor * 1.5) : (this.VisibleRangeScaleFactor / 1.5);
                var currentScaleView = this.VisibleRangeScaleFactor;
                // The client clamps the requested scale. For example, if a factor of 2 is already
                // the maximum, a wheel-up request for 3 returns 2 and the view zooms instead.
                this.VisibleRangeScaleFactor = this.Client.ValidateScale(toScaleView);


                // scale limit reached, zoom the view instead
                if (Math.Abs(currentScaleView - this.VisibleRangeScaleFactor) < 0.0001)
                {
                    // ZoomView must be assigned before this point, because it is dereferenced once
                    // the limit is reached.
                    if (e.Delta > 0)
                    {
                        this.ZoomView.ZoomIn();
                    }
                    else
                    {
                        this.ZoomView.ZoomOut();
                    }
                }
            }
            else
            {
                // An empty message is enough, because only the key value decides the direction:
                // wheel up moves right, wheel down moves left.
                var message = new Message();
                
                if (e.Delta > 0)
                {
                    ProcessCmdKey(ref message, Keys.Right);
                }
                else
                {
                    ProcessCmdKey(ref message, Keys.Left);
                }
            }
        }
    }
}
