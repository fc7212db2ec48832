/*
 * Outcome of a measure history import; Valid is zero and every other member names a reason for
 * failure.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum MeasureHistoryImporterState
    {
        Valid,

        FileCannotBeOpened,

        NotValidMeasureHistoryFile,

        FileContainsAnotherDeviceType
    }
}
