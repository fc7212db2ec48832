/*
 * Measuring point view for HMI: editable scale minimum and maximum, read-only active and ring
 * buffer flags, plus unit, medium, project, name, description, ID and documentation.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    public interface IMPHmi
    {
		double ScaleMinValue { get; set; }
		double ScaleMaxValue { get; set; }
		bool Active { get; }
		bool UseRingBuffer { get; }
		Unit Unit { get; }
		Medium Medium { get; }
		ProjectBase Project { get; }
		string Name { get; }
		string Description { get; }
		int ID { get; }
		string Documentation { get; }
    }
}
