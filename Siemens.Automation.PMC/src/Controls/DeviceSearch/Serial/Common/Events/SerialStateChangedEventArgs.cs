namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.Events
{
    using System;

    /// <summary>
    /// Carries the new search state to subscribers of a serial search state change.
    /// </summary>
    public class SerialStateChangedEventArgs : EventArgs
    {
        public SerialSearchState State { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SerialStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="state">current device search state</param>
        public SerialStateChangedEventArgs(SerialSearchState state)
        {
            State = state;
        }
    }
}
