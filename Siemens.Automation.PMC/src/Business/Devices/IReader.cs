/*
 * Describes one system file read: the device and file ids, bootloader mode, the elements to read,
 * a short name and a validity flag.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IReader
    {
        bool BootLoaderMode { get; }
        SystemFileDeviceId DeviceId { get; }
        SystemFileFileId FileId { get; }

        IEnumerable<ICompoundElement> PropertiesToBeRead { get; }

        string ShortName { get; }
        bool Valid { get; set; }
    }
}
