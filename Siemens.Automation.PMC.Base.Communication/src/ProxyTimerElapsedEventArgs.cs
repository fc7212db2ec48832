using System;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Class to implement EventArgs for ProxyTimerElapsedEvent
	/// Basically defined an event which informs for the next update tick
    /// </summary>
    public class ProxyTimerElapsedEventArgs : EventArgs
    {
        #region private variables

		/// <summary>
		/// Both fields are set only in the constructor, so every handler of one tick sees the same
		/// values.
		/// </summary>
		private bool blinkHighlight;
		private DateTime signalTime;
		
		#endregion private variables

        #region Public Constructor

		/// <summary>
		/// parameterized constructor
		/// </summary>
		/// <param name="blinkHighlight">boolean value that indicated to blink or not.</param>
		public ProxyTimerElapsedEventArgs(DateTime signalTime, bool blinkHighlight)
		{
			this.blinkHighlight = blinkHighlight;
			this.signalTime = signalTime;
		}

        #endregion Public Constructor

		#region Public properties

        /// <summary>
        /// BlinkHighlight
        /// </summary>
        public bool BlinkHighlight
        {
            get
            {
                return blinkHighlight;
            }
        }

		/// <summary>
		/// SignalTime
		/// </summary>
		public DateTime SignalTime
		{
			get
			{
				return signalTime;
			}
		}
		#endregion Public properties
	}
}
