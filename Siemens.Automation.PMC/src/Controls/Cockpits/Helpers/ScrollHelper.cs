/*
 * Turns mouse-wheel movement over any child of an XtraScrollableControl into vertical scrolling of
 * that container. Enabling only hooks VisibleChanged. Each visibility change then selects the
 * container and re-attaches a wheel handler to every descendant, except the three table types and
 * everything under them. Disabling removes both hooks.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls.Cockpits.Helpers
{
    public class ScrollHelper
    {
        private readonly XtraScrollableControl m_ScrollableControl;

        public ScrollHelper(XtraScrollableControl scrollableControl)
        {
            m_ScrollableControl = scrollableControl;
        }

        public void EnableScrollOnMouseWheel()
        {
            m_ScrollableControl.VisibleChanged += OnVisibleChanged;
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            m_ScrollableControl.Select();
            // Detaching first keeps a repeated VisibleChanged from stacking a second handler on
            // the same control. Removing a handler that was never added does nothing.
            UnsubscribeFromMouseWheel(m_ScrollableControl.Controls);
            SubscribeToMouseWheel(m_ScrollableControl.Controls);
        }

        private void SubscribeToMouseWheel(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                // Tables should have their own scrolling behavior and should not be controlled by this class
                if (control is ValueTreeDisplayControl || control is ItemGrid || control is PropertyDisplayControl)
                    continue;
                
                control.MouseWheel += OnMouseWheel;
                // Recursion comes after the table check, so children inside a skipped table are
                // never subscribed.
                SubscribeToMouseWheel(control.Controls);
            }
        }

        private void UnsubscribeFromMouseWheel(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                control.MouseWheel -= OnMouseWheel;
                UnsubscribeFromMouseWheel(control.Controls);
            }
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            var xmouseargs = DXMouseEventArgs.GetMouseArgs(e);
            // Marking the DevExpress args handled stops the hovered child from also acting on the
            // wheel.
            xmouseargs.Handled = true;

            // Delta is positive when the wheel rolls away from the user, so Value 300 with Delta
            // 120 gives 180 and the view moves up. Results outside Minimum..Maximum are clamped to
            // the nearer bound.
            var value = m_ScrollableControl.VerticalScroll.Value - e.Delta;
            if (value < m_ScrollableControl.VerticalScroll.Minimum)
            {
                m_ScrollableControl.VerticalScroll.Value = m_ScrollableControl.VerticalScroll.Minimum;
                return;
            }

            if (value > m_ScrollableControl.VerticalScroll.Maximum)
            {
                m_ScrollableControl.VerticalScroll.Value = m_ScrollableControl.VerticalScroll.Maximum;
                return;
            }

            m_ScrollableControl.VerticalScroll.Value = value;
        }

        public void DisableScrollOnMouseWheel()
        {
            m_ScrollableControl.VisibleChanged -= OnVisibleChanged;
            // This walks the whole tree, including tables, which is harmless because they hold no
            // handler.
            UnsubscribeFromMouseWheel(m_ScrollableControl.Controls);
        }
    }
}
