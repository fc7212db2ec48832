using System;
using System.Windows;

namespace Siemens.Common.Localization
{
    /// <summary>
    /// Raised by LocalizationManager after the new culture's resources are loaded; both ids are
    /// plain culture names such as en-US.
    /// </summary>
    public class CultureChangedEventArgs : EventArgs
    {
        /// <summary>
        /// gets or sets the old culture id
        /// </summary>
        /// 
        public string OldCultureId;

        /// <summary>
        /// gets or sets the new culture id
        /// </summary>
        public string NewCultureId;

    }
}
