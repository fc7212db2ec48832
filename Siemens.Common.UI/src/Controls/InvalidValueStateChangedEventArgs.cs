using System.Windows;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    ///   Event arguments used in InvalidValueStateChangedEvent.
    /// </summary>
    public sealed class InvalidValueStateChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the RoutedEventArgs class.
        /// </summary>
        public InvalidValueStateChangedEventArgs()
        {
            // Binds these args to NumericUpDown's routed event, so raising them needs no extra
            // setup.
            RoutedEvent = NumericUpDown.InvalidValueStateChangedEvent;
        }
    }
}
