/*
 * Reads a device's time zone as a TimeZoneInfo.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface ITimeZoneReader
    {
        TimeZoneInfo ReadTimeZoneInfo();
    }
}
