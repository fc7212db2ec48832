/*
 * Test kinds stored as ushort values 0 to 7, with 0 marked Reserved.
 */
namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
    public enum TestType : ushort
    {
        Reserved = 0,
        Meter = 1,
        Transformer = 2,
        L = 3,
        S = 4,
        I = 5,
        N = 6,
        G = 7
    }
}
