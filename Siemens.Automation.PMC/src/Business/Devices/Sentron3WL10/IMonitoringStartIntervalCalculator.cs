/*
 * Maps a given system time to an int interval.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    public interface IMonitoringStartIntervalCalculator
    {
        int GetIntervalFor(DateTime systemTime);
    }
}
