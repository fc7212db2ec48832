/*
 * Tags value types with spaced int codes, for example 0x64, which is 100, for UINT_16 and 0x2bc,
 * which is 700, for SINT_16. Ints not listed stay unnamed.
 */
namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    public enum DeviceValueType : int
    {
        UINT_8 = 0x0000,
        UINT_16 = 0x0064,
        UINT_32 = 0x00C8,
        UINT_64 = 0x00FA,
        FP_32 = 0x012C,
        FP_64 = 0x0145,
        FP_32_TS = 0x015E,
        CHAR_ARRAY = 0x0190,
        BYTE_ARRAY = 0x01F4,
        IM0_STRUCTURE = 0x0258,
        SINT_16 = 0x02bc
    }
}
