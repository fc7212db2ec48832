namespace Siemens.Automation.PMC.Controls
{
    using Siemens.Automation.PMC.Business.Properties;
    using System;

    /// <summary>
    /// Compare online event arg.
    /// </summary>
    public class OnlineParameterSetRefreshedEventArg : EventArgs
    {
        /// <summary>
        /// Gets the collection.
        /// </summary>
        /// <value>
        /// The collection.
        /// </value>
        public IParameterSetItem[] Collection { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineParameterSetRefreshedEventArg"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public OnlineParameterSetRefreshedEventArg(IParameterSetItem[] collection)
        {
            // Null when the online column has been removed; otherwise the items of the live
            // parameter set tree.
            this.Collection = collection;
        }
    }
}
