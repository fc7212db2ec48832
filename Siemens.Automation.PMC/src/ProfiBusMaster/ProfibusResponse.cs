/*
 * Byte-sized response codes whose four values step by 16 from 0 to 48.
 */
namespace ProfiBusMaster
{
    public enum ProfibusResponse : byte
    {
        DP_SLAVE = 0,
        FREE = 16,
        STATION_ACTIVE_READY = 32,
        STATION_ACTIVE = 48
    }
}
