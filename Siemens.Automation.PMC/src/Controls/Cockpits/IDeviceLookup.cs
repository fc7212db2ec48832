/*
 * Lookup contracts: each IDeviceLookup pairs a settable device Guid with the order and serial
 * numbers of two components, and a container lists the lookups and returns the focused one.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public interface IDeviceLookup
    {
        Guid DeviceId { get; set; }

        string OrderNumberComCan { get; }
        string SerialNumberComCan { get; }

        string OrderNumberEtu { get; }
        string SerialNumberEtu { get; }
    }

    public interface IDeviceMappingContainer
    {
        System.Collections.Generic.IEnumerable<IDeviceLookup> GetDeviceLookups();

        IDeviceLookup GetFocusedDeviceLookup();
    }
}
