/*
 * Stores test commands as the ushort values 9, 16 and 17.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public enum TestType : ushort
    {
        SelfTestWithoutTrip = 9,
        SelfTestWithTrip = 16,
        LedTest = 17
    }
}
