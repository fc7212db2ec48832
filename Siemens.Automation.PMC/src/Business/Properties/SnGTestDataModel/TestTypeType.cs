/*
 * Test type codes stored as ushort. 0 is Invalid, 1 to 7 follow the order of TestType, and
 * SelfTestWithTrip jumps to 16, so no member has a value from 10 to 15.
 */
namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
    public enum TestTypeType : ushort
    {
        Invalid = 0,
        MeterTest = 1,
        TransformerTest = 2,
        LTest = 3,
        STest = 4,
        ITest = 5,
        NTest = 6,
        GTest = 7,
        Reserved = 8,
        SelfTestWithoutTrip = 9,
        SelfTestWithTrip = 16
    }
}
