/*
 * Profibus location: data set and offset are settable, and the byte count is read-only.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IProfibusInfo
    {
        ushort DataSet { get; set; }

        ushort Offset { get; set; }

        ushort ByteCount { get; }
    }
}
