namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    /// <summary>
    /// A manual clock advanced only by Update calls; it does not read system time.
    /// </summary>
    public class Clock
    {
        /// <summary>
        ///     Gets the current time stamp.
        /// </summary>
        public long CurrentTimeStamp { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Clock" /> class.
        /// </summary>
        public Clock()
        {
            CurrentTimeStamp = 0;
        }

        /// <summary>
        ///     Updates the current time stamp by serving the elapsed time.
        /// </summary>
        /// <param name="elapsedTime">Time elapsed since the last update</param>
        public void Update(long elapsedTime)
        {
            // No overflow check is done; the caller provides elapsed time in the same unit as the
            // delays.
            CurrentTimeStamp += elapsedTime;
        }

        /// <summary>
        ///     Gets the a future time stamp that is at least delayed by the given delay
        /// </summary>
        /// <param name="delay">The delay in milliseconds</param>
        /// <returns>A future time stamp</returns>
        public long GetFutureTimeStamp(long delay)
        {
            // For example, a current value of 500 and a delay of 200 give 700.
            return CurrentTimeStamp + delay;
        }
    }
}
