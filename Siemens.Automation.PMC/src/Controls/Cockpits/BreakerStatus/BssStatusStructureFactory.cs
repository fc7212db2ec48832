/*
 * Builds a BssStatus from a BigEndianByteArray by reading boolean flags from it; the array is kept
 * from construction, and each GetBssStatus call reads it again and returns a new object.
 */
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BssStatusStructureFactory
    {
        private readonly BigEndianByteArray _bytes;

        public BssStatusStructureFactory(BigEndianByteArray bytes)
        {
            _bytes = bytes;
        }

        public BssStatus GetBssStatus()
        {
            // Eight flags read position 3 with second arguments 0 through 7; only OverTemperature
            // reads position 0.
            return new BssStatus
            {
                ReadyToClose = _bytes.ToBool(3, 0),
                SpringCharged = _bytes.ToBool(3, 1),
                MainContactsAreClosed = _bytes.ToBool(3, 2),
                Connected = _bytes.ToBool(3, 3),
                Test = _bytes.ToBool(3, 4),
                AuxiliaryRelease = _bytes.ToBool(3, 5),
                BreakerTripped = _bytes.ToBool(3, 6),
                SpringStorageInvalid = _bytes.ToBool(3, 7),
                OverTemperature = _bytes.ToBool(0, 6)
            };
        }
    }
}
