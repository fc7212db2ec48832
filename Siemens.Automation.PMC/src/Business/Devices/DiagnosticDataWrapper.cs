/*
 * Mutable holder carrying one DiagnosticData through its settable Content property.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal class DiagnosticDataWrapper
    {
        public DiagnosticData Content { get; set; }
    }
}
