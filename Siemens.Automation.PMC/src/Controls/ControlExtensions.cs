/*
 * Marshals actions onto a control's UI thread and searches a control tree for children of a given
 * type. BeginInvoke queues a call to Invoke. Invoke re-dispatches synchronously through
 * Control.Invoke while the caller is off the UI thread, and otherwise runs the action inline. An
 * ObjectDisposedException raised meanwhile is swallowed. GetChild and GetChildren walk Controls
 * depth-first, checking each child before its descendants.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public static class ControlExtensions
    {
        public static void BeginInvoke(this Control c, Action action)
        {
            // The queued call re-enters Invoke on the UI thread, where InvokeRequired is false, so
            // the action runs inline there and an ObjectDisposedException is swallowed.
            c.BeginInvoke(new Action(() => Invoke(c, action)));
        }

        public static void Invoke(this Control c, Action action)
        {
            try
            {
                // A null, disposing or disposed control skips marshalling, and the action runs on
                // the calling thread.
                if (c != null && c.InvokeRequired && !c.Disposing && !c.IsDisposed)
                {
                    // The marshalled delegate calls Invoke again, and on the UI thread it reaches
                    // the inline branch.
                    c.Invoke(new Action(() => Invoke(c, action)));
                }
                else
                {
                    action.Invoke();
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public static void InvokeSafe(this Control c, Action action)
        {
            if (c != null)
            {
                Invoke(c, action);
            }
        }

        public static T GetChild<T>(this Control control)
            where T : class
        {
            foreach (Control child in control.Controls)
            {
                T context = child as T;
                if (context != null)
                {
                    return context;
                }
                // Searches this child's whole subtree before the next sibling, so the result is
                // the first match in pre-order.
                context = child.GetChild<T>();
                if (context != null)
                {
                    return context;
                }
            }
            return default(T);
        }

        public static IEnumerable<T> GetChildren<T>(this Control control)
            where T : class
        {
            foreach (Control child in control.Controls)
            {
                T context = child as T;
                if (context != null)
                {
                    yield return context;
                }
                foreach (T grandchild in child.GetChildren<T>())
                {
                    yield return grandchild;
                }
            }
        }
    }
}
