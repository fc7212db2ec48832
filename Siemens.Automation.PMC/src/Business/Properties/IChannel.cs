/*
 * Measured channel of a parameter set. It carries activation and send/receive ability, display and
 * measurement formats, limits, phase, scale, source and unit, and gives access to runtime info in
 * a base and a detailed form.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Runtime;

    public interface IChannel : IParameterSetItem
    {
        bool Active { get; set; }

        bool CanReceive { get; }

        bool CanSend { get; }

        DisplayFormatType DisplayFormat { get; set; }

        string DropDownListName { get; }

        DropDownCollection DropDownCollection { get; }

        /// <summary>
        /// LimitMonitoring is read-only, while MinLimit and MaxLimit below are settable integers.
        /// </summary>
        bool LimitMonitoring { get; }

        MeasurementFormatType MeasurementFormatType { get; }

        MeasurementType MeasurementType { get; }

        int MinLimit { get; set; }

        int MaxLimit { get; set; }

        PhaseType PhaseType { get; }

        int Scale { get; }

        int SourceID { get; }

        string Unit { get; set; }

        IRuntimeInfo GetRuntimeInfoBase();

        IRuntimeInfo GetRuntimeInfoDetails();
    }
}
