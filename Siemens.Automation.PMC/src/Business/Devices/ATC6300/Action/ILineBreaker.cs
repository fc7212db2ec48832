/*
 * Controls one numbered line of a device: opening and closing its breaker, and starting and
 * stopping its line generator.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    internal interface ILineBreaker
    {
        Device Device { get; }
        int LineNumber { get; }

        void Open();

        void Close();

        void StartLineGen();

        void StopLineGen();
    }
}
