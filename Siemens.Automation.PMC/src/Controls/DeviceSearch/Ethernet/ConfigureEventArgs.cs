namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using System;

    /// <summary>
    /// Reports the result of configuring an ip-less device together with the data that was sent to
    /// it.
    /// </summary>
    internal class ConfigureEventArgs : EventArgs
    {
        /// <summary>
        ///     data provided by the configuration dialog that were used to configure the ip-less device
        /// </summary>
        internal IpLessDevice.ChangeAddressData ChangeAddressData { get; private set; }

        /// <summary>
        ///     result of the configuration process
        /// </summary>
        internal bool Result { get; private set; }

        /// <summary>
        ///     provides a possible error code, if no acknowledge was received
        /// </summary>
        internal int ErrorCode { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigureEventArgs" /> class.
        /// </summary>
        /// <param name="changeAddressData">data provided by the configuration dialog that were used to configure the ip-less device</param>
        /// <param name="result">result of the configuration process</param>
        /// <param name="errorCode">provides a possible error code, if no acknowledge was received</param>
        internal ConfigureEventArgs(IpLessDevice.ChangeAddressData changeAddressData, bool result, int errorCode = -1)
        {
            Result = result;
            ChangeAddressData = changeAddressData;
            ErrorCode = errorCode;
        }
    }
}
