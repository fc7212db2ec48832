using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Parameter interface used by DownloadTripCurveAction
    /// </summary>
    internal interface IDownloadTripCurveParameter
    {
        /// <summary>
        /// Gets or sets a value indicating whether the data differences between device and its external representation are allowed.
        /// </summary>
        bool DeviceValidationDifferenceIsAllowed { get; set; }

        /// <summary>
        /// Gets the parameter(s) used by the DownloadTripCurveAction. The first tuple of Property and double value represent the integration period (i_IntegrationPeriod) in seconds,
        /// the second one represent the average period (i_AveragePeriod) (not used currently).
        /// </summary>
        List<Tuple<IProperty, object>> Parameter { get; }
    }
}
