using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Life cycle of a cockpit; call Close before discarding it so its threads stop.
    /// </summary>
    public interface ICockpits
    {
        /// <summary>
        /// Closes cockpit gracefully, i.e. stop all running threads
        /// </summary>
        void Close();

        /// <summary>
        /// Sets time range setting to the specified values. This synchronization time range
        /// will be initialized at the very first time when tab page is selected or when loadprofile refresh button
        /// is pressed for the time. If tab page is already initialized sync request will be ignored.
        /// </summary>
        /// <param name="from">from date and time</param>
        /// <param name="till">till date and time</param>
        void SyncTimeRange(DateTime @from, DateTime till);

        /// <summary>
        /// Forwards painting to the cockpit.
        /// </summary>
        void Painting(PaintEventArgs e);
    }
}
